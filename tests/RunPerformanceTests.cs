/*
 * Drives whole runs on the simulated cycler through TestHost: each test records events, starts a
 * run, waits for the recorded payloads and then checks the stored experiment, the audit trail and
 * the instrument state. The tests cover a completed run, a canceled run, a run whose closing save
 * fails and is restored, and the dispatcher refusing a busy or unknown instrument and refusing
 * shutdown while a controller is unreleased. Recorders must be subscribed before the run starts,
 * because they only collect payloads published from then on.
 */
using System;
using System.Linq;
using Ident.Infrastructure.Events.Process;
using Ident.Infrastructure.Interfaces;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Experiments;
using Ident.Run.Example;
using Ident.Run.InternalEvents;
using Ident.Run.Resources;
using Ident.Run.Services.CyclerService.Acquisition.Events;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.ApplicationFramework.Presentation.Events;
using Unity;
using Xunit;

namespace Ident.Run.Tests
{
    public class RunPerformanceTests
    {
        [Fact]
        public void ARunOnTheSimulatedCyclerCompletesAndIsSaved()
        {
            using (var test = new TestHost().Scan().Activate())
            {
                // Subscribing before StartRun matters: Record sees only later payloads, so a run
                // finishing quickly would otherwise be missed.
                var progress = test.Record<ProcessProgressEvent, ProcessProgressArguments>();
                var acquisitions = test.Record<AcquisitionEvent, AcquisitionEventArgs>();
                var completed = test.Record<ProcessCompletedEvent, ProcessCompletedArguments>();

                var experiment = test.StartRun(ExampleHost.CreateWorklist("S-001", "S-002"));
                TestHost.WaitFor(completed);

                Assert.True(completed[0].HasProcessFinishedSuccessfully);
                var stored = test.Host.Experiments.GetById(experiment.Id);
                Assert.Equal(ExperimentStatus.Complete, stored.ExperimentStatus);
                // 72 tubes are stored, and every tube has two acquisitions of 40 and 31 points;
                // the melt temperatures run from 65 to 95 in steps of one, as Enumerable.Range(65,
                // 31) gives.
                Assert.Equal(72, stored.Tubes.Count);
                Assert.All(stored.Tubes, tube => Assert.Equal(new[] { 40, 31 }, tube.Acquisitions.Select(a => a.RawData.Curve.Data.Count)));
                Assert.Equal(Enumerable.Range(65, 31).Select(t => (double)t), stored.RunResult.MeltTemperatures.Single().Data);
                var firstTube = stored.Tubes[0].Acquisitions[0].RawData.Curve.Data;
                // The first tube's last cycling value is more than twice its first, so the
                // simulated curve rises over the run.
                Assert.True(firstTube.Last() > 2 * firstTube.First());
                // 40 + 31 = 71 events, one per acquisition point rather than one per tube, since
                // there are 72 tubes.
                Assert.Equal(40 + 31, acquisitions.Count);
                Assert.Contains(progress, p => p.PercentageCompleted == 100);
                Assert.Contains(test.Host.AuditTrail.Entries, e => ((RalsatraMessage)e.Message).MessageKey == LogMessages.MessageKeys.ProcessController_RunFinished_adt && e.ExperimentId == experiment.Id);
                Assert.Equal(InstrumentState.Completed, test.Cyclers.GetStateBySerialNumber(TestHost.SerialNumber));
                Assert.Equal("Demo assay", test.Host.Plugin.FilledAssays.Single().Assay.ProfileName);
                Assert.Contains(stored.RunResult.HeatingCooling, entry => entry.Contains("Shoot A"));
                Assert.Equal("2.6.75", stored.RunResult.MachineVersion);
            }
        }

        [Fact]
        public void ACanceledRunEndsAbortedAndIsAnalysed()
        {
            using (var test = new TestHost().Scan().Activate())
            {
                var started = test.Record<ProcessStartedEvent, ProcessStartedArguments>();
                var analysis = test.Record<AnalysisStartedEvent, AnalysisStartedArgs>();
                var completed = test.Record<ProcessCompletedEvent, ProcessCompletedArguments>();

                var experiment = test.StartRun(ExampleHost.CreateWorklist("S-001"));
                TestHost.WaitFor(started);
                // Cancel is sent only after ProcessStartedEvent, so the run is under way and the
                // dispatcher holds a controller for the serial number.
                test.Dispatcher.GetProcessController(TestHost.SerialNumber).CancelProcess();
                TestHost.WaitFor(completed);

                Assert.True(completed.Single().Canceled);
                Assert.Equal(ExperimentStatus.Aborted, test.Host.Experiments.GetById(experiment.Id).ExperimentStatus);
                Assert.Contains(test.Host.AuditTrail.Entries, e => ((RalsatraMessage)e.Message).MessageKey == LogMessages.MessageKeys.ProcessController_RunAborted_adt);
                Assert.Equal(InstrumentState.RunCanceled, test.Cyclers.GetStateBySerialNumber(TestHost.SerialNumber));
                // Analysis also starts after a canceled run; the analysis list is polled for up to
                // 5000 ms instead of being checked right after the start event.
                TestHost.WaitFor(analysis);
                Assert.True(System.Threading.SpinWait.SpinUntil(() => test.Host.Analysis.Analyses.Any(a => a.Experiment.Id == experiment.Id), 5000));
            }
        }

        [Fact]
        public void ARunWhoseSaveFailedIsRestoredThenSavedAndAnalysed()
        {
            using (var test = new TestHost().Scan().Activate())
            {
                // Registering the wrapper after Activate routes later repository resolves through
                // it; reads and other calls pass straight to the host store.
                var store = new StoreLosingItsConnection(test.Host.Experiments);
                test.Container.RegisterInstance<IExperimentRepository>(store);
                var failed = test.Record<PersistenceExceptionEvent, PersistenceExceptionEventArgs>();
                var analysis = test.Record<AnalysisStartedEvent, AnalysisStartedArgs>();
                var run = test.StartedRun(ExampleHost.CreateWorklist("S-001"));

                // The failure is armed just before the cancel, so the run's closing save is the
                // one that throws.
                store.FailNextSave = true;
                run.CancelProcess();
                TestHost.WaitFor(failed);
                // The failed save never reached the store, so the dispatcher reports a restore as
                // required and the stored experiment is not yet Aborted.
                Assert.True(test.Dispatcher.CheckIfRestoreRunRequired());
                Assert.NotEqual(ExperimentStatus.Aborted, test.Host.Experiments.GetByName("Demo run").ExperimentStatus);

                // RestoreRun saves again, now without failure, after which the stored status
                // becomes Aborted and analysis starts.
                test.Dispatcher.RestoreRun();
                TestHost.WaitFor(analysis);
                Assert.Equal(ExperimentStatus.Aborted, test.Host.Experiments.GetByName("Demo run").ExperimentStatus);
            }
        }

        /// <summary>The host's experiment store, failing once on a save as a lost database connection does.</summary>
        private sealed class StoreLosingItsConnection : IExperimentRepository
        {
            /// <summary>
            /// The host store that every call is forwarded to.
            /// </summary>
            private readonly IExperimentRepository store;

            public StoreLosingItsConnection(IExperimentRepository store)
            {
                this.store = store;
            }

            public bool FailNextSave { get; set; }

            public Experiment GetById(int id) => store.GetById(id);

            public Experiment GetByName(string name) => store.GetByName(name);

            public void SaveOrUpdate(Experiment experiment)
            {
                if (FailNextSave)
                {
                    // The flag is cleared before throwing, so only one save fails and the next
                    // save, such as the one RestoreRun makes, is forwarded.
                    FailNextSave = false;
                    throw new InvalidOperationException("The database connection was lost.");
                }

                store.SaveOrUpdate(experiment);
            }

            public void Update(Experiment experiment) => store.Update(experiment);

            public void Delete(Experiment experiment) => store.Delete(experiment);
        }

        [Fact]
        public void TheDispatcherRunsOneProcessPerAvailableInstrumentUntilItIsReleased()
        {
            using (var test = new TestHost().Scan().Activate())
            {
                var started = test.Record<ProcessStartedEvent, ProcessStartedArguments>();
                var completed = test.Record<ProcessCompletedEvent, ProcessCompletedArguments>();
                var worklist = ExampleHost.CreateWorklist("S-001");
                test.StartRun(worklist);

                // The first run holds this cycler, so a second StartRun throws
                // InstrumentAlreadyInUse; a serial number other than the scanned cycler's throws
                // InstrumentNotConnected.
                var busy = Assert.Throws<RalsatraException>(() => test.Dispatcher.StartRun(ExampleHost.CreateExperiment(test.Host, TestHost.SerialNumber), worklist));
                Assert.Same(ErrorMessages.MessageKeys.ProcessControllerException_InstrumentAlreadyInUse, ((RalsatraMessage)busy.MessageWrapper).MessageKey);
                var offline = Assert.Throws<RalsatraException>(() => test.Dispatcher.StartRun(new Experiment { InstrumentSerialNumber = "SIMQ9999" }, worklist));
                Assert.Same(ErrorMessages.MessageKeys.ProcessControllerException_InstrumentNotConnected, ((RalsatraMessage)offline.MessageWrapper).MessageKey);
                // While a controller is unreleased, publishing PreviewApplicationShutdownEvent
                // marks the shutdown canceled with the pending-releases message.
                var shutdown = new PreviewApplicationShutdownEventArgs();
                test.Host.EventAggregator.GetEvent<PreviewApplicationShutdownEvent>().Publish(shutdown);
                Assert.True(shutdown.IsCanceled);
                Assert.Equal(Messages.ProcessDispatcher_PendingReleases_ApplicationCannotShutdown, shutdown.CancelMessage.ToString());

                TestHost.WaitFor(started);
                var controller = test.Dispatcher.GetProcessController(TestHost.SerialNumber);
                controller.CancelProcess();
                TestHost.WaitFor(completed);
                // Cancel and completion do not free the instrument; only after ReleaseCycler is
                // the dispatcher's controller gone and shutdown no longer canceled.
                controller.ReleaseCycler();
                Assert.Null(test.Dispatcher.GetProcessController(TestHost.SerialNumber));
                shutdown = new PreviewApplicationShutdownEventArgs();
                test.Host.EventAggregator.GetEvent<PreviewApplicationShutdownEvent>().Publish(shutdown);
                Assert.False(shutdown.IsCanceled);
            }
        }
    }
}
