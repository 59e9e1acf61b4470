/*
 * Tracks one process controller per instrument serial number and routes run starts, restores and
 * shutdown checks through that map. StartRun checks the instrument's state through the cycler
 * management service. It then resolves a new controller from the Unity container, registers it
 * under the serial and starts execution. Entries stay until an instrument-released or
 * start-run-failed event removes them, so a serial can be started again only after one of those
 * events. While any entry remains, application shutdown is cancelled, and RestoreRun restores
 * flagged controllers one at a time on a background task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ident.Infrastructure.Events.Process;
using Ident.Infrastructure.Events;
using Ident.Infrastructure.Interfaces;

using Ident.ObjectModel.Experiments;
using Ident.ObjectModel.Worklists;
using static Ident.Run.Resources.ErrorMessages;
using Ident.Run.Resources;
using Ident.Infrastructure.Utility;
using Microsoft.Practices.Composite.Events;
using Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Services;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.ApplicationFramework.Presentation.Events;

namespace Ident.Run.Services.RunPerformance
{
    public class ProcessDispatcher : ServiceBase, IProcessDispatcher
    {
        private readonly IUnityContainer container;
        /// <summary>
        /// Keyed by instrument serial number, with one controller per instrument whose run has not
        /// yet been released or failed; adds and removals take a lock on this dictionary.
        /// </summary>
        private readonly Dictionary<string, IProcessController> processControllers;
        private readonly IConnectedCyclerManagement connectedCyclerManagement;

        public ProcessDispatcher(IEventAggregator eventAggregator, IRalsatraLoggerFacade loggerFacade, IUnityContainer container,
            IConnectedCyclerManagement connectedCyclerManagement)
            : base(eventAggregator, loggerFacade)
        {
            this.container = container;
            this.processControllers = new Dictionary<string, IProcessController>();
            this.connectedCyclerManagement = connectedCyclerManagement;

            // These handlers are the only places entries are removed, and the shutdown handler is
            // what blocks closing while runs are tracked.
            eventAggregator.GetEvent<InstrumentReleasedEvent>().Subscribe(OnInstrumentReleased);
            eventAggregator.GetEvent<StartRunFailedEvent>().Subscribe(OnStartRunFailed);
            eventAggregator.GetEvent<PreviewApplicationShutdownEvent>().Subscribe(OnPreviewApplicationShutdown);
        }

        private void OnInstrumentReleased(InstrumentReleasedArguments obj)
        {
            // Frees the serial for the next StartRun; an untracked serial is ignored. The lock
            // keeps the restore task's snapshot from reading the dictionary meanwhile.
            lock (this.processControllers) this.processControllers.Remove(obj.SerialNumber);
        }

        /// <summary>
        /// Only the serial in Item1 is used; dropping the entry lets StartRun be retried for that
        /// instrument.
        /// </summary>
        private void OnStartRunFailed(Tuple<string, Exception> tuple)
        {
            lock (this.processControllers) this.processControllers.Remove(tuple.Item1);
        }

        #region IProcessDispatcher Members

        /// <summary>
        /// Get the initialized process controller
        /// </summary>
        /// <param name="instrumentSerialNumber">Serial number of instrument</param>
        [Tag("ServiceCall")]
        public IProcessController GetProcessController(string instrumentSerialNumber)
        {
            // Dictionary keys cannot be null, so a null serial finds no match and yields null; an
            // unknown serial also returns null rather than throwing.
            var serialNumberKey = this.processControllers.Keys.FirstOrDefault(m => m == instrumentSerialNumber);
            return serialNumberKey == null ? null : this.processControllers[serialNumberKey];
        }

        /// <summary>
        /// Start run
        /// </summary>
        [Tag("ServiceCall")]
        public void StartRun(Experiment experiment, Worklist worklist)
        {
            // Only InstrumentState.NotAvailable stops the start; every other state,
            // TemperatureProbeLidInUse included, goes on to StartRunInner.
            var state = connectedCyclerManagement.GetStateBySerialNumber(experiment.InstrumentSerialNumber);

            // Throw exception when instrument is not available
            if (state != InstrumentState.TemperatureProbeLidInUse &&
                state == InstrumentState.NotAvailable)
            {
                throw new RalsatraException(new RalsatraMessage(
                    MessageKeys.ProcessControllerException_InstrumentNotConnected, experiment.InstrumentSerialNumber));
            }

            StartRunInner(experiment, worklist);
        }

        /// <summary>
        /// Start run across the instruments
        /// </summary>
        private void StartRunInner(Experiment experiment, Worklist worklist)
        {
            // A second StartRun for a serial that is still tracked throws rather than replacing
            // the live controller.
            if (this.processControllers.ContainsKey(experiment.InstrumentSerialNumber))
            {
                throw new RalsatraException(new RalsatraMessage(
                    MessageKeys.ProcessControllerException_InstrumentAlreadyInUse, experiment.InstrumentSerialNumber));
            }

            var processController = container.Resolve<IProcessController>();
            // The entry is registered before execution starts, so a failure or release event
            // raised for this serial finds an entry to remove.
            lock (this.processControllers) this.processControllers.Add(experiment.InstrumentSerialNumber, processController);
            processController.StartProcessExecution(experiment, worklist);
        }

        private void OnPreviewApplicationShutdown(PreviewApplicationShutdownEventArgs obj)
        {
            // Any remaining entry means a run has not been released, so shutdown is vetoed with a
            // fixed message.
            if (processControllers.Count > 0)
            {
                RalsatraMessageBase message = new FixedValueRalsatraMessage(
                    Messages.ProcessDispatcher_PendingReleases_ApplicationCannotShutdown);
                obj.Cancel(message);
            }
        }

        public bool CheckIfRestoreRunRequired()
        {
            // Returns true at the first controller flagged for restore; an empty map gives false.
            foreach (KeyValuePair<string, IProcessController> item in processControllers)
            {
                if (item.Value.IsRestoreRequired)
                    return true;

            }

            return false;
        }

        public void RestoreRun()
        {
            // The outer task lets RestoreRun return at once, while the restores themselves run
            // sequentially inside it.
            var task = new Task(() =>
            {
                List<IProcessController> controllers;
                // The snapshot is taken under the lock, so release events can change the
                // dictionary while the restores run without disturbing this loop.
                lock (processControllers) controllers = processControllers.Values.Where(m => m.IsRestoreRequired).ToList();

                for (var i = 0; i < controllers.Count; i++)
                {
                    var processController = controllers[i];
                    if (processController == null) continue;
                    // The flag is checked again because it may have changed between the snapshot
                    // and this controller's turn.
                    if (!processController.IsRestoreRequired) continue;

                    // Each restore runs in its own task and is waited on, so an exception arrives
                    // as an AggregateException here instead of ending the loop.
                    var restoreTask = new Task(processController.RestoreRun);
                    restoreTask.Start();
                    try
                    {
                        restoreTask.Wait();
                    }
                    catch (AggregateException ae)
                    {
                        // The failure is logged and the loop moves on, so one failed restore does
                        // not stop the remaining controllers.
                        Logger.Log(RalsatraLogCategory.Error, ae);
                    }
                }
            });

            task.Start();
        }
        #endregion
    }
}
