// Stand-in for the host's instrument state machine: the states a cycler goes through from being
// attached to a run and its release, moved by the triggers the run module fires. A trigger with no
// transition from the current state leaves the state as it is.
using System.Collections.Generic;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Utility;
using Microsoft.Practices.Composite.Events;
using S = Ident.Infrastructure.Interfaces.InstrumentState;
using T = Ident.Infrastructure.Interfaces.InstrumentStateTrigger;

namespace Ident.Host
{
    /// <summary>
    /// NotAvailable until attached; Blocked while deactivated; when activated, the loading screen
    /// waits for the user to confirm the loading (and then to revoke it or start); Unverified while
    /// the verification is disabled; Run while running; Completed, RunFailed or RunCanceled until
    /// released. Publishes InstrumentStateChangedEvent on each change.
    /// </summary>
    public class InstrumentStateMachine : IInstrumentStateMachine
    {
        private static readonly Dictionary<(InstrumentState, InstrumentStateTrigger), InstrumentState> Transitions = CreateTransitions();

        private readonly IEventAggregator eventAggregator;
        private readonly object sync = new object();

        public InstrumentStateMachine(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
        }

        public string SerialNumber { get; set; }

        public InstrumentState CurrentState { get; private set; }

        public void Initialize()
        {
            CurrentState = S.NotAvailable;
        }

        public bool CanFire(InstrumentStateTrigger trigger)
        {
            return Transitions.ContainsKey((CurrentState, trigger));
        }

        public void FireTrigger(InstrumentStateTrigger trigger)
        {
            InstrumentState next;
            lock (sync)
            {
                if (!Transitions.TryGetValue((CurrentState, trigger), out next)) return;
                CurrentState = next;
            }

            eventAggregator.GetEvent<InstrumentStateChangedEvent>().Publish(new InstrumentStateChangedEventArgs(SerialNumber, next));
        }

        public bool IsState(InstrumentState state)
        {
            return CurrentState == state;
        }

        private static Dictionary<(InstrumentState, InstrumentStateTrigger), InstrumentState> CreateTransitions()
        {
            var transitions = new Dictionary<(InstrumentState, InstrumentStateTrigger), InstrumentState>
            {
                [(S.NotAvailable, T.InstrumentAttached)] = S.Blocked,
                [(S.Blocked, T.InstrumentActivated)] = S.WaitForUserConfirmationOfLoadingScreen,
                [(S.WaitForUserConfirmationOfLoadingScreen, T.InstrumentLoadingConfirmed)] = S.WaitForUserRevocationOfLoadingScreen,
                [(S.WaitForUserRevocationOfLoadingScreen, T.InstrumentLoadingRevoked)] = S.WaitForUserConfirmationOfLoadingScreen,
                [(S.Unverified, T.InstrumentVerificationEnabled)] = S.WaitForUserConfirmationOfLoadingScreen,
                [(S.Run, T.RunCompleted)] = S.Completed,
                [(S.Run, T.RunFailed)] = S.RunFailed,
                [(S.Run, T.RunCanceled)] = S.RunCanceled
            };
            foreach (var state in new[] { S.WaitForUserConfirmationOfLoadingScreen, S.WaitForUserRevocationOfLoadingScreen })
            {
                transitions[(state, T.InstrumentVerificationDisabled)] = S.Unverified;
                transitions[(state, T.RunStarted)] = S.Run;
            }

            foreach (var state in new[] { S.Completed, S.RunFailed, S.RunCanceled })
            {
                transitions[(state, T.InstrumentReleased)] = S.WaitForUserConfirmationOfLoadingScreen;
            }

            // Any attached state: removal detaches; deactivation blocks, except while running.
            foreach (var state in new[] { S.Blocked, S.WaitForUserConfirmationOfLoadingScreen, S.WaitForUserRevocationOfLoadingScreen, S.Unverified, S.Run, S.Completed, S.RunFailed, S.RunCanceled })
            {
                transitions[(state, T.InstrumentRemoved)] = S.NotAvailable;
                if (state != S.Run && state != S.Blocked) transitions[(state, T.InstrumentDeactivated)] = S.Blocked;
            }

            return transitions;
        }
    }
}
