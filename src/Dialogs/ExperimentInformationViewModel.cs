#region References

using Ident.Run.Resources;
using Ident.Run.Services;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Unity;
using Ident.Infrastructure.Interfaces;

#endregion

namespace Ident.Run.Dialogs
{
    /// <summary>
    /// Hosts the tube list and experiment summary child view models and hands both the same cycler
    /// controller.
    /// </summary>
    public class ExperimentInformationViewModel: ViewModelBase, IExperimentInformationViewModel
    {
        #region Private Fields

        private ITubeListViewModel mTubeListViewModel;

        private ICyclerEnvironmentController mController;

        private IExperimentSummaryViewModel mExperimentSummaryViewModel;

        #endregion

        public ExperimentInformationViewModel(IUnityContainer container)
            : base(container)
        {
            CreateLocalCommands();

            DisplayName = ApplicationMessages.ExperimentInformationView_Title;
        }

        #region IExperimentInformationViewModel

        /// <summary>
        /// Specifies whether the process is executing.
        /// </summary>
        public bool IsProcessRunning
        {
            // Before the first activation creates the summary, this reports false.
            get 
            {           
                // It only makes sense to check if the process is running if the Experiment 
                // Summary has been initialized.
                return mExperimentSummaryViewModel != null && mExperimentSummaryViewModel.IsProcessRunning; 
            }
            // A value set before the summary exists is dropped rather than stored for later.
            set 
            {
                // It only makes sense to set the IsProcessRunning flag if the Experiment Summary
                // has been initialized.
                if (mExperimentSummaryViewModel != null)
                {
                    this.mExperimentSummaryViewModel.IsProcessRunning = value;
                }
            }
        }

        /// <summary>
        /// Initializes the Experiment Information View with contoller to monitor the cycler
        /// </summary>
        /// <param name="controller">Controller to monitor the cycler</param>
        public void Initialize(ICyclerEnvironmentController controller)
        {
            // Call this before the first activation, because both children are initialized with
            // this controller when they are created.
            mController = controller;
        }
        #endregion




        #region Public Methods

        protected override void OnActivate()
        {
            // Call the base class
            base.OnActivate();

            #region Tube List View

            // Create the view model only if not previously created
            if (mTubeListViewModel == null)
            {
                // Children are created once and reused on later activations. Release clears the
                // fields, so the next activation creates fresh ones.
                mTubeListViewModel = Container.Resolve<ITubeListViewModel>();
                mTubeListViewModel.Initialize(mController);
                mTubeListViewModel.Prepare(ScopedRegionManager, RegionNames.ExperimentTubesListRegion);
            }
            
            // Activate this view
            mTubeListViewModel.Activate();
            #endregion

            #region Experiment Summary View

            // Create the view model only if not previously created
            if (mExperimentSummaryViewModel == null)
            {
                mExperimentSummaryViewModel = Container.Resolve<IExperimentSummaryViewModel>();
                // Initialize has to come before Prepare, because the summary's OnPrepare throws
                // unless Initialize has run.
                mExperimentSummaryViewModel.Initialize(mController);
                mExperimentSummaryViewModel.Prepare(ScopedRegionManager, RegionNames.ExperimentSummaryContainerRegion);
            }
            mExperimentSummaryViewModel.Activate();
            mExperimentSummaryViewModel.IsProcessRunning = IsProcessRunning;
            #endregion
        }

        protected override void OnDeactivate()
        {   
            // Each child is checked on its own, so one that refuses to deactivate does not stop
            // the other.
            if (mTubeListViewModel != null && mTubeListViewModel.CanDeactivate)
            {
                mTubeListViewModel.Deactivate();
            }
            if (mExperimentSummaryViewModel != null && mExperimentSummaryViewModel.CanDeactivate)
            {
                mExperimentSummaryViewModel.Deactivate();
            }   
        }

        protected override void OnRelease()
        {          
            // A field is cleared only after its child is disposed, so a child that cannot be
            // released is kept and reused. The base release runs after both children.
            if (mTubeListViewModel != null && mTubeListViewModel.CanRelease)
            {
                mTubeListViewModel.Dispose();
                mTubeListViewModel = null;
            }
            if (mExperimentSummaryViewModel != null && mExperimentSummaryViewModel.CanRelease)
            {
                mExperimentSummaryViewModel.Dispose();
                mExperimentSummaryViewModel = null;
            }
            base.OnRelease();
        }  
        #endregion

        #region Protected Methods

        protected override void ReevaluateCommandsCanExecute()
        {
            base.ReevaluateCommandsCanExecute();            
        }

        #endregion

        #region Private Methods

        private void CreateLocalCommands()
        {
             
        }
        #endregion
    }
}
