/*
 * Publishes a calibration status for each activated cycler on a repeating timer, and also when the
 * system clock changes, when an instrument is updated or when it enters certain states. Every
 * trigger goes through VerficationCheck, which reads the DisableUncalibratedCyclers setting inside
 * a unit of work. It then either reports every cycler as ValidCalibration or compares each
 * cycler's NextVerification with the injected clock. StartHeartbeat creates the timer and
 * subscribes to power mode changes, and StopHeartbeat and Dispose undo both; while the system is
 * suspended, every check returns at once. An exception raised inside a check is published as
 * CyclerVerificationExceptionEvent instead of being thrown.
 */
namespace Ident.Run.Services.HWStatusController
{
    using System;
    using Ident.Infrastructure.Interfaces;
    using Ident.Infrastructure.Services;
    using Ident.Infrastructure.Utility;
    using Ident.Infrastructure.Utility.Exceptions;
    using Ident.ObjectModel;
    using Instrument = Ident.ObjectModel.Instrument;
    using Ident.Run.InternalEvents;
    using Microsoft.Win32;
    using Microsoft.Practices.Composite.Events;
    using Unity;
    using Microsoft.Practices.Unity.InterceptionExtension;
    using Ralsatra.ApplicationFramework.Foundation.Data;
    using Ralsatra.ApplicationFramework.Foundation.Logging;
    using Ralsatra.ApplicationFramework.Foundation.Services;
    using Ralsatra.ApplicationFramework.Foundation.Utility;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;

    /// <summary>
    /// Runs a periodic check that publishes a ValidCalibration or Unverified verification status for each
    /// activated cycler. It also rechecks when the system clock changes and when an instrument is
    /// updated or changes state.
    /// </summary>
    public class CyclerVerificationService : ServiceBase, ICyclerVerificationService, IDisposable
    {
        /// <summary>
        /// Supplies the activated instruments that each check enumerates.
        /// </summary>
        private readonly IConnectedCyclerManagement connectedCyclerManagement;
        /// <summary>
        /// The unit of work factory and the settings repository are resolved from here on every
        /// check, not at construction.
        /// </summary>
        private readonly IUnityContainer container;
        /// <summary>
        /// Clock read for every NextVerification comparison.
        /// </summary>
        private readonly IDateTime dateTime;
        /// <summary>
        /// Serves as the timer's due time and period, and as the upper bound of the wait in
        /// DisposeTimer.
        /// </summary>
        private readonly int intervalInMs;

        private Timer timer;
        /// <summary>
        /// Guards StartHeartbeat and StopHeartbeat against repeated calls.
        /// </summary>
        private bool isTimerStarted;
        /// <summary>
        /// Set only by OnPowerModeChanged on Suspend; while true, VerficationCheck does nothing.
        /// </summary>
        private bool isInHybernateMode;
        /// <summary>
        /// True from the start of DisposeTimer until the next StartHeartbeat, so a second
        /// DisposeTimer call returns early.
        /// </summary>
        private bool disposing;
        private bool disposed;

        public CyclerVerificationService(IEventAggregator eventAggregator, IRalsatraLoggerFacade logger, ISystemConstantsService systemConstantsService, IUnityContainer container, IConnectedCyclerManagement connectedCyclerManagement, IDateTime dateTime)
            : base(eventAggregator, logger)
        {
            this.connectedCyclerManagement = connectedCyclerManagement;
            this.container = container;
            this.dateTime = dateTime;
            // The value is used as milliseconds: 60000 gives a first check one minute after
            // StartHeartbeat and one every minute after that.
            this.intervalInMs = systemConstantsService.CyclerVerificationCheckFrequency; // in milliseconds

            // These subscriptions are made at construction and kept until Dispose, so clock and
            // instrument triggers run checks before StartHeartbeat and after StopHeartbeat as
            // well; only the timer depends on the heartbeat.
            SystemEvents.TimeChanged += this.OnTimeChanged;
            eventAggregator.GetEvent<InstrumentStateChangedEvent>().Subscribe(this.OnInstrumentStateChanged);
            eventAggregator.GetEvent<InstrumentUpdatedEvent>().Subscribe(this.OnInstrumentUpdated); 
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return; // Exits if Dispose(Boolean) has already been called and all given resources for disposing are disposed.
            }

            if (disposing)
            {
                // Free managed resources (that implement the IDisposable interface), e.g. Unsubscribe listeners, events and timer
                this.EventAggregator.GetEvent<InstrumentUpdatedEvent>().Unsubscribe(this.OnInstrumentUpdated);
                this.EventAggregator.GetEvent<InstrumentStateChangedEvent>().Unsubscribe(this.OnInstrumentStateChanged);
                SystemEvents.TimeChanged -= this.OnTimeChanged;
                this.DeactivateHibernateHandler();
                this.DisposeTimer();
            }

            this.disposed = true; // Note disposing has been done.
        }

        [Tag("ServiceCall")]
        public void StartHeartbeat()
        {
            if (this.isTimerStarted == true)
            {
                return; // timer already started
            }

            // The callback runs on a thread-pool thread, first after intervalInMs and then every
            // intervalInMs.
            this.timer = new Timer(this.VerficationCheck, null, this.intervalInMs, this.intervalInMs);
            // DisposeTimer leaves this flag true, so it is reset here to let a later StopHeartbeat
            // dispose the new timer.
            this.disposing = false;
            this.isTimerStarted = true;
            // Power mode events are followed only while the heartbeat runs.
            this.ActivateHibernateHandler();
        }

        [Tag("ServiceCall")]
        public void StopHeartbeat()
        {
            if (this.isTimerStarted == false)
            {
                return; // timer is not running
            }

            // Only the timer and the power mode subscription are removed; the event-triggered
            // checks stay active.
            this.DisposeTimer();
            this.isTimerStarted = false;
            this.DeactivateHibernateHandler();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "PK: I want to catch all exceptions.")]
        private void VerficationCheck(object stateInfo)
        {
            // Timer ticks and event-triggered checks are both skipped while suspended; checking
            // resumes after the Resume notification.
            if (this.isInHybernateMode == true)
            {
                return;
            }

            try
            {
                bool globalCalibrationValiditySettings;
                // The unit of work covers only the settings read; the cyclers are enumerated and
                // published after it is disposed.
                using (this.container.Resolve<IUnitOfWorkFactory>().Create())
                {
                    globalCalibrationValiditySettings = this.container.Resolve<ISystemSettingsRepository>().GetSystemSettingsByCalibrationSettingsPrefetched().CalibrationSystemSettings.DisableUncalibratedCyclers;
                }

                // Expiry dates only matter when DisableUncalibratedCyclers is set. Otherwise every
                // cycler reports ValidCalibration whatever its date.
                if (globalCalibrationValiditySettings == true)
                {
                    this.InvalidateCyclerVerificationIfExpired();
                }
                else
                {
                    this.ValidateCyclerVerification();
                }
            }
            catch (Exception ex)
            {
                // Failures in the settings lookup, in enumeration or in publishing are handed to
                // subscribers, so none reaches the timer thread or the event that started the
                // check.
                this.EventAggregator.GetEvent<CyclerVerificationExceptionEvent>().Publish(ex);
            }
        }

        private void ValidateCyclerVerification()
        {
            foreach (var currentCycler in this.connectedCyclerManagement.GetAllActivatedInstruments())
            {
                // Cyclers with a null, empty or whitespace serial number are skipped, because the
                // published status is keyed by serial number.
                if (!string.IsNullOrWhiteSpace(currentCycler.SerialNumber))
                {
                    this.EventAggregator.GetEvent<CyclerVerificationChangedEvent>().Publish(new CyclerVerificationChangedArgs(currentCycler.SerialNumber, Instrument.CalibrationStatus.ValidCalibration));
                }
            }
        }

        private void InvalidateCyclerVerificationIfExpired()
        {
            foreach (var currentCycler in this.connectedCyclerManagement.GetAllActivatedInstruments())
            {
                if (!string.IsNullOrWhiteSpace(currentCycler.SerialNumber))
                {
                    // A null NextVerification counts as valid. With NextVerification 10:00, Now
                    // 09:59 gives ValidCalibration and 10:01 gives Unverified. An exact match publishes nothing,
                    // and Now is read separately for each comparison.
                    if ((currentCycler.NextVerification == null) || ((DateTime)currentCycler.NextVerification > this.dateTime.Now))
                    {
                        this.EventAggregator.GetEvent<CyclerVerificationChangedEvent>().Publish(new CyclerVerificationChangedArgs(currentCycler.SerialNumber, Instrument.CalibrationStatus.ValidCalibration));
                    }
                    else if (currentCycler.NextVerification < this.dateTime.Now)
                    {
                        this.EventAggregator.GetEvent<CyclerVerificationChangedEvent>().Publish(new CyclerVerificationChangedArgs(currentCycler.SerialNumber, Instrument.CalibrationStatus.Unverified));
                    }
                }
            }
        }

        private void OnTimeChanged(object sender, EventArgs e)
        {
            this.VerficationCheck(null);
        }

        private void OnInstrumentStateChanged(InstrumentStateChangedEventArgs args)
        {
            // Only the Updated, Idle and Blocked states start a check; every other state is
            // ignored.
            if (args.State == InstrumentState.Updated || args.State == InstrumentState.Idle || args.State == InstrumentState.Blocked)
            {
                this.VerficationCheck(null);
            }
        }

        private void OnInstrumentUpdated(InstrumentUpdatedEventArgs args)
        {
            this.VerficationCheck(null);
        }

        private void ActivateHibernateHandler()
        {
            this.isInHybernateMode = false;
            // Removing before adding keeps exactly one subscription, even if this runs more than
            // once.
            SystemEvents.PowerModeChanged -= this.OnPowerModeChanged;
            SystemEvents.PowerModeChanged += this.OnPowerModeChanged;
        }

        private void DeactivateHibernateHandler()
        {
            SystemEvents.PowerModeChanged -= this.OnPowerModeChanged;
            this.isInHybernateMode = false;
        }

        private void OnPowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            // Modes other than Suspend and Resume leave the flag as it is.
            if (e.Mode == PowerModes.Suspend)
            {
                this.isInHybernateMode = true;
            }
            else if (e.Mode == PowerModes.Resume)
            {
                this.isInHybernateMode = false;
            }
        }

        private void DisposeTimer()
        {
            // Returns when there is no timer or when a disposal is already in progress.
            if (this.timer == null || this.disposing == true)
            {
                return;
            }

            this.disposing = true; // Note disposing is in progress
            var disposedHandle = new AutoResetEvent(false);
            // The timer signals the handle once any callback still running has finished.
            this.timer.Dispose(disposedHandle);
            // The wait is bounded by one interval. A callback still running after that keeps going
            // after the timer is cleared, and the timer signals the handle later, so only a
            // signalled handle is disposed here.
            if (WaitHandle.WaitAll(new WaitHandle[] { disposedHandle }, this.intervalInMs)) // wait for all timer calls are done
            {
                disposedHandle.Dispose();
            }
            this.timer = null;
        }
    }
}
