/*
 * Runs one instrument's environment view, switching between an idle view and a pair of run views
 * (experiment information and curve progress) according to the instrument's state. OnPrepare
 * subscribes to aggregator events filtered to this environment's serial number and sets the
 * starting state. After that, the event handlers move the environment between the two view sets.
 * The run views share one controller, which is resolved lazily and also holds any stored run
 * failure to show in the error dialog. Child view models are created on first activation,
 * deactivated with the environment, and disposed on a dispose request or on release, when the
 * subscriptions are dropped.
 */
using System;
using System.ComponentModel;
using Ident.Infrastructure;
using Ident.Infrastructure.Events.Process;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Utility;
using Ident.Run.InternalEvents;
using Ident.Run.Services;
using Ident.Run.Services.CyclerService.Events;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Unity;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Utility;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.ApplicationFramework.Presentation;
using Ralsatra.ApplicationFramework.Presentation.Dialogs;
using Ralsatra.ApplicationFramework.Presentation.Environments;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using RotorGene.RGQDeviceController.Common;

namespace Ident.Run.Dialogs
{
    public class CyclerEnvironmentViewModel : EnvironmentViewModelBase, ICyclerEnvironmentViewModel
    {
        #region Private Fields
        private readonly IEventAggregator _eventAggregator;
        private readonly IConnectedCyclerManagement _connectedCyclerManagement;
        /// <summary>
        /// Resolved once in the constructor. ShowErrorMessage also uses it as a
        /// NonModalDialogViewModelBase, and OnDeactivate reads its HasConfirmed flag.
        /// </summary>
        private readonly IPermissionErrorDialogViewModel _permissionErrorDialog;
        private IExperimentInformationViewModel _experimentInformationViewModel;
        private ICurveProgressViewModel _curveProgressViewModel;
        /// <summary>
        /// Shared by both run views. DisposeActiveCyclerViewModels sets it to null, so the next
        /// ActivateCyclerViewModels resolves and initializes a fresh one.
        /// </summary>
        private ICyclerEnvironmentController _cyclerEnvironmentController;

        private IIdleCyclerViewModel _idleCyclerViewModel;
        /// <summary>
        /// Chooses which view set OnActivate shows. SetActiveState sets it to true; an instrument
        /// release or a dispose request sets it back to false.
        /// </summary>
        private bool _isActiveCycler;
        private ILog _log;
        private string _instrumentSerialNumber;
        #endregion

        #region Constructor(s)
        public CyclerEnvironmentViewModel(IUnityContainer container, IEventAggregator eventAggregator, IConnectedCyclerManagement connectedCyclerManagement) : base(container)
        {
            DisplayName = Resources.ProductNames.Ident;
            _eventAggregator = eventAggregator;
            _connectedCyclerManagement = connectedCyclerManagement;
            _permissionErrorDialog = container.Resolve<IPermissionErrorDialogViewModel>();
            _log = container.Resolve<ILog>();
        }
        #endregion

        #region Public Properties
        public string InstrumentSerialNumber
        {
            get { return _instrumentSerialNumber; }
            set
            {
                _instrumentSerialNumber = value;
                // Pushes the serial number into the log scope so later entries carry it.
                // ShowErrorMessage overwrites this scope with the serial number it is given.
                _log.InstrumentScopeIdentifier = value;
            }
        }
        #endregion

        #region Protected Methods
        protected override void OnActivate()
        {
            base.OnActivate();

            // The flag may have changed while the environment was inactive, because SetActiveState
            // and the dispose handler only switch views immediately when the state is Activated.
            if (_isActiveCycler)
            {
                ActivateCyclerViewModels();
            }
            else
            {
                ActivateIdleCyclerViewModels();
            }
        }

        /// <summary>
        /// The idle view is resolved and prepared once, then reused. Each path that switches sets
        /// deactivates the other set before activating this one, since it uses the same region as
        /// the curve progress view.
        /// </summary>
        private void ActivateIdleCyclerViewModels()
        {
            //Only idle controls belongs to pool so just do it
            if (_idleCyclerViewModel == null)
            {
                _idleCyclerViewModel = Container.Resolve<IIdleCyclerViewModel>();
                _idleCyclerViewModel.Prepare(ScopedRegionManager, Ident.Infrastructure.RegionNames.InstrumentInformationRegion);
            }
            _idleCyclerViewModel.Activate();
        }

        private void ActivateCyclerViewModels()
        {
            if (_cyclerEnvironmentController == null)
            {
                // Initialized with this environment's serial number. Pending errors are checked
                // only here, so a stored failure is shown once per controller rather than on every
                // activation.
                _cyclerEnvironmentController = Container.Resolve<ICyclerEnvironmentController>();
                _cyclerEnvironmentController.Initialize(CurrentCyclerSerialNumber);
                CheckForPendingErrors();
            }

            if (_experimentInformationViewModel == null)
            {
                // Both run views are initialized with the same controller before Prepare, so they
                // observe the same process.
                _experimentInformationViewModel = Container.Resolve<IExperimentInformationViewModel>();
                _experimentInformationViewModel.Initialize(_cyclerEnvironmentController);
                _experimentInformationViewModel.Prepare(ScopedRegionManager,
                    RegionNames.ExperimentInformationRegion);
            }

            if (_curveProgressViewModel == null)
            {
                _curveProgressViewModel = Container.Resolve<ICurveProgressViewModel>();
                _curveProgressViewModel.Initialize(_cyclerEnvironmentController);
                _curveProgressViewModel.Prepare(ScopedRegionManager, Ident.Infrastructure.RegionNames.InstrumentInformationRegion);
            }

            // The handler is removed first, so an activation while the run views are shown does
            // not add it twice. DeactivateActiveCyclerViewModels removes it.
            _curveProgressViewModel.PropertyChanged -= CurveProgressViewModel_PropertyChanged;
            _curveProgressViewModel.PropertyChanged += CurveProgressViewModel_PropertyChanged;

            //Now activate
            _experimentInformationViewModel.Activate();
            _curveProgressViewModel.Activate();
        }

        protected override void OnDeactivate()
        {
            DeactivateActiveCyclerViewModels();
            DeactivateIdleCyclerViewModels();

            //MUST be done after the deactivations have finished!
            if (_permissionErrorDialog.HasConfirmed && _cyclerEnvironmentController != null && _cyclerEnvironmentController.ProcessController != null)
            {
                _cyclerEnvironmentController.ProcessController.RunFailedException = null;
            }

            base.OnDeactivate();
        }

        private void DeactivateIdleCyclerViewModels()
        {
            // A view that reports it cannot deactivate is left untouched.
            if (_idleCyclerViewModel != null && _idleCyclerViewModel.CanDeactivate)
            {
                _idleCyclerViewModel.Deactivate();
            }
        }

        private void DeactivateActiveCyclerViewModels()
        {
            if (_experimentInformationViewModel != null && _experimentInformationViewModel.CanDeactivate)
            {
                _experimentInformationViewModel.Deactivate();
            }

            if (_curveProgressViewModel != null && _curveProgressViewModel.CanDeactivate)
            {
                _curveProgressViewModel.Deactivate();
                // only remove the event when we are deactivating
                _curveProgressViewModel.PropertyChanged -= CurveProgressViewModel_PropertyChanged;
            }
        }

        protected override void OnPrepare()
        {
            base.OnPrepare();
            // Each Subscribe passes the UI thread option, false for keeping a strong subscriber
            // reference, and a filter on the serial number. As a result, only this instrument's
            // events reach the handlers, and OnRelease unsubscribes explicitly.
            _eventAggregator.GetEvent<ProcessCompletedEvent>()
                .Subscribe(OnProcessCompleted, ThreadOption.UIThread, false,
                    args => (args.InstrumentSerialNumber == CurrentCyclerSerialNumber));

            _eventAggregator.GetEvent<RequestDisposeCyclerEnvironment>()
                .Subscribe(OnRequestDisposeCyclerEnvironment, ThreadOption.UIThread, false,
                    args => (args.InstrumentSerialNumber == CurrentCyclerSerialNumber));

            _eventAggregator.GetEvent<InstrumentReleasedEvent>()
                .Subscribe(OnInstrumentReleased, ThreadOption.UIThread, false,
                    args => (args.SerialNumber == CurrentCyclerSerialNumber));

            _eventAggregator.GetEvent<InstrumentStateChangedEvent>()
                .Subscribe(OnInstrumentStateChangedEvent, ThreadOption.UIThread, false,
                    args => (args.SerialNumber == CurrentCyclerSerialNumber));

            // UserCanActivate is set first. Then run views are switched in if the current state
            // calls for them.
            UpdateActivationState();
            UpdateViewState();
        }

        private void UpdateActivationState()
        {
            //Update activation state
            InstrumentState state = _connectedCyclerManagement.GetStateBySerialNumber(CurrentCyclerSerialNumber);
            // These states let the user activate the environment. For example, Locking and
            // InitialisationFinished allow activation but are not in UpdateViewState's list, so
            // the idle view stays.
            if (state == InstrumentState.RunFailed
                || state == InstrumentState.RunRunning
                || state == InstrumentState.InitialisationFinished
                || state == InstrumentState.Locking
                || state == InstrumentState.Available
                || state == InstrumentState.RunPaused
                || state == InstrumentState.RunAborted
                || state == InstrumentState.RunReadyToPause
                || state == InstrumentState.RunReadyToAbort)
            {
                UserCanActivate = true;
            }
            else
            {
                UserCanActivate = false;
            }
        }

        private void UpdateViewState()
        {
            //Update view state
            InstrumentState state = _connectedCyclerManagement.GetStateBySerialNumber(CurrentCyclerSerialNumber);
            // Only these five states switch to the run views. Any other state leaves the view set
            // as it was, and this method never switches back to idle.
            if (state == InstrumentState.RunFailed
                || state == InstrumentState.RunAborted
                || state == InstrumentState.RunRunning
                || state == InstrumentState.Available
                || state == InstrumentState.RunPaused
                )
            {
                SetActiveState();
            }
        }

        private void CheckForPendingErrors()
        {
            //If run aborted or run failed -> display error
            InstrumentState state = _connectedCyclerManagement.GetStateBySerialNumber(CurrentCyclerSerialNumber);
            // A dialog appears only when the state is failed or aborted and the process controller
            // still holds an exception.
            if (state == InstrumentState.RunFailed || state == InstrumentState.RunAborted)
            {
                if (_cyclerEnvironmentController.ProcessController.RunFailedException != null)
                {
                    ShowErrorMessage(_cyclerEnvironmentController.ProcessController.RunFailedException, _cyclerEnvironmentController.InstrumentSerialNumber);
                }
            }
        }

        private void SetActiveState()
        {
            _isActiveCycler = true;
            DeactivateIdleCyclerViewModels();
            DisposeIdleCyclerViewModels();
            // When not activated, only the flag changes. The run views are created on the next
            // OnActivate.
            if (State == ViewModelState.Activated)
            {
                ActivateCyclerViewModels();
            }
        }

        private void ShowErrorMessage(RalsatraException error, string instrumentSerialNumberParameter)
        {
            // The as cast yields null when MessageWrapper is null or of another type, so the log
            // entry may carry null.
            RalsatraMessage qmessage = error.MessageWrapper as RalsatraMessage;

            //log error
            _log.InstrumentScopeIdentifier = instrumentSerialNumberParameter;
            _log.Info(qmessage);


            NonModalDialogViewModelBase dialog = _permissionErrorDialog as NonModalDialogViewModelBase;
            // If the dialog is not a NonModalDialogViewModelBase or cannot be prepared, the error
            // is only logged, and no Closed handler is added.
            if (dialog == null || dialog.CanPrepare == false)
            {
                return;
            }

            if (error.MessageWrapper != null)
            {
                _permissionErrorDialog.ShowError(error.MessageWrapper, Resources.Labels.ProcessErrorDialog_Title, ScopedRegionManager, RegionNames.WindowHeaderDialogRegion, RegionNames.PluginInformationRegion);
            }
            else
            {
                // With no message wrapper, a generic unknown-process-error message is shown under
                // the same title.
                _permissionErrorDialog.ShowError(new RalsatraMessage(Resources.Labels.MessageKeys.ProcessErrorDialog_UnknownProcessError_Body), Resources.Labels.ProcessErrorDialog_Title, ScopedRegionManager, RegionNames.WindowHeaderDialogRegion, RegionNames.PluginInformationRegion);
            }
            // Each shown dialog adds the handler, and OnErrordialogClosed removes it, so each
            // close triggers one beep stop.
            dialog.Closed += OnErrordialogClosed;
        }

        private void OnErrordialogClosed(object sender, EventArgs args)
        {
            ((NonModalDialogViewModelBase)_permissionErrorDialog).Closed -= OnErrordialogClosed;
            // Closing the error dialog silences the instrument's error beep. The notification
            // service is asked directly, as the run views and their controller may be gone.
            Container.Resolve<IRunStatusNotificationService>().StopErrorBeep(CurrentCyclerSerialNumber);
        }

        private void OnInstrumentStateChangedEvent(InstrumentStateChangedEventArgs obj)
        {
            // Only Available switches to the run views. Every state change refreshes
            // UserCanActivate but does not call UpdateViewState.
            if (obj.State == InstrumentState.Available)
            {
                SetActiveState();
            }

            //Update activation state
            UpdateActivationState();
        }

        private void OnInstrumentReleased(InstrumentReleasedArguments obj)
        {
            // Only the flag is cleared. The run views stay in place until a dispose request or
            // release, and the idle view appears on a later activation.
            _isActiveCycler = false;
        }

        private void OnProcessCompleted(ProcessCompletedArguments obj)
        {
            // A null error, or an error that is or contains a PersistenceException, shows no
            // dialog.
            if (obj.Error != null && obj.Error.IsOrContainsExceptionOfType<PersistenceException>() == false)
            {
                ShowErrorMessage(obj.Error, obj.InstrumentSerialNumber);
            }
        }

        private void OnRequestDisposeCyclerEnvironment(RequestDisposeCyclerEnvironmentArgument obj)
        {
            //Go back to idle pool
            _isActiveCycler = false;
            // Views are deactivated before they are disposed. The idle view is activated
            // afterwards only when the environment is currently shown.
            DeactivateActiveCyclerViewModels();
            DisposeActiveCyclerViewModels();
            if
                (State == ViewModelState.Activated)
            {
                ActivateIdleCyclerViewModels();
            }
        }

        private void DisposeActiveCyclerViewModels()
        {
            // A view that refuses release keeps its reference and is not re-resolved on the next
            // activation.
            if (_experimentInformationViewModel != null && _experimentInformationViewModel.CanRelease)
            {
                _experimentInformationViewModel.Dispose();
                _experimentInformationViewModel = null;
            }

            if (_curveProgressViewModel != null && _curveProgressViewModel.CanRelease)
            {
                _curveProgressViewModel.Dispose();
                _curveProgressViewModel = null;
            }

            // The controller is dropped whether or not the views were released, so the next
            // activation resolves a new controller and checks pending errors again.
            _cyclerEnvironmentController = null;
        }

        private void DisposeIdleCyclerViewModels()
        {
            if (_idleCyclerViewModel != null && _idleCyclerViewModel.CanRelease)
            {
                _idleCyclerViewModel.Dispose();
                _idleCyclerViewModel = null;
            }
        }

        /// <summary>
        /// The child views are disposed first, then the subscriptions are removed, and the base
        /// release runs last.
        /// </summary>
        protected override void OnRelease()
        {
            //Dispose cycler related viewmodels
            DisposeActiveCyclerViewModels();
            //Dispose idle/navigation related viewmodels
            DisposeIdleCyclerViewModels();

            //Unsubscribe from event subscriptions
            _eventAggregator.GetEvent<ProcessCompletedEvent>().Unsubscribe(OnProcessCompleted);
            _eventAggregator.GetEvent<RequestDisposeCyclerEnvironment>().Unsubscribe(OnRequestDisposeCyclerEnvironment);
            _eventAggregator.GetEvent<InstrumentReleasedEvent>().Unsubscribe(OnInstrumentReleased);
            _eventAggregator.GetEvent<InstrumentStateChangedEvent>().Unsubscribe(OnInstrumentStateChangedEvent);

            base.OnRelease();
        }

        private void CurveProgressViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Mirrors IsProcessRunning from the curve progress view onto the experiment
            // information view. The handler is attached only while the run views are active.
            if (e.PropertyName == "IsProcessRunning")
            {
                _experimentInformationViewModel.IsProcessRunning =
                    _curveProgressViewModel.IsProcessRunning;
            }
        }
        #endregion

        #region Properties
        public string CurrentCyclerSerialNumber
        {
            // The environment key is the instrument serial number. Every event filter and state
            // lookup here compares against it.
            get { return ApplicationEnvironment.EnvironmentKey; }
        }
        #endregion
    }
}
