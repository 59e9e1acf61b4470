// Stand-in for the host's application events and their arguments: instrument state and updates,
// the course of a run, errors reported in the background, and the way to the approval.
using System;
using Ident.Infrastructure.Interfaces;
using Ralsatra.ApplicationFramework.Foundation.Events;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;

namespace Ident.Infrastructure.Utility
{
    /// <summary>Published by an instrument's state machine on each change of state.</summary>
    public class InstrumentStateChangedEvent : EventAggregatorEventBase<InstrumentStateChangedEventArgs>
    {
    }

    public class InstrumentStateChangedEventArgs
    {
        public InstrumentStateChangedEventArgs(string serialNumber, InstrumentState state)
        {
            SerialNumber = serialNumber;
            State = state;
        }

        public string SerialNumber { get; }

        public InstrumentState State { get; }
    }

    /// <summary>Published when an instrument's stored data changed.</summary>
    public class InstrumentUpdatedEvent : EventAggregatorEventBase<InstrumentUpdatedEventArgs>
    {
    }

    public class InstrumentUpdatedEventArgs
    {
        public string SerialNumber { get; set; }
    }

    /// <summary>Whether a persistence failure was reported, after which stored data is not read.</summary>
    public static class PersistenceExceptionHelper
    {
        public static bool IsPersistenceExceptionThrown { get; set; }
    }
}

namespace Ident.Infrastructure.Events.Process
{
    /// <summary>Published when the user released a cycler after its run.</summary>
    public class InstrumentReleasedEvent : EventAggregatorEventBase<InstrumentReleasedArguments>
    {
    }

    public class InstrumentReleasedArguments
    {
        public string SerialNumber { get; set; }
    }

    /// <summary>Published when a run ended, successfully or not.</summary>
    public class ProcessCompletedEvent : EventAggregatorEventBase<ProcessCompletedArguments>
    {
    }

    public class ProcessCompletedArguments
    {
        public ProcessCompletedArguments(RalsatraException error, bool canceled, bool fanHardwareError, string instrumentSerialNumber)
        {
            Error = error;
            Canceled = canceled;
            InstrumentSerialNumber = instrumentSerialNumber;
        }

        /// <summary>Why the run failed; null when it did not.</summary>
        public RalsatraException Error { get; }

        public bool Canceled { get; }

        /// <summary>Whether the run ended because the cycler was disconnected.</summary>
        public bool DeviceDisconnected { get; set; }

        public string InstrumentSerialNumber { get; }

        public bool HasProcessFinishedSuccessfully => Error == null && !Canceled && !DeviceDisconnected;
    }

    /// <summary>Published as a run progresses.</summary>
    public class ProcessProgressEvent : EventAggregatorEventBase<ProcessProgressArguments>
    {
    }

    public class ProcessProgressArguments
    {
        public ProcessProgressArguments(string instrumentSerialNumber, TimeSpan estimatedTimeRemaining, int percentageCompleted)
        {
            InstrumentSerialNumber = instrumentSerialNumber;
            EstimatedTimeRemaining = estimatedTimeRemaining;
            PercentageCompleted = percentageCompleted;
        }

        public string InstrumentSerialNumber { get; }

        public TimeSpan EstimatedTimeRemaining { get; }

        public int PercentageCompleted { get; }
    }

    /// <summary>Published when a run has started successfully.</summary>
    public class ProcessStartedEvent : EventAggregatorEventBase<ProcessStartedArguments>
    {
    }

    public class ProcessStartedArguments
    {
        public ProcessStartedArguments(string instrumentSerialNumber)
        {
        }
    }

    /// <summary>Published when a run could not be started: the cycler's serial number and why.</summary>
    public class StartRunFailedEvent : EventAggregatorEventBase<Tuple<string, Exception>>
    {
    }

    /// <summary>Published when saving a run's data failed.</summary>
    public class PersistenceExceptionEvent : EventAggregatorEventBase<PersistenceExceptionEventArgs>
    {
    }

    public class PersistenceExceptionEventArgs
    {
        public PersistenceExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }

    /// <summary>Published by the host with the cycler's serial number once its run check let the run start.</summary>
    public class RunCheckStartRunNotifyEvent : EventAggregatorEventBase<string>
    {
    }
}

namespace Ident.Infrastructure.Events
{
    /// <summary>Published to show the user an error that happened in the background.</summary>
    public class BackgroundErrorEvent : EventAggregatorEventBase<BackgroundErrorArguments>
    {
    }

    public class BackgroundErrorArguments
    {
        public BackgroundErrorArguments(Exception exception, string caption)
        {
        }
    }

    /// <summary>Asks whether an approval is in progress; a subscriber sets the answer on the arguments.</summary>
    public class CheckWhetherApprovalInProgressEvent : EventAggregatorEventBase<CheckWhetherApprovalInProgressEventArgs>
    {
    }

    public class CheckWhetherApprovalInProgressEventArgs
    {
        public bool IsApprovalInProgress { get; set; }
    }

    /// <summary>Asks the approval to show the released run.</summary>
    public class ProceedToApprovalAfterRunReleaseEvent : EventAggregatorEventBase<ProceedToApprovalAfterRunReleaseEventArgs>
    {
    }

    public class ProceedToApprovalAfterRunReleaseEventArgs
    {
        public string ExperimentName { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime FinishTime { get; set; }
    }

    /// <summary>Asks the shell to switch to another environment.</summary>
    public class EnvironmentNavigationRequestEvent : EventAggregatorEventBase<EnvironmentNavigationRequestEventArgs>
    {
    }

    public class EnvironmentNavigationRequestEventArgs
    {
        public EnvironmentNavigationRequestEventArgs(string environmentKey)
        {
        }
    }
}
