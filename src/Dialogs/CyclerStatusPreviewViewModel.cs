/*
 * Drives the status tile for one cycler, identified by the serial number that Initialize takes
 * from a CyclerTO. On activation it subscribes to process and instrument events filtered to that
 * serial number, then reads the current InstrumentState from the connected-cycler service to set
 * the running and completed flags. Each handler updates the cached state and flags, then
 * UpdateIcons works out the enabled state, the cycler icon and the completion status icon.
 * Deactivation removes the same handlers. Initialize has to run before activation, because only it
 * sets the serial number that the event filters and state lookups read.
 */
using Ident.Controls.Icons.Cycler;
using Ident.Infrastructure.Events.Process;
using Ident.Infrastructure.TransferObjects;
using Ident.Infrastructure.Utility;
using Ident.Infrastructure.Interfaces;
using Ident.ObjectModel.DataTypes;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Unity;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using System;
using System.Text.RegularExpressions;
using System.Diagnostics.CodeAnalysis;

namespace Ident.Run.Dialogs
{
    public class CyclerStatusPreviewViewModel : ViewModelBase, ICyclerStatusPreviewViewModel
    {
        #region Constructors

        public CyclerStatusPreviewViewModel(
            IUnityContainer container,
            IEventAggregator eventAggregator, 
            IConnectedCyclerManagement connectedCyclerManagement,
            IProcessDispatcher processDispatcher) : base(container)
        {
            CreateLocalCommands();
            DisplayName = Properties.Resources.CyclerStatusPreviewViewTitle;
            _eventAggregator = eventAggregator;
            _connectedCyclerManagement = connectedCyclerManagement;
            _processDispatcher = processDispatcher;
            // A single shared Uri that UnpluggedIcon and AssignCompletionStatusIcon return
            // whenever no icon applies.
            _noIconUri = new UriBuilder().Uri;
        }

        #endregion

        #region Methods

        protected override void OnActivate()
        {
            base.OnActivate();
            // Handlers run on the UI thread so they can set bound properties directly. Passing
            // false asks the aggregator to keep only a weak reference to the subscriber. Each
            // filter lets through only events whose serial number matches this tile's. Process
            // events compare InstrumentSerialNumber, and instrument events compare SerialNumber.
            _eventAggregator.GetEvent<ProcessCompletedEvent>().Subscribe(
                OnProcessCompleted,
                ThreadOption.UIThread,
                false,
                args => args.InstrumentSerialNumber == _serialNumber
            );
            _eventAggregator.GetEvent<ProcessProgressEvent>().Subscribe(
                OnProcessProgress,
                ThreadOption.UIThread,
                false,
                args => args.InstrumentSerialNumber == _serialNumber
            );
            _eventAggregator.GetEvent<InstrumentReleasedEvent>().Subscribe(
                OnInstrumentReleased,
                ThreadOption.UIThread,
                false,
                args => args.SerialNumber == _serialNumber
            );
            _eventAggregator.GetEvent<InstrumentStateChangedEvent>().Subscribe(
                OnInstrumentStateChanged,
                ThreadOption.UIThread,
                false,
                args => args.SerialNumber == _serialNumber
            );
            _eventAggregator.GetEvent<InstrumentUpdatedEvent>().Subscribe(
                OnInstrumentUpdated,
                ThreadOption.UIThread,
                false,
                args => args.SerialNumber == _serialNumber
            );
            // Runs after subscribing on every activation, so flags left over from a previous
            // activation are re-derived from the service's current state.
            SetInitialState();
        }

        protected override void OnDeactivate()
        {
            base.OnDeactivate();
            // Each Unsubscribe passes the same method group given to Subscribe, which is what lets
            // the aggregator find and remove that handler.
            _eventAggregator.GetEvent<ProcessCompletedEvent>().Unsubscribe(OnProcessCompleted);
            _eventAggregator.GetEvent<ProcessProgressEvent>().Unsubscribe(OnProcessProgress);
            _eventAggregator.GetEvent<InstrumentReleasedEvent>().Unsubscribe(OnInstrumentReleased);
            _eventAggregator.GetEvent<InstrumentStateChangedEvent>().Unsubscribe(OnInstrumentStateChanged);
            _eventAggregator.GetEvent<InstrumentUpdatedEvent>().Unsubscribe(OnInstrumentUpdated);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Raises a change only when the value differs. The property names come from resources, so
        /// they must match the names the view binds to.
        /// </summary>
        public int CompletedPercentage
        {
            get => _completedPercentage;
            set
            {
                if (value != _completedPercentage)
                {
                    _completedPercentage = value;
                    OnPropertyChanged(Properties.Resources.ViewModel_PropertyName_CyclerStatusPreview_CompletedPercentage);
                }
            }
        }

        /// <summary>
        /// Unlike the guarded setters, this one raises a change on every assignment, even when the
        /// same Uri is assigned again.
        /// </summary>
        public Uri CompletionStatusIcon
        {
            get => _statusIconUri;
            set
            {
                _statusIconUri = value;
                OnPropertyChanged(Properties.Resources.ViewModel_PropertyName_CyclerStatusPreview_CompletionStatusIcon);
            }
        }
        public CyclerTO Cycler
        {
            get => _cyclerTO;
        }
        /// <summary>
        /// Returns a style key name. A disabled cycler gets "RegularFont", an enabled cycler that
        /// has not completed gets "MediumFont", and a completed cycler gets "DarkFont" whether or
        /// not IsError holds.
        /// </summary>
        public string CyclerFontBrush
        {
            get
            {
                if (!IsCyclerEnabled)
                    return "RegularFont";

                if (!IsCompleted)
                    return "MediumFont";

                if (IsError)
                    return "DarkFont";

                return "DarkFont";
            }
        }
        public Uri CyclerIcon
        {
            get => _cyclerIconUri;
            set
            {
                _cyclerIconUri = value;
                OnPropertyChanged(Properties.Resources.ViewModel_PropertyName_CyclerStatusPreview_CyclerIcon);
            }
        }
        /// <summary>
        /// Computed on read, and UpdateIcons is the only place that announces changes to it. A
        /// serial number longer than 10 characters never shows the unplugged icon. For example, an
        /// 11-character serial returns _noIconUri even in ConnectionLost. Otherwise the passive
        /// unplugged icon appears for ConnectionLost, PrintFetchError, Faulted or Stopping.
        /// </summary>
        public Uri UnpluggedIcon
        {
            get
            {
                if (_serialNumber.Length > 10)
                {
                    return _noIconUri;
                }
                else if (_state == InstrumentState.ConnectionLost ||
                      _state == InstrumentState.PrintFetchError ||
                      _state == InstrumentState.Faulted ||
                      _state == InstrumentState.Stopping)
                    return CyclerSelectorIconPaths.StatusUnpluggedPassiveIconUri;
                else
                    return _noIconUri;
            }
        }
        public bool IsCompleted
        {
            get => _isCompleted;
            private set
            {
                if (value != _isCompleted)
                {
                    _isCompleted = value;
                    OnPropertyChanged(Properties.Resources.ViewModel_PropertyName_CyclerStatusPreview_IsCompleted);
                }
            }
        }
        public bool IsCyclerEnabled
        {
            get => _isCyclerEnabled;
            set
            {
                if (_isCyclerEnabled != value)
                {
                    _isCyclerEnabled = value;
                    OnPropertyChanged(Properties.Resources.ViewModel_PropertyName_CyclerStatusPreview_IsCyclerEnabled);
                }
            }
        }
        /// <summary>
        /// Derived from the cached _state. CyclerFontBrush, SetInitialState and both icon methods
        /// read it.
        /// </summary>
        public bool IsError
        {
            get
            {
                return _state == InstrumentState.Error ||
                    _state == InstrumentState.Faulted ||
                    _state == InstrumentState.PrintEjectError ||
                    _state == InstrumentState.PrintFetchError;
            }
        }
        public bool IsRunning
        {
            get => _isRunning;
            private set
            {
                if (value != _isRunning)
                {
                    _isRunning = value;
                    OnPropertyChanged(Properties.Resources.ViewModel_PropertyName_CyclerStatusPreview_IsRunning);
                }
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Checks run in priority order. Completed or ConnectionLost shows the completed icon, so
        /// ConnectionLost never shows the error icon. Next come the four error states. Then, only
        /// while the persistence-exception flag is clear, a cycler without valid calibration data
        /// shows the calibration-required icon. Any other case clears the icon.
        /// </summary>
        public void AssignCompletionStatusIcon()
        {
            if (_state == InstrumentState.Completed || _state == InstrumentState.ConnectionLost)
            {
                CompletionStatusIcon = CyclerSelectorIconPaths.StatusCompletedIconUri;

                return;
            }

            if (IsError)
            {
                CompletionStatusIcon = CyclerSelectorIconPaths.StatusErrorIconUri;

                return;
            }

            if (!PersistenceExceptionHelper.IsPersistenceExceptionThrown && !_connectedCyclerManagement.HasValidCalibrationData(_serialNumber))
            {
                CompletionStatusIcon = CyclerSelectorIconPaths.StatusCalibrationRequiredIconUri;

                return;
            }

            CompletionStatusIcon = _noIconUri;
        }

        /// <summary>
        /// When persistence works, the registration check comes from the service. A serial matching
        /// "^MDx" also has its cycler type reloaded from the service's instrument record, and any
        /// other serial keeps the type set in Initialize. When persistence has failed, a null or
        /// empty cycler name counts as unregistered. After those checks the icon follows disabled,
        /// then completed (error or not), then enabled, each with an MDx variant.
        /// </summary>
        private void AssignCyclerIcon()
        {
            // Anchored and case-sensitive, so "MDx0042" matches but "xMDx0042" and "mdx0042" do
            // not.
            string mdxPattern = "^MDx";
            if (!PersistenceExceptionHelper.IsPersistenceExceptionThrown)
            {
                if (!_connectedCyclerManagement.IsRegistered(_serialNumber))
                {
                    CyclerIcon = CyclerSelectorIconPaths.CyclerUnregisteredIconUri;

                    return;
                }
                if (Regex.IsMatch(_serialNumber, mdxPattern))
                    _cyclerType = _connectedCyclerManagement.GetSingleInstrumentBySerialNumber(_serialNumber).CyclerType;
            }
            else
            {
                if (string.IsNullOrEmpty(_cyclerTO.CyclerName))
                {
                    CyclerIcon = CyclerSelectorIconPaths.CyclerUnregisteredIconUri;

                    return;
                }
            }

            // Reads the field that UpdateActivationState has just set, which is why UpdateIcons
            // calls that method first.
            if (!_isCyclerEnabled)
            {
                if(_cyclerType == CyclerType.MDx)
                {
                    CyclerIcon = CyclerSelectorIconPaths.CyclerMDxDisabledIconUri;
                    return;
                }
                CyclerIcon = CyclerSelectorIconPaths.CyclerDisabledIconUri;
                return;
            }
            if (_isCompleted)
            {
                if (IsError)
                {
                    if (_cyclerType==CyclerType.MDx)
                    {
                        CyclerIcon = CyclerSelectorIconPaths.CyclerMDxErrorIconUri;
                        return;
                    }
                    CyclerIcon = CyclerSelectorIconPaths.CyclerErrorIconUri;
                    return;
                }

                if (_cyclerType == CyclerType.MDx)
                {
                    CyclerIcon = CyclerSelectorIconPaths.CyclerMDxCompletedIconUri;
                    return;
                }
                CyclerIcon = CyclerSelectorIconPaths.CyclerCompletedIconUri;
                return;
            }

            if (_cyclerType == CyclerType.MDx)
            {
                CyclerIcon = CyclerSelectorIconPaths.CyclerMDxEnabledIconUri;
                return;
            }
            CyclerIcon = CyclerSelectorIconPaths.CyclerEnabledIconUri;
        }

        /// <summary>
        /// Only stores values and raises nothing. The icons and flags are first computed when
        /// OnActivate calls SetInitialState.
        /// </summary>
        public void Initialize(CyclerTO cyclerTO)
        {
            _cyclerTO = cyclerTO;
            _serialNumber = _cyclerTO.SerialNumber;
            _cyclerType = _cyclerTO.CyclerType;
        }

        /// <summary>
        /// Reads the state from the service rather than from the event arguments, and clears both
        /// flags, so a released cycler shows neither running nor completed.
        /// </summary>
        private void OnInstrumentReleased(InstrumentReleasedArguments obj)
        {
            _state = _connectedCyclerManagement.GetStateBySerialNumber(_serialNumber);
            IsRunning = false;
            IsCompleted = false;
            UpdateIcons();
        }

        /// <summary>
        /// Takes the state straight from the event. Entering Running sets IsRunning and resets the
        /// percentage to 0. Other states leave IsRunning and IsCompleted unchanged, and only the
        /// icons are recalculated.
        /// </summary>
        private void OnInstrumentStateChanged(InstrumentStateChangedEventArgs args)
        {
            _state = args.State;
            if (_state == InstrumentState.Running)
            {
                IsRunning = true;
                CompletedPercentage = 0;
            }
            UpdateIcons();
        }

        /// <summary>
        /// Only recalculates the icons. The cached state stays as it was, but registration,
        /// calibration and cycler type are queried again.
        /// </summary>
        private void OnInstrumentUpdated(InstrumentUpdatedEventArgs args)
        {
            UpdateIcons();
        }

        /// <summary>
        /// Marks the run completed whatever the resulting state is. An error state then turns into
        /// the error icons through IsError.
        /// </summary>
        private void OnProcessCompleted(ProcessCompletedArguments obj)
        {
            _state = _connectedCyclerManagement.GetStateBySerialNumber(_serialNumber);
            IsCompleted = true;
            IsRunning = false;
            UpdateIcons();
        }

        /// <summary>
        /// Updates the cached state and the percentage but does not call UpdateIcons, so the icons
        /// keep their previous values until another event arrives. Any exception is logged and
        /// swallowed, and the percentage then stays unchanged.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "AB: All exceptions are handled the same way.")]
        private void OnProcessProgress(ProcessProgressArguments args)
        {
            try
            {
                _state = _connectedCyclerManagement.GetStateBySerialNumber(_serialNumber);
                CompletedPercentage = args.PercentageCompleted;
            }
            catch (Exception exception)
            {
                GetLogger().Log(RalsatraLogCategory.Exception, exception);
            }
        }

        /// <summary>
        /// Maps the fetched state onto the flags. Running loads the live percentage, while error,
        /// Completed and ConnectionLost count as completed. Idle and WaitingForStart clear both
        /// flags. Any other state, such as Stopping, keeps the flags from earlier, and UpdateIcons
        /// runs in every case.
        /// </summary>
        private void SetInitialState()
        {
            _state = _connectedCyclerManagement.GetStateBySerialNumber(_serialNumber);
            if (_state == InstrumentState.Running)
            {
                IsRunning = true;
                IsCompleted = false;
                UpdateCompletedPercentage();
                // The IsRunning setter raises a change only when the value changes. Raising it
                // here also notifies the view when the tile is reactivated while the cycler is
                // still running.
                OnPropertyChanged(Properties.Resources.ViewModel_PropertyName_CyclerStatusPreview_IsRunning);
            }
            else if (IsError)
            {
                IsCompleted = true;
                IsRunning = false;
            }
            else if (_state == InstrumentState.Completed || _state == InstrumentState.ConnectionLost)
            {
                IsCompleted = true;
                IsRunning = false;
            }
            else if (_state == InstrumentState.Idle || _state == InstrumentState.WaitingForStart)
            {
                // The cycler may have been released or gone idle while the tile was inactive.
                IsCompleted = false;
                IsRunning = false;
            }
            UpdateIcons();
        }

        /// <summary>
        /// Enables the cycler for the nine listed states. Any other state disables it, for example
        /// Stopping.
        /// </summary>
        private void UpdateActivationState()
        {
            var state = _connectedCyclerManagement.GetStateBySerialNumber(_serialNumber);
            if (state == InstrumentState.Error ||
                    state == InstrumentState.PrintEjectError ||
                    state == InstrumentState.WaitingForStart ||
                    state == InstrumentState.Idle ||
                    state == InstrumentState.Running ||
                    state == InstrumentState.Completed ||
                    state == InstrumentState.Faulted ||
                    state == InstrumentState.PrintFetchError ||
                    state == InstrumentState.ConnectionLost
                )
            {
                IsCyclerEnabled = true;
            }
            else
            {
                IsCyclerEnabled = false;
            }
        }

        /// <summary>
        /// Falls back to 0 when the dispatcher has no process controller for this serial number.
        /// </summary>
        private void UpdateCompletedPercentage()
        {
            var processController = _processDispatcher.GetProcessController(_serialNumber);
            if (processController == null)
            {
                CompletedPercentage = 0;

                return;
            }
            CompletedPercentage = processController.GetProcessCompletedPercentage;
        }

        /// <summary>
        /// The order matters: the activation state comes first because AssignCyclerIcon reads
        /// _isCyclerEnabled. The three notifications at the end run even after a failure.
        /// UnpluggedIcon has no setter, so this is its only change notification.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "The exception is rethrown on dispatcher.")]
        private void UpdateIcons()
        {
            try
            {
                UpdateActivationState();
                AssignCyclerIcon();
                AssignCompletionStatusIcon();
            }
            catch (Exception ex)
            {
                if (!_isExceptionDispatchingHandled)
                { 
                    // Re-throwing inside BeginInvoke raises the exception later on the application
                    // dispatcher, outside this handler. The flag limits this to the first failure
                    // per instance, and later failures are swallowed.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => throw ex));
                    _isExceptionDispatchingHandled = true;
                }
            }
            OnPropertyChanged(Properties.Resources.ViewModel_PropertyName_CyclerStatusPreview_IsCyclerEnabled);
            OnPropertyChanged(Properties.Resources.ViewModel_PropertyName_CyclerStatusPreview_CyclerIcon);
            OnPropertyChanged(Properties.Resources.ViewModel_PropertyName_CyclerStatusPreview_UnpluggedIcon);
        }
        protected override void ReevaluateCommandsCanExecute()
        {
            base.ReevaluateCommandsCanExecute();
        }

        void CreateLocalCommands()
        {
        }

        #endregion

        #region Fields

        private readonly IConnectedCyclerManagement _connectedCyclerManagement;
        private readonly Uri _noIconUri;

        private readonly IEventAggregator _eventAggregator;
        private int _completedPercentage;
        /// <summary>
        /// Last known cycler state. Handlers overwrite it from event arguments or from the service,
        /// and IsError, UnpluggedIcon and both icon methods read it.
        /// </summary>
        private InstrumentState _state;

        private CyclerTO _cyclerTO;

        /// <summary>
        /// Set only by Initialize. It is the key for every event filter and for every service and
        /// dispatcher lookup.
        /// </summary>
        private string _serialNumber;
        private bool _isCompleted;
        private bool _isCyclerEnabled;
        private bool _isRunning;
        /// <summary>
        /// One-shot guard: once set, UpdateIcons never dispatches another exception for this
        /// instance.
        /// </summary>
        private bool _isExceptionDispatchingHandled;

        private IProcessDispatcher _processDispatcher;
        private Uri _statusIconUri;
        private Uri _cyclerIconUri;
        /// <summary>
        /// Starts with the CyclerTO value. AssignCyclerIcon overwrites it for "MDx" serials while
        /// persistence works.
        /// </summary>
        private CyclerType _cyclerType;
        #endregion
    }
}
