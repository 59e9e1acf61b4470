/*
 * Keeps a preview of one connected cycler in step with instrument events and turns its state into
 * icons, a progress value and a font brush string for binding. OnPrepare subscribes to five
 * process and instrument events, each filtered to the current environment key, reads the starting
 * state, and OnRelease removes the subscriptions again. Each handler refreshes the cached
 * instrumentState from connectedCyclerManagement or from the event and adjusts IsRunning,
 * IsCompleted or CompletedPercentage. UpdateIcons then recomputes the icons from that cached state
 * and the environment flags.
 */
using Ident.Infrastructure.Events.Process;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Items;
using Ident.Infrastructure.Utility;
using Ident.ObjectModel.DataTypes;
using System;
using System.Text.RegularExpressions;

using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Unity;

using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Presentation;
using Ralsatra.ApplicationFramework.Presentation.Environments;
using Ident.Controls.Icons.Cycler;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Ident.Run.Dialogs
{
    /// <summary>
    /// The environment comes from the host view model, so it can be null; the icon getters check
    /// for that before reading its key.
    /// </summary>
    public class CyclerPreviewViewModel : EnvironmentPreviewViewModelBase, ICyclerPreviewViewModel
    {
        private readonly IEventAggregator eventAggregator;
        private readonly IConnectedCyclerManagement connectedCyclerManagement;
        private readonly IProcessDispatcher processDispatcher;
        /// <summary>
        /// Built from a default UriBuilder and returned whenever no specific icon applies, so
        /// bindings get a Uri rather than null.
        /// </summary>
        private readonly Uri clearUri;
        /// <summary>
        /// Last known state of this cycler, read by IsError, the icon getters and SetInitialState.
        /// Every event handler except OnInstrumentUpdated refreshes it, and so does the Environment
        /// change handler.
        /// </summary>
        private InstrumentState instrumentState;
        /// <summary>
        /// Only GetIconOfCycler sets this, and only when the key matches the serial pattern;
        /// otherwise it keeps its previous value, which starts as the enum default.
        /// </summary>
        private CyclerType cyclerType;
        private bool isRunning;
        private bool isCompleted;
        private int completedPercentage;
        private Uri cyclerIcon;
        private Uri completionStatusIcon;
        /// <summary>
        /// Set after the first icon failure so that at most one exception is posted to the
        /// dispatcher for the life of this view model.
        /// </summary>
        private bool isExceptionThrown = false;

        /// <summary>
        /// Only stores services here. Subscriptions are made in OnPrepare, and their filters read
        /// Environment each time an event is published.
        /// </summary>
        public CyclerPreviewViewModel(IUnityContainer container, IEventAggregator eventAggregator, IConnectedCyclerManagement connectedCyclerManagement, IProcessDispatcher processDispatcher) : base(container)
        {
            CreateLocalCommands();

            DisplayName = Resources.Labels.CyclerPreviewViewModel_DisplayName;

            this.eventAggregator = eventAggregator;
            this.connectedCyclerManagement = connectedCyclerManagement;
            this.processDispatcher = processDispatcher;

            clearUri = new UriBuilder().Uri;
        }

        protected override void OnPrepare()
        {
            base.OnPrepare();

            // Handling our own Environment change lets a new host environment reload the state and
            // icons for the new key.
            PropertyChanged += CyclerPreviewViewModel_PropertyChanged;

            // The false argument asks the event to keep the subscriber only weakly. Each filter
            // reads Environment.EnvironmentKey when an event arrives, so a later environment
            // change redirects all five subscriptions without resubscribing. Handlers run on the
            // UI thread, where the property changes they raise reach the bindings.
            eventAggregator.GetEvent<ProcessCompletedEvent>().Subscribe(OnProcessCompleted, ThreadOption.UIThread, false, args => args.InstrumentSerialNumber == Environment.EnvironmentKey);
            eventAggregator.GetEvent<ProcessProgressEvent>().Subscribe(OnProcessProgress, ThreadOption.UIThread, false, args => args.InstrumentSerialNumber == Environment.EnvironmentKey);
            eventAggregator.GetEvent<InstrumentReleasedEvent>().Subscribe(OnInstrumentReleased, ThreadOption.UIThread, false, args => args.SerialNumber == Environment.EnvironmentKey);
            eventAggregator.GetEvent<InstrumentStateChangedEvent>().Subscribe(OnInstrumentStateChanged, ThreadOption.UIThread, false, args => args.SerialNumber == Environment.EnvironmentKey);
            eventAggregator.GetEvent<InstrumentUpdatedEvent>().Subscribe(OnInstrumentUpdated, ThreadOption.UIThread, false, args => args.SerialNumber == Environment.EnvironmentKey);

            // Reads Environment.EnvironmentKey without a null check, so an environment must
            // already be set when OnPrepare runs.
            SetInitialState();
        }

        /// <summary>
        /// Reacts to Environment only; every other property name, including those this class
        /// raises, is ignored.
        /// </summary>
        private void CyclerPreviewViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Environment))
            {
                instrumentState = connectedCyclerManagement.GetStateBySerialNumber(Environment.EnvironmentKey);
                UpdateIcons();
            }
        }

        protected override void OnRelease()
        {
            eventAggregator.GetEvent<ProcessCompletedEvent>().Unsubscribe(OnProcessCompleted);
            eventAggregator.GetEvent<ProcessProgressEvent>().Unsubscribe(OnProcessProgress);
            eventAggregator.GetEvent<InstrumentReleasedEvent>().Unsubscribe(OnInstrumentReleased);
            eventAggregator.GetEvent<InstrumentStateChangedEvent>().Unsubscribe(OnInstrumentStateChanged);
            eventAggregator.GetEvent<InstrumentUpdatedEvent>().Unsubscribe(OnInstrumentUpdated);

            PropertyChanged -= CyclerPreviewViewModel_PropertyChanged;

            base.OnRelease();
        }

        /// <summary>
        /// Sets IsCompleted before clearing IsRunning and recomputes icons last, so GetIconOfCycler
        /// sees isCompleted true and picks a completed or error icon.
        /// </summary>
        private void OnProcessCompleted(ProcessCompletedArguments obj)
        {
            instrumentState = connectedCyclerManagement.GetStateBySerialNumber(Environment.EnvironmentKey);

            IsCompleted = true;
            IsRunning = false;

            UpdateIcons();
        }

        /// <summary>
        /// Clears both flags, so after UpdateIcons the cycler icon falls back to the enabled,
        /// disabled, active or unregistered variant instead of the completed one.
        /// </summary>
        private void OnInstrumentReleased(InstrumentReleasedArguments obj)
        {
            instrumentState = connectedCyclerManagement.GetStateBySerialNumber(Environment.EnvironmentKey);
            IsRunning = false;
            IsCompleted = false;
            UpdateIcons();
        }

        /// <summary>
        /// Progress events refresh only the cached state and CompletedPercentage; icons are not
        /// recomputed. If the state lookup throws, the exception is logged and CompletedPercentage
        /// keeps its previous value.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "XY: All exceptions are handled the same way.")]
        private void OnProcessProgress(ProcessProgressArguments args)
        {
            try
            {
                instrumentState = connectedCyclerManagement.GetStateBySerialNumber(Environment.EnvironmentKey);
                CompletedPercentage = args.PercentageCompleted;
            }
            catch (Exception ex)
            {
                GetLogger().Log(RalsatraLogCategory.Exception, ex);
            }
        }

        /// <summary>
        /// Takes the state from the event instead of querying the manager. Entering Running sets
        /// IsRunning and restarts progress at 0; other states leave both flags as they were.
        /// </summary>
        private void OnInstrumentStateChanged(InstrumentStateChangedEventArgs args)
        {
            instrumentState = args.State;
            if (instrumentState == InstrumentState.Running)
            {
                IsRunning = true;
                CompletedPercentage = 0;
            }
            UpdateIcons();
        }

        /// <summary>
        /// Recomputes icons from the already cached state; the arguments are not read.
        /// </summary>
        private void OnInstrumentUpdated(InstrumentUpdatedEventArgs args)
        {
            UpdateIcons();
        }

        /// <summary>
        /// Private setter that raises a notification only on a real change, so repeated assignments
        /// of the same value stay silent.
        /// </summary>
        public bool IsRunning
        {
            get => isRunning;

            private set
            {
                if (value != isRunning)
                {
                    isRunning = value;

                    OnPropertyChanged(nameof(IsRunning));
                }
            }
        }

        /// <summary>
        /// True for exactly these four states. Both completed states, Running and Empty count as no
        /// error.
        /// </summary>
        public bool IsError => instrumentState == InstrumentState.TimedOut ||
                               instrumentState == InstrumentState.Challenged ||
                               instrumentState == InstrumentState.ExceptionThrown ||
                               instrumentState == InstrumentState.QueueingFailed;

        public bool IsCompleted
        {
            get => isCompleted;

            private set
            {
                if (value != isCompleted)
                {
                    isCompleted = value;

                    OnPropertyChanged(nameof(IsCompleted));
                }
            }
        }

        /// <summary>
        /// Asked of the manager on each read. This class never raises a notification for it.
        /// </summary>
        public bool IsActivated => connectedCyclerManagement.IsActivated(Environment.EnvironmentKey);

        /// <summary>
        /// Unlike IsRunning and IsCompleted, the setter is public. It notifies only on change, so
        /// resetting an already zero value raises nothing.
        /// </summary>
        public int CompletedPercentage
        {
            get => completedPercentage;
            set
            {
                if (value != completedPercentage)
                {
                    completedPercentage = value;

                    OnPropertyChanged(nameof(CompletedPercentage));
                }
            }
        }

        /// <summary>
        /// Notifies on every assignment, even of the same Uri, so each UpdateIcons call refreshes
        /// the binding.
        /// </summary>
        public Uri CyclerIcon
        {
            get => cyclerIcon;
            set
            {
                cyclerIcon = value;
                OnPropertyChanged(nameof(CyclerIcon));
            }
        }

        /// <summary>
        /// Checks in a fixed order: no environment, unregistered, disabled, active, completed
        /// (error or not), then plain enabled. Each branch after the first two has an MDx variant.
        /// For example, a registered, enabled, inactive cycler with isCompleted true and state
        /// TimedOut gets the error icon.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "XY: Method implementation here is by design")]
        public Uri GetIconOfCycler()
        {
            // Matches TU or TS followed by exactly six digits. "TU123456" matches and the type is
            // looked up, while "TU1234567" does not, so cyclerType keeps its last value.
            string cyclerActiveSerialNumberPattern = @"^(TU|TS)([0-9]){6}$";
            if (Environment != null && Regex.IsMatch(Environment.EnvironmentKey, cyclerActiveSerialNumberPattern))
            {
                cyclerType = connectedCyclerManagement.GetSingleInstrumentBySerialNumber(Environment.EnvironmentKey).CyclerType;
            }
            if (Environment == null)
            {
                return clearUri;
            }
            else if (!connectedCyclerManagement.IsRegistered(Environment.EnvironmentKey))
            {
                return CyclerSelectorIconPaths.CyclerUnregisteredIconUri;
            }
            else if (!IsEnvironmentEnabled)
            {
                if (cyclerType == CyclerType.MDx)
                {
                    return CyclerSelectorIconPaths.CyclerMDxDisabledIconUri;
                }
                return CyclerSelectorIconPaths.CyclerDisabledIconUri;
            }
            else if (IsEnvironmentActive)
            {
                if (cyclerType == CyclerType.MDx)
                {
                    return CyclerSelectorIconPaths.CyclerMDxActiveIconUri;
                }
                return CyclerSelectorIconPaths.CyclerActiveIconUri;
            }
            // Reads the isCompleted flag rather than the state, so an error state shows the error
            // icon only after a handler or SetInitialState has set that flag.
            if (isCompleted)
            {
                if (IsError)
                {
                    if (cyclerType == CyclerType.MDx)
                    {
                        return CyclerSelectorIconPaths.CyclerMDxErrorIconUri;
                    }
                    return CyclerSelectorIconPaths.CyclerErrorIconUri;
                }
                if (cyclerType == CyclerType.MDx)
                {
                    return CyclerSelectorIconPaths.CyclerMDxCompletedIconUri;
                }
                return CyclerSelectorIconPaths.CyclerCompletedIconUri;
            }
            if (cyclerType == CyclerType.MDx)
            {
                return CyclerSelectorIconPaths.CyclerMDxEnabledIconUri;
            }
            return CyclerSelectorIconPaths.CyclerEnabledIconUri;
        }

        /// <summary>
        /// Like CyclerIcon, notifies on every assignment.
        /// </summary>
        public Uri CompletionStatusIcon
        {
            get => completionStatusIcon;
            set
            {
                completionStatusIcon = value;
                OnPropertyChanged(nameof(CompletionStatusIcon));
            }
        }

        /// <summary>
        /// Completed states win over error states, then a missing calibration, else the clear Uri.
        /// Active and enabled cyclers get the active variant of the completed and error badges.
        /// ProcessCompletedWithErrors shows as completed here, since IsError does not include it.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "XY: Method implementation here is by design")]
        public Uri GetIconOfCompletionStatus()
        {
            if (Environment == null)
            {
                return clearUri;
            }
            if (instrumentState == InstrumentState.ProcessCompletedSuccessfully ||
                instrumentState == InstrumentState.ProcessCompletedWithErrors)
            {
                if (IsEnvironmentActive && IsEnvironmentEnabled)
                {
                    return CyclerSelectorIconPaths.StatusCompletedActiveIconUri;
                }
                return CyclerSelectorIconPaths.StatusCompletedIconUri;
            }

            if (IsError)
            {
                if (IsEnvironmentActive && IsEnvironmentEnabled)
                {
                    return CyclerSelectorIconPaths.StatusErrorActiveIconUri;
                }
                return CyclerSelectorIconPaths.StatusErrorIconUri;
            }

            // Calibration is checked only when the state is neither completed nor an error, so a
            // cycler in those states shows that badge instead.
            if (!connectedCyclerManagement.HasValidCalibrationData(Environment.EnvironmentKey))
            {
                return CyclerSelectorIconPaths.StatusCalibrationRequiredIconUri;
            }
            return clearUri;
        }

        /// <summary>
        /// Computed on each read and has no setter, so UpdateIcons raises its notification. It
        /// shows an unplugged badge only for keys of at most ten characters in one of the four
        /// listed states.
        /// </summary>
        public Uri UnpluggedIcon
        {
            get
            {
                // Cycler is not unplugged when it is virtual cycler.
                if (Environment == null || Environment.EnvironmentKey.Length > 10)
                {
                    return clearUri;
                }
                else if (instrumentState == InstrumentState.ProcessCompletedWithErrors ||
                  instrumentState == InstrumentState.QueueingFailed ||
                  instrumentState == InstrumentState.Challenged ||
                  instrumentState == InstrumentState.Empty)
                {
                    if (IsEnvironmentActive && IsEnvironmentEnabled)
                    {
                        return CyclerSelectorIconPaths.StatusUnpluggedActiveIconUri;
                    }

                    return CyclerSelectorIconPaths.StatusUnpluggedPassiveIconUri;
                }
                return clearUri;
            }
        }

        /// <summary>
        /// Returns a fixed hex brush string, chosen in order: active and enabled first, then
        /// disabled, then not completed, then error, else the last value. For example, an enabled,
        /// inactive cycler with IsCompleted true and state Challenged gets the fourth string.
        /// </summary>
        public string CyclerFontBrush
        {
            get
            {
                if (IsEnvironmentActive && IsEnvironmentEnabled)
                {
                    return "#FFFFFFFF";
                }
                else if (!IsEnvironmentEnabled)
                {
                    return "#FF040202";
                }
                else if (!IsCompleted)
                {
                    return "#FF0D4144";
                }
                else if (IsError)
                {
                    return "#FFC30C0C";
                }

                return "#FF0CC36F";
            }
        }

        /// <summary>
        /// Handles three starting cases and leaves any other state with both flags false. The
        /// Running case reads the current percentage and raises IsEnvironmentEnabled without
        /// calling UpdateIcons; error and completed states set IsCompleted and recompute the icons.
        /// </summary>
        private void SetInitialState()
        {
            instrumentState = connectedCyclerManagement.GetStateBySerialNumber(Environment.EnvironmentKey);
            if (instrumentState == InstrumentState.Running)
            {
                IsRunning = true;
                UpdateCompletedPercentage();
                OnPropertyChanged(nameof(IsEnvironmentEnabled));
                return;
            }
            // Error states are tested before the completed states, but both branches do the same
            // work.
            if (IsError)
            {
                IsCompleted = true;
                IsRunning = false;
                UpdateIcons();
                return;
            }
            if (instrumentState == InstrumentState.ProcessCompletedSuccessfully ||
                instrumentState == InstrumentState.ProcessCompletedWithErrors)
            {
                IsCompleted = true;
                IsRunning = false;
                UpdateIcons();
                return;
            }
        }

        /// <summary>
        /// While the persistence exception flag is set nothing runs and icons keep their last
        /// values. Otherwise it raises IsEnvironmentEnabled, computes the two stored icons, then
        /// notifies the two computed properties, which rebuild when read.
        /// </summary>
        private void UpdateIcons()
        {
            if (!PersistenceExceptionHelper.IsPersistenceExceptionThrown)
            {
                OnPropertyChanged(nameof(IsEnvironmentEnabled));
                try
                {
                    CyclerIcon = GetIconOfCycler();
                    CompletionStatusIcon = GetIconOfCompletionStatus();
                }
                catch (Exception ex)
                {
                    if (!isExceptionThrown)
                    {
                        // Posts a rethrow of the caught exception to the application dispatcher,
                        // so it surfaces later on the UI thread outside this call. The flag limits
                        // this to the first failure. If GetIconOfCycler throws,
                        // CompletionStatusIcon is not recomputed either.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() => { throw ex; }));
                        isExceptionThrown = true;
                    }
                }

                OnPropertyChanged(nameof(UnpluggedIcon));
                OnPropertyChanged(nameof(CyclerFontBrush));
            }
        }

        /// <summary>
        /// No process controller for this key counts as no progress, so CompletedPercentage becomes
        /// 0.
        /// </summary>
        private void UpdateCompletedPercentage()
        {
            var processController = processDispatcher.GetProcessController(Environment.EnvironmentKey);
            if (processController == null)
            {
                CompletedPercentage = 0;
            }
            else
            {
                CompletedPercentage = processController.GetProcessCompletedPercentage;
            }
        }

        private static void CreateLocalCommands()
        {
        }

        protected override void ReevaluateCommandsCanExecute()
        {
            base.ReevaluateCommandsCanExecute();
        }

        /// <summary>
        /// The host view model's ApplicationEnvironment, or null while no host is attached. Every
        /// icon getter and handler reads its key through here.
        /// </summary>
        public override ApplicationEnvironment Environment
        {
            get
            {
                if (HostEnvironmentViewModel != null)
                {
                    return HostEnvironmentViewModel.ApplicationEnvironment;
                }
                return null;
            }
        }
    }
}
