/*
 * Shows live progress and curve data for a process running on one cycler, filtered to that
 * cycler's serial number. The expected call order is construction, then Initialize with the
 * cycler's environment controller, then OnPrepare to subscribe to aggregator events, then
 * OnActivate to pull the current state and hook tube-selection changes. Progress events rebuild a
 * two-level cache of curves by tube position and acquisition setup. Acquisition events append
 * points to curves already in that cache. Tube selection and the chosen setup decide which cached
 * curves appear in DisplayedCurveData. Commands let the user stop the process, release the cycler,
 * or ask the chart view to autoscale or reset zoom.
 */
using Ident.Infrastructure.Events;
using Ident.Infrastructure.Events.Process;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.TransferObjects;
using Ident.Infrastructure.Utility;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay.Run;
using Ident.Run.InternalEvents;
using Ident.Run.Services.CyclerService.Acquisition.Events;
using Ident.Run.Services.PatientDatabaseService.Events;
using Ident.Run.Resources;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Unity;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Presentation.Commands;
using Ralsatra.ApplicationFramework.Presentation.Dialogs;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Ident.Run.Dialogs {

    /// <summary>
    /// View model for the curve progress dialog; most of its state is read from, or pushed to, the
    /// ICyclerEnvironmentController handed to Initialize, so nothing beyond construction works
    /// before that call.
    /// </summary>
    public class CurveProgressViewModel: ViewModelBase, ICurveProgressViewModel {

        /// <summary>
        /// Curve cache keyed first by tube position, then by acquisition setup;
        /// UpdateVisualizationData rebuilds it, and OnAcquisition only extends curves already
        /// present in it.
        /// </summary>
        private readonly Dictionary<int, Dictionary<AcquisitionSetupKey, CurveDataTO>> acquiredCurveData;
        private readonly IEventAggregator eventAggregator;
        /// <summary>
        /// Holds only the cached curves of the selected tubes for the selected setup, or the list
        /// last assigned through SelectedCurves; it is cleared and refilled in place, so bound
        /// views keep one collection instance.
        /// </summary>
        private readonly ObservableCollection<CurveDataTO> displayedCurveData;
        private readonly IConnectedCyclerManagement connectedCyclerManagement;
        private readonly ISessionController sessionController;

        private String processStartTime;
        private int completedPercentage;
        private string currentCycler;
        private AcquisitionSetupKey selectedAcquisitionSetupKey;
        private CurveDataTO mouseOverCurve;
        private List<CurveDataTO> selectedCurves;
        private TimeSpan estimatedTimeRemaining;
        private string progressStatusText;
        private bool initialized;
        private bool processRunning;
        /// <summary>
        /// Set when a stop is issued and cleared on completion or re-initialization; while set, the
        /// stop command stays disabled so a second cancel cannot be sent.
        /// </summary>
        private bool processCancellationInitiated;
        private ICyclerEnvironmentController cyclerEnvironmentController;
        private RunProfileEntryType selectedAcquisitionSetupType;
        private string xAxisLabel;
        private int selectedItemIndex;
        /// <summary>
        /// Only X carries the axis bound; Y is fixed at 100 for the maximum and 0 for the minimum
        /// when UpdateVisualizationData assigns them.
        /// </summary>
        private Point maxXWidth, minXWidth;
        private bool xAxisFlipped;

        public CurveProgressViewModel(IUnityContainer container, IEventAggregator eventAggregator, IConnectedCyclerManagement connectedCyclerManagement, ISessionController sessionController)
            : base(container) {
            // Commands are created here, before any property setter can call
            // ReevaluateCommandsCanExecute, which dereferences them.
            acquiredCurveData = new Dictionary<int, Dictionary<AcquisitionSetupKey, CurveDataTO>>();
            estimatedTimeRemaining = TimeSpan.Zero;
            progressStatusText = Labels.ExperimentRunProgressView_RemainingTime_lbl;
            xAxisLabel = Labels.lbl_CurveView_XAxis_Cycles;

            CreateLocalCommands();

            DisplayName = "Experiment_Progress";
            this.eventAggregator = eventAggregator;
            displayedCurveData = new ObservableCollection<CurveDataTO>();
            this.connectedCyclerManagement = connectedCyclerManagement;
            this.sessionController = sessionController;
        }

        /* This method throws a RalsatraException if it is called before the initialize() method has been called!
         * This encourages the caller to always call the initialize() method*/
        protected override void OnPrepare() {

            // Guards the required order; without Initialize, cyclerEnvironmentController and
            // currentCycler would be null and every subscription filter would compare against
            // null.
            if (!initialized) {
                throw new RalsatraException(new Ralsatra.ApplicationFramework.Internationalization.RalsatraMessage(ErrorMessages.MessageKeys.ViewModelNotInitialized, new object[] { DisplayName }));
            }

            // The filter lambdas read the currentCycler field each time an event is published, so
            // events from other instruments are dropped, and a later change of CurrentCycler
            // changes what passes. Passing false for keepSubscriberReferenceAlive makes the
            // aggregator hold only a weak reference, and handlers run on the publishing thread.
            eventAggregator.GetEvent<AcquisitionEvent>().Subscribe(OnAcquisition, ThreadOption.PublisherThread, false,
                acquisitionArguments => acquisitionArguments.InstrumentSerialNumber == currentCycler);

            eventAggregator.GetEvent<ProcessProgressEvent>().Subscribe(OnProcessProgressEvent, ThreadOption.PublisherThread, false,
                p => p.InstrumentSerialNumber == currentCycler);
            eventAggregator.GetEvent<ProcessCompletedEvent>().Subscribe(OnProcessCompletedEvent, ThreadOption.PublisherThread, false,
                p => p.InstrumentSerialNumber == currentCycler);
            eventAggregator.GetEvent<UpdateAnalysisFinishedStatusEvent>().Subscribe(OnUpdateAnalysisFinishedStatusEvent, ThreadOption.PublisherThread, false,
                p => p.InstrumentSerialNumber == currentCycler);
            eventAggregator.GetEvent<AnalysisStartedEvent>().Subscribe(OnAnalysisStartedEvent, ThreadOption.PublisherThread, false,
                p => p.InstrumentSerialNumber == currentCycler);

            base.OnPrepare();
        }

        protected override void OnActivate() {

            // Pulls the controller's current progress so a dialog opened mid-run starts with the
            // real percentage and remaining time instead of the defaults.
            base.OnActivate();

            CompletedPercentage = cyclerEnvironmentController.ProcessController.GetProcessCompletedPercentage;
            EstimatedTimeRemaining = cyclerEnvironmentController.ProcessController.EstimatedTimeRemaining;

            // Hooked here and unhooked in OnDeactivate, so tube-selection changes are followed
            // only while the dialog is active, unlike the aggregator subscriptions, which last
            // until OnRelease.
            cyclerEnvironmentController.SelectedTubesChanged += CyclerEnvironmentController_SelectedTubesChanged;

            UpdateVisualizationData();

            // A process counts as running only when the instrument reports the ChartView state.
            IsProcessRunning = connectedCyclerManagement.GetStateBySerialNumber(currentCycler) == InstrumentState.ChartView; //Set defaults
            // Raised explicitly because the IsProcessRunning setter notifies only on a change, and
            // the bindings may not have read the value yet.
            OnPropertyChanged("IsProcessRunning");
            OnPropertyChanged("IsCurveVisualizationSupported");
            // When a process is running and no analysis is, the status text is left as is, which
            // on first activation is the remaining-time label set in the constructor.
            if (!IsProcessRunning && !IsAnalysisRunning) {
                ProgressStatusText = Labels.ExperimentRunProgressView_Ready_lbl;
            } else {
                if (IsAnalysisRunning) {
                    ProgressStatusText = Labels.ExperimentRunProgressView_Analyzing_lbl;
                }                
            }
        }

        private void CyclerEnvironmentController_SelectedTubesChanged(object sender, EventArgs e) {
            UpdateSelection();
        }

        /// <summary>
        /// Whenever the tame is deactivated remove eventhandler
        /// </summary>
        protected override void OnDeactivate() {

            cyclerEnvironmentController.SelectedTubesChanged -= CyclerEnvironmentController_SelectedTubesChanged;
            base.OnDeactivate();
        }

        protected override void OnRelease() {

            // Removes every subscription made in OnPrepare; OnDeactivate leaves them in place, so
            // progress keeps updating the cache while the dialog is inactive.
            eventAggregator.GetEvent<ProcessProgressEvent>().Unsubscribe(OnProcessProgressEvent);
            eventAggregator.GetEvent<ProcessCompletedEvent>().Unsubscribe(OnProcessCompletedEvent);
            eventAggregator.GetEvent<AnalysisStartedEvent>().Unsubscribe(OnAnalysisStartedEvent);
            eventAggregator.GetEvent<UpdateAnalysisFinishedStatusEvent>().Unsubscribe(OnUpdateAnalysisFinishedStatusEvent);
            eventAggregator.GetEvent<AcquisitionEvent>().Unsubscribe(OnAcquisition);
            base.OnRelease();
        }

        /// <summary>
        /// Gets and sets the process start time
        /// </summary>
        public String ProcessStartTime {
            get { return processStartTime; }
            set {
                if (processStartTime != value) {
                    processStartTime = value;
                    OnPropertyChanged("ProcessStartTime");
                }
            }
        }

        /// <summary>
        /// Gets and sets the estimated time remaining
        /// </summary>
        public TimeSpan EstimatedTimeRemaining {
            get { return estimatedTimeRemaining; }
            set {
                if (value != estimatedTimeRemaining) {
                    estimatedTimeRemaining = value;
                    OnPropertyChanged("EstimatedTimeRemaining");
                }
            }
        }

        /// <summary>
        /// Gets and sets the progress status indicator , Text can be changed to status messages
        /// </summary>
        public String ProgressStatusText {
            get { return progressStatusText; }
            set {
                if (value != progressStatusText) {
                    progressStatusText = value;
                    OnPropertyChanged("ProgressStatusText");
                }
            }
        }

        /// <summary>
        /// Gets and sets the completed percentage of the process
        /// </summary>
        public int CompletedPercentage {
            get { return completedPercentage; }
            set {
                // Raises the change and re-evaluates the commands on every assignment, even when
                // the value is unchanged.
                completedPercentage = value;
                OnPropertyChanged("CompletedPercentage");
                ReevaluateCommandsCanExecute();
            }
        }

        /// <summary>
        /// Gets and sets the current cycler serialnumber
        /// </summary>
        public String CurrentCycler {
            get { return currentCycler; }
            set {
                // Initialize writes the field directly, so the first serial number assigned there
                // raises no change notification.
                if (currentCycler != value) {
                    currentCycler = value;
                    OnPropertyChanged("CurrentCycler");
                }
            }
        }

        public AcquisitionSetupKey SelectedAcquisitionSetupKey {
            get { return selectedAcquisitionSetupKey; }
            set {
                if (selectedAcquisitionSetupKey != value) {
                    selectedAcquisitionSetupKey = value;
                    OnPropertyChanged("SelectedAcquisitionSetupKey");
                }
            }
        }

        public RunProfileEntryType SelectedAcquisitionSetupType {

            get { return selectedAcquisitionSetupType; }

            set {
                if (selectedAcquisitionSetupType != value) {
                    selectedAcquisitionSetupType = value;
                    // Cycling setups are plotted over cycles, and every other type over degrees.
                    if (SelectedAcquisitionSetupType == RunProfileEntryType.Cycling) {
                        XAxisLabel = Labels.lbl_CurveView_XAxis_Cycles;
                    } else {
                        XAxisLabel = Labels.lbl_CurveView_XAxis_Degrees;
                    }
                    OnPropertyChanged("SelectedAcquisitionSetupType");
                }
            }
        }



        public String XAxisLabel {
            get { return xAxisLabel; }
            set {
                xAxisLabel = value;
                OnPropertyChanged("XAxisLabel");
            }
        }

        public Point MaxXWidth {
            get { return maxXWidth; }
            set {
                maxXWidth = value;
                OnPropertyChanged("MaxXWidth");
            }
        }


        public Point MinXWidth {
            get { return minXWidth; }
            set {
                minXWidth = value;
                OnPropertyChanged("MinXWidth");
            }
        }


        public CurveDataTO MouseOverCurve {
            get { return mouseOverCurve; }
            set {
                if (mouseOverCurve != value) {
                    mouseOverCurve = value;
                    if (mouseOverCurve != null) {
                        // Highlights only the hovered curve's tube; clearing the hover sends an
                        // empty list, which removes any highlight.
                        cyclerEnvironmentController.SetHighlightCurves(new List<int>() { mouseOverCurve.TubePosition });
                    } else {
                        cyclerEnvironmentController.SetHighlightCurves(new List<int>());
                    }
                    OnPropertyChanged("MouseOverCurve");
                }
            }
        }

        public ObservableCollection<CurveDataTO> DisplayedCurveData {
            get { return displayedCurveData; }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227", Justification = "MK: Property is set by xaml code.")]
        public List<CurveDataTO> SelectedCurves {
            get { return selectedCurves; }
            set {
                // Assigning null stores null but leaves the controller's selection and
                // DisplayedCurveData untouched. A non-null list pushes its tube positions to the
                // controller and replaces the displayed curves with exactly that list.
                if (selectedCurves != value) {
                    selectedCurves = value;
                    if (value != null) {
                        var selectedCurvePositions = value.Select(cto => cto.TubePosition).ToList();
                        cyclerEnvironmentController.SetSelectedCurves(selectedCurvePositions);

                        DisplayedCurveData.Clear();
                        foreach (var dc in value) {
                            DisplayedCurveData.Add(dc);
                        }
                    }
                }

            }
        }

        public bool IsAnalysisRunning {
            // Stored on the process controller rather than here, so the flag is shared with
            // anything else using that controller; the setter raises no property change, only
            // re-evaluates the commands.
            get { return cyclerEnvironmentController.ProcessController.IsAnalysisRunning; }
            set {
                cyclerEnvironmentController.ProcessController.IsAnalysisRunning = value;
                ReevaluateCommandsCanExecute();
            }
        }

        public bool IsProcessRunning {
            get { return processRunning; }

            set {
                if (processRunning != value) {
                    processRunning = value;
                    // IsNoProcessRunning is derived from this value, so both names are notified
                    // together.
                    OnPropertyChanged("IsProcessRunning");
                    OnPropertyChanged("IsNoProcessRunning");
                    ReevaluateCommandsCanExecute();
                }
            }
        }

        public bool IsNoProcessRunning {
            get { return !IsProcessRunning; }
        }

        public bool IsCurveVisualizationSupported {
            get { return cyclerEnvironmentController.ProcessController.IsCurveVisualizationSupported; }
        }

        public IEnumerable<String> AcquisitionSetups {
            get {
                // Evaluated lazily, so every enumeration reads the controller's setup keys again
                // and yields their localized UI strings.
                foreach (var asKey in cyclerEnvironmentController.ProcessController.AcquisitionSetupKeys) {
                    yield return asKey.LocalizedString().ToStringUI();
                }
            }

        }

        public int SelectedItemIndex {

            get { return selectedItemIndex; }

            set {
                // A new index rebuilds the whole cache, and that rebuild picks the matching setup
                // key and recomputes the axis bounds.
                if (selectedItemIndex != value) {
                    selectedItemIndex = value;
                    UpdateVisualizationData();
                    OnPropertyChanged("SelectedItemIndex");
                }
            }
        }

        public bool XAxisFlipped {
            get { return xAxisFlipped; }
            private set {
                if (value != this.xAxisFlipped) {
                    xAxisFlipped = value;
                    OnPropertyChanged("XAxisFlipped");
                }

            }
        }

        public void Initialize(ICyclerEnvironmentController controller) {

            initialized = true;
            processCancellationInitiated = false;
            // Sets the field rather than the property, so no change notification is raised; the
            // subscription filters still read the new value.
            currentCycler = controller.InstrumentSerialNumber;
            cyclerEnvironmentController = controller;
        }

        private void OnProcessProgressEvent(ProcessProgressArguments args) {

            try {
                CompletedPercentage = args.PercentageCompleted;
                EstimatedTimeRemaining = args.EstimatedTimeRemaining;
                // Any progress event marks the process as running and rebuilds the cache from the
                // controller, so a newly opened dialog catches up on the first event.
                IsProcessRunning = true;
                UpdateVisualizationData();
            } catch (Exception) {
                throw;
            }
        }

        private void OnProcessCompletedEvent(ProcessCompletedArguments args) {

            // Progress is shown as finished whatever the outcome; remaining time goes to zero.
            EstimatedTimeRemaining = TimeSpan.Zero;
            CompletedPercentage = 100;

            processCancellationInitiated = false;
            //dont show analysis option if something went wrong , go to cleanup
            if (args.Error != null || args.Canceled) {
                ProgressStatusText = Labels.ExperimentRunProgressView_Ready_lbl;
                IsProcessRunning = false;
            }
        }


        private void OnUpdateAnalysisFinishedStatusEvent(UpdateAnalysisFinishedStatusArgs args) {
            ProgressStatusText = Labels.ExperimentRunProgressView_Ready_lbl;
            // Ends the run state, which re-enables release and disables stop as long as no
            // analysis is still flagged on the controller.
            IsProcessRunning = false;
            ReevaluateCommandsCanExecute();
        }


        private void OnAnalysisStartedEvent(AnalysisStartedArgs args) {
            ProgressStatusText = Labels.ExperimentRunProgressView_Analyzing_lbl;
        }

        private void OnAcquisition(AcquisitionEventArgs args) {
           

            // A value whose tube or setup is not yet in the cache is dropped; it is picked up only
            // when the next progress event rebuilds the cache from the controller's full data.
            foreach (CurveValueTO curveValue in args.CurveValues) {
                if (acquiredCurveData.ContainsKey(curveValue.TubePosition)
                    && acquiredCurveData[curveValue.TubePosition].ContainsKey(curveValue.AcquisitionSetupKey)) {
                    acquiredCurveData[curveValue.TubePosition][curveValue.AcquisitionSetupKey].MeasurementPoints.Add(curveValue.MeasurementPoint);
                }
            }
        }

        private void UpdateVisualizationData() {

            // The cache and the display are rebuilt from scratch on every call, from the
            // controller's complete curve data.
            acquiredCurveData.Clear();
            displayedCurveData.Clear();

            var currentTotalCurveData = cyclerEnvironmentController.ProcessController.GetCurrentTotalCurveData;

            foreach (var curveDataTransferObject in currentTotalCurveData) {
                Dictionary<AcquisitionSetupKey, CurveDataTO> acquisitionSetupCurveData;
                // Creates the inner dictionary on a tube's first curve; a repeated tube and setup
                // pair replaces the earlier curve.
                if (!acquiredCurveData.TryGetValue(curveDataTransferObject.TubePosition, out acquisitionSetupCurveData)) {
                    acquiredCurveData[curveDataTransferObject.TubePosition] = new Dictionary<AcquisitionSetupKey, CurveDataTO>();
                }
                acquiredCurveData[curveDataTransferObject.TubePosition][curveDataTransferObject.AcquisitionSetupKey] = curveDataTransferObject;
            }

            if (acquiredCurveData.Count > 0) {
                // The selected setup is taken from tube position 1's setup keys, at
                // SelectedItemIndex. The bounds of that tube's curve for the setup then stand for
                // the whole chart, and this runs only when the cache has at least one tube.
                SelectedAcquisitionSetupKey = acquiredCurveData[1].Keys.ElementAt(SelectedItemIndex);
                SelectedAcquisitionSetupType = SelectedAcquisitionSetupKey.RunProfileEntryType;
                MaxXWidth = new Point(acquiredCurveData[1][SelectedAcquisitionSetupKey].XAxisMaximum, 100);
                MinXWidth = new Point(acquiredCurveData[1][SelectedAcquisitionSetupKey].XAxisMinimum, 0);
                // The axis is flipped only for a melt setup whose maximum lies below its minimum.
                // For example, a minimum of 95 and a maximum of 60 gives true, while the same
                // values on a Cycling setup give false.
                XAxisFlipped = MaxXWidth.X < MinXWidth.X && SelectedAcquisitionSetupType == RunProfileEntryType.Melt;

                // Refills DisplayedCurveData for the current tube selection, since the Clear above
                // emptied it.
                UpdateSelection();
            }
            var startTime = cyclerEnvironmentController.ProcessController.ProcessStartTime;
            // Converted to local time before formatting, so the dialog shows the start in the
            // machine's local short time format.
            startTime = startTime.ToLocalTime();
            ProcessStartTime = startTime.ToShortTimeString();

        }

        private void UpdateSelection() {

            //for table
            IEnumerable<int> selectedTubes = cyclerEnvironmentController.SelectedTubes;
            displayedCurveData.Clear();

            // With no setup selected yet, the display stays empty. Otherwise each selected tube
            // contributes its curve for the selected setup, if it has one.
            if (selectedAcquisitionSetupKey != null) {
                foreach (int tube in selectedTubes) {
                    if (acquiredCurveData[tube].ContainsKey(selectedAcquisitionSetupKey)) {
                        var displayedCurve = acquiredCurveData[tube][selectedAcquisitionSetupKey];
                        displayedCurveData.Add(displayedCurve);
                    }
                }
            }
        }


        #region commandhandling

        private void CreateLocalCommands() {

            StopProcessCommand = new RalsatraCommand(this, OnStopProcessCommand, OnStopProcessCommandCanExecute);
            ReleaseCyclerCommand = new RalsatraCommand(this, OnReleaseCyclerCommand, OnReleaseCyclerCommandCanExecute);
            AutoScaleRequestedCommand = new RalsatraCommand(this, OnAutoScaleRequestedCommand, OnAutoScaleRequestedCommandCanExecute);
            ZoomResetRequestedCommand = new RalsatraCommand(this, OnZoomResetRequestedCommand, OnZoomResetRequestedCommandCanExecute);
        }

        public RalsatraCommand StopProcessCommand { get; private set; }
        private void OnStopProcessCommand(EmptyCommandArgument obj) {

            // Anything other than OK in the confirmation dialog leaves the process untouched.
            if (Container.Resolve<IConfirmationDialogViewModel>().ShowConfirmation(new Ralsatra.ApplicationFramework.Internationalization.RalsatraMessage(Messages.MessageKeys.CurveProgressViewModel_CancelProcessConfirmation_Text), Messages.CurveProgressViewModel_CancelProcessConfirmation_Header) != MessageBoxResult.OK) {
                return;
            }

            // Checked after the confirmation, because the process may have ended while the dialog
            // was open; the user is told that cancelling is no longer possible.
            if (!processRunning ) {
                //Should not happen

                //Inform user
                Container.Resolve<IInformationDialogViewModel>().ShowInformation(new Ralsatra.ApplicationFramework.Internationalization.RalsatraMessage(Messages.MessageKeys.CurveProgressViewModel_CancelNotPossibleInformation_Text_msg), Messages.CurveProgressViewModel_CancelNotPossibleInformation_Header);
                return;
            }


            cyclerEnvironmentController.ProcessController.CancelProcess();

            // Disables stop until the completed event clears this flag; the cancel request itself
            // does not change IsProcessRunning.
            processCancellationInitiated = true;
            ReevaluateCommandsCanExecute();
        }


        private bool OnStopProcessCommandCanExecute(EmptyCommandArgument obj) {
            // Stop requires a running process, no cancel already sent, no analysis under way, and
            // the Command_Stop permission.
            return IsProcessRunning && !processCancellationInitiated && !IsAnalysisRunning && sessionController.CurrentUserHasPermission(UserPermissions.Identifier.Command_Stop);
        }

        public RalsatraCommand ReleaseCyclerCommand { get; private set; }
        private void OnReleaseCyclerCommand(EmptyCommandArgument obj) {

            CheckWhetherApprovalInProgressEventArgs ev = new CheckWhetherApprovalInProgressEventArgs();
            // The answer is read back from the same argument object after Publish returns, so a
            // subscriber counts only if it sets IsApprovalInProgress during the publish call; with
            // no answer the flag keeps its default.
            eventAggregator.GetEvent<CheckWhetherApprovalInProgressEvent>().Publish(ev);
            bool isApprovalInProgress = ev.IsApprovalInProgress;
            IFinishRunViewModel finishRunViewModel = Container.Resolve<IFinishRunViewModel>();
            finishRunViewModel.Initialize(cyclerEnvironmentController, isApprovalInProgress);
            finishRunViewModel.ShowDialog();
        }


        private bool OnReleaseCyclerCommandCanExecute(EmptyCommandArgument obj) {
            // Release is allowed only after the run state has ended and no analysis is running,
            // and it is gated by the same Command_Stop permission as stop.
            return IsNoProcessRunning && !IsAnalysisRunning && sessionController.CurrentUserHasPermission(UserPermissions.Identifier.Command_Stop);
        }


        public RalsatraCommand AutoScaleRequestedCommand { get; private set; }
        private void OnAutoScaleRequestedCommand(EmptyCommandArgument parameter) {
            OnAutoScaleRequested();
        }

        private void OnAutoScaleRequested() {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            EventHandler handler = this.AutoScaleRequested;
            if (handler != null) {
                handler(this, new EventArgs());
            }
        }

        private static bool OnAutoScaleRequestedCommandCanExecute(EmptyCommandArgument parameter) {
            return true;
        }

        /// <summary>
        /// Implementaions shoud throw this event whenever they need the XAxis to be re-autoscaled
        /// </summary>
        public event EventHandler AutoScaleRequested;

        public RalsatraCommand ZoomResetRequestedCommand { get; private set; }

        private void OnZoomResetRequestedCommand(EmptyCommandArgument parameter) {
            OnZoomRequested();
        }

        private void OnZoomRequested() {
            // Same local copy of the handler as for autoscaling; the view subscribing to
            // ZoomResetRequested does the actual zoom reset.
            EventHandler handler = this.ZoomResetRequested;
            if (handler != null) {
                handler(this, new EventArgs());
            }
        }
        private static bool OnZoomResetRequestedCommandCanExecute(EmptyCommandArgument parameter) {
            return true;
        }


        public event EventHandler ZoomResetRequested;

        /// <summary>
        /// Only the release and stop commands depend on run state; autoscale and zoom reset always
        /// return true, so they are not refreshed here.
        /// </summary>
        protected override void ReevaluateCommandsCanExecute() {
            base.ReevaluateCommandsCanExecute();
            ReleaseCyclerCommand.RaiseCanExecuteChanged();
            StopProcessCommand.RaiseCanExecuteChanged();
        }
        #endregion
    }
}
