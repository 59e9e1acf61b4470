namespace Ident.Run.Dialogs
{
    using Ident.Infrastructure.TransferObjects;
    using static Ident.Run.Resources.ErrorMessages;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Unity;
    using Ralsatra.ApplicationFramework.Foundation.Exceptions;
    using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
    using Ralsatra.ApplicationFramework.Internationalization;
    using Ralsatra.ApplicationFramework.Presentation.MVVM;

    /// <summary>
    /// View model for TubeListView
    /// </summary>
    public class TubeListViewModel : ViewModelBase, ITubeListViewModel
    {
        /// <summary>
        /// List of all tube rows
        /// </summary>
        private readonly IRalsatraObservableList<TubeTO> tubeListRows;

        /// <summary>
        /// Instance of the Cycler Environment Controller
        /// </summary>
        private ICyclerEnvironmentController cyclerEnvironmentController;

        /// <summary>
        /// Flag indicating if view model has been initialized
        /// </summary>
        private bool isInitialized;

        /// <summary>
        /// Event fired when highlighted tubes changed
        /// </summary>
        public event EventHandler<HighlightedTubesChangedEventArgs> HighlightedTubesChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="TubeListViewModel"/> class.
        /// </summary>
        /// <param name="container">Unity container object</param>
        public TubeListViewModel(IUnityContainer container)
            : base(container)
        {
            this.CreateLocalCommands();
            this.DisplayName = Infrastructure.Localization.TubeListView_ViewModel_DisplayName;

            this.tubeListRows = new RalsatraObservableList<TubeTO>();
        }

        /// <summary>
        /// Gets a collection of all tube rows
        /// </summary>
        public IRalsatraObservableList<TubeTO> TubeListRows
        {
            get
            {
                return this.tubeListRows;
            }
        }

        /// <summary>
        /// Gets a value indicating whether curve visualization is supported
        /// </summary>
        public bool IsCurveVisualizationSupported
        {
            get
            {
                // Only valid after Initialize, since the controller field is null until then.
                return this.cyclerEnvironmentController.ProcessController.IsCurveVisualizationSupported;
            }
        }

        /// <summary>
        /// Called when view model has been prepared and initialized.
        /// </summary>
        protected override void OnPrepare()
        {
            base.OnPrepare();

            // Initialize must be called before the view is prepared, because every step below uses
            // the controller it sets.
            if (!this.isInitialized)
            {
                throw new RalsatraException(new RalsatraMessage(MessageKeys.ViewModelNotInitialized, this.DisplayName));
            }

            // These handlers are detached in OnRelease, so the controller holds no reference to a
            // released view model.
            this.cyclerEnvironmentController.HighlightedTubesChanged += this.CyclerEnvironmentController_HighlightedTubesChanged;
            this.cyclerEnvironmentController.SelectedCurvesChanged += this.CyclerEnvironmentController_SelectedCurvesChanged;

            // Add all tubes from controller
            this.tubeListRows.AddRange(this.cyclerEnvironmentController.ProcessController.GetTubes());

            // The controller copies the positions, so a later change of the rows' selection is
            // passed on to it again.
            this.cyclerEnvironmentController.SelectedTubes = this.ComputeSelectedTubes();
        }

        /// <summary>
        /// Called when view model is released.
        /// </summary>
        protected override void OnRelease()
        {
            // Clearing here keeps the AddRange in a later OnPrepare from adding every tube a
            // second time.
            this.tubeListRows.Clear();

            this.cyclerEnvironmentController.HighlightedTubesChanged -= this.CyclerEnvironmentController_HighlightedTubesChanged;
            this.cyclerEnvironmentController.SelectedCurvesChanged -= this.CyclerEnvironmentController_SelectedCurvesChanged;
            base.OnRelease();
        }

        /// <summary>
        /// Initialize viewmodel
        /// </summary>
        /// <param name="controller">CyclerEnvironmentController</param>
        public void Initialize(ICyclerEnvironmentController controller)
        {
            if (controller == null)
            {
                throw new RalsatraException(new RalsatraMessage(MessageKeys.TubeListView_CyclerEnvironmentControllerInvalid));
            }

            // The flag is set only after a non-null controller is stored, so a failed Initialize
            // leaves OnPrepare throwing.
            this.cyclerEnvironmentController = controller;
            this.isInitialized = true;
        }

        /// <summary>
        /// Change the selected state of given TubeListRow
        /// </summary>
        /// <param name="row">The row to set state</param>
        private void ToggleSelecting(TubeTO row)
        {
            row.IsSelected = !row.IsSelected;
        }

        /// <summary>
        /// Toggle the selection of all TubeListRows between startRow and endRow
        /// </summary>
        /// <param name="startRow">First row</param>
        /// <param name="endRow">Second row</param>
        public void ToggleSelectingRange(TubeTO startRow, TubeTO endRow)
        {
            // A click on the anchor row itself flips just that row instead of applying a range.
            if (startRow == endRow)
            {
                this.ToggleSelecting(startRow);
                this.cyclerEnvironmentController.SelectedTubes = this.ComputeSelectedTubes();
                return;
            }

            int startIndex = this.tubeListRows.IndexOf(startRow);
            int endIndex = this.tubeListRows.IndexOf(endRow);

            // Change start and end if current end is before start
            if (endIndex < startIndex)
            {
                // Only the indices are swapped; startRow stays the anchor whose state decides the
                // whole range.
                int swap = endIndex;
                endIndex = startIndex;
                startIndex = swap;
            }

            // Every row in the range gets the opposite of the anchor's current state, not its own
            // state flipped. If the anchor is unselected, all rows in the range become selected.
            bool select = !startRow.IsSelected;

            // The bounds are inclusive: indices 3 to 6 give Skip(3).Take(4).
            foreach (TubeTO row in this.tubeListRows.Skip(startIndex).Take((endIndex - startIndex) + 1))
            {
                row.IsSelected = select;
            }

            // Setting IsSelected in code raises no change notice, so the controller is told the
            // new selection explicitly.
            this.cyclerEnvironmentController.SelectedTubes = this.ComputeSelectedTubes();
        }

        /// <summary>
        /// Selects all tubes
        /// </summary>
        public void SelectAll()
        {
            foreach (var row in this.tubeListRows)
            {
                row.IsSelected = true;
            }

            // The controller gets the whole list again, as the rows alone do not report these
            // changes.
            this.cyclerEnvironmentController.SelectedTubes = this.ComputeSelectedTubes();
        }

        /// <summary>
        /// Creates the list of selected tubes based on the tube list. Programmatically
        /// assigning Property IsSelected is not tracked by the INotifyPropertyChanged, so
        /// we need to manually compute this list every time we need it.
        /// </summary>
        /// <returns>IEnumerable of tubes' positions</returns>
        private IEnumerable<int> ComputeSelectedTubes()
        {
            return TubeListRows.Where(tube => tube.IsSelected).Select(tube => tube.TubePosition);
        }

        /// <summary>
        /// Creates the commands of this view model.
        /// </summary>
        private void CreateLocalCommands()
        {
        }

        /// <summary>
        /// Updates the can execute status of all commands of this view model.
        /// </summary>
        protected override void ReevaluateCommandsCanExecute()
        {
            base.ReevaluateCommandsCanExecute();
        }

        /// <summary>
        /// Updates IsSelected state of TubeListRows according to SelectedCurves
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">Event arguments, not of interest</param>
        private void CyclerEnvironmentController_SelectedCurvesChanged(object sender, EventArgs e)
        {
            foreach (TubeTO tube in this.TubeListRows)
            {
                // This mirrors the controller's selection onto the rows. Any tube not in
                // SelectedTubes is deselected, so the rows never keep a selection the controller
                // lacks.
                if (this.cyclerEnvironmentController.SelectedTubes.Contains(tube.TubePosition))
                {
                    tube.IsSelected = true;
                }
                else
                {
                    tube.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Called when highlighted tubes from <see cref="ICyclerEnvironmentController"/> changed
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">Arguments describing the event</param>
        private void CyclerEnvironmentController_HighlightedTubesChanged(object sender, EventArgs e)
        {
            var highlightedPositions = this.cyclerEnvironmentController.HighlightedTubes;

            // The result follows the order of the tube list, not the order of HighlightedTubes.
            // Positions with no matching row are left out.
            var highlightedTubes = this.tubeListRows.Where(tubeListRow => highlightedPositions.Contains(tubeListRow.TubePosition));

            // ToList fixes the set now, so subscribers get a snapshot, not a query that is re-run
            // later.
            this.OnHighlightedTubesChanged(highlightedTubes.ToList());
        }

        /// <summary>
        /// called when highlighted tubes changed
        /// </summary>
        /// <param name="highlightedTubes">Highlighted tubes</param>
        private void OnHighlightedTubesChanged(IList<TubeTO> highlightedTubes)
        {
            // With no subscribers nothing is raised.
            this.HighlightedTubesChanged?.Invoke(this, new HighlightedTubesChangedEventArgs(highlightedTubes));
        }
    }
}
