/*
 * Drives one console session of the run module against a simulated cycler. Main builds the
 * container and host data through ExampleHost, initializes the module, waits for the configured
 * simulator to be online and registered, and then places, activates and confirms it. It subscribes
 * to progress, acquisition and completion events before starting a four-sample run, waits for the
 * run to complete, and prints the stored experiment, the run summary and each tube's readings
 * before releasing the cycler. A second run is then started and canceled, and only its stored
 * status is printed.
 */
using System;
using System.Linq;
using System.Threading;
using Ident.Infrastructure.Events.Process;
using Ident.Infrastructure.Interfaces;
using Ident.ObjectModel.DataTypes;
using Ident.Run.Services.CyclerService.Acquisition.Events;
using Ident.Run.Services.PatientDatabaseService.Events;
using Ident.Run.Utility;
using Microsoft.Practices.Composite.Presentation.Events;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Unity;

namespace Ident.Run.Example
{
    /// <summary>
    /// Does the host's part: builds the container with the host services, starts the run module,
    /// finds and registers the simulated cycler, runs a small worklist on it and releases it.
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            var container = new UnityContainer();
            var host = ExampleHost.Create(container);
            host.Logger.MinimumLevel = RalsatraLogLevel.Notification;
            host.SystemConstants.CyclerVerificationCheckFrequency = 1000;
            Console.WriteLine("Starting the run module");
            new RunModule(container, host.Logger).Initialize();
            // Single throws unless exactly one simulator is configured; the entry's key is the
            // port and its value carries the serial number used everywhere below.
            var simulator = IdentApplicationSettings.SimulatorSettings.Single();
            var serialNumber = simulator.Value.SerialNumber;
            Console.WriteLine($"Configured simulator {serialNumber} on port {simulator.Key}");

            var cyclers = container.Resolve<IConnectedCyclerManagement>();
            Console.WriteLine("Scanning the ports");
            cyclers.ScanAllPorts();
            // SpinUntil polls both checks for up to 10 seconds and returns false on timeout, which
            // ends the program with exit code 1.
            if (!SpinWait.SpinUntil(() => cyclers.IsInstrumentOnline(serialNumber) && cyclers.IsRegistered(serialNumber), TimeSpan.FromSeconds(10)))
            {
                Console.WriteLine("The simulated cycler was not found");
                return 1;
            }

            Console.WriteLine($"Found cycler {serialNumber}: {cyclers.GetStateBySerialNumber(serialNumber)}");
            var cycler = cyclers.GetSingleInstrumentBySerialNumber(serialNumber);
            // The position and name are set on the instrument object and persisted before it is
            // activated and its loading confirmed; CyclerName also labels the later console lines.
            cycler.Position = 1;
            cycler.CyclerName = "Cycler 1";
            cyclers.UpdateAndPersistInstrument(cycler);
            cyclers.ActivateInstrument(serialNumber);
            cyclers.ConfirmInstrumentLoading(serialNumber);
            foreach (var position in cyclers.GetAllCyclerPositions())
            {
                // Positions with no cycler have a null name and print "(empty)".
                Console.WriteLine($"  position {position.Position}: {position.CyclerName ?? "(empty)"} {position.SerialNumber} {position.CyclerState}");
            }

            var events = host.EventAggregator;
            // Each handler runs on the publishing thread, and the true argument keeps the
            // subscriber referenced. All three are subscribed before StartRun, so no early event
            // is missed.
            var completed = new ManualResetEventSlim();
            events.GetEvent<ProcessProgressEvent>().Subscribe(args => Console.WriteLine($"  progress {args.PercentageCompleted}%, {args.EstimatedTimeRemaining} left"), ThreadOption.PublisherThread, true, null);
            events.GetEvent<AcquisitionEvent>().Subscribe(args => Console.Write("."), ThreadOption.PublisherThread, true, null);
            events.GetEvent<ProcessCompletedEvent>().Subscribe(args => completed.Set(), ThreadOption.PublisherThread, true, null);

            var worklist = ExampleHost.CreateWorklist("S-001", "S-002", "S-003", "S-004");
            var experiment = ExampleHost.CreateExperiment(host, serialNumber);
            // The start-run notification is published for this serial number before each StartRun,
            // here and for the second run.
            events.GetEvent<RunCheckStartRunNotifyEvent>().Publish(serialNumber);
            Console.WriteLine($"Starting the run of {worklist.Name} on {cycler.CyclerName}: {cyclers.GetStateBySerialNumber(serialNumber)}");
            var dispatcher = container.Resolve<IProcessDispatcher>();
            dispatcher.StartRun(experiment, worklist);
            Console.WriteLine("(At completion the module plays the run-status sound: that is WPF, which Mono lacks, so it fails there.)");
            // Wait returns false if completion is not signalled within two minutes, and that gives
            // exit code 1.
            if (!completed.Wait(TimeSpan.FromMinutes(2)))
            {
                Console.WriteLine("The run did not complete");
                return 1;
            }

            var controller = dispatcher.GetProcessController(serialNumber);
            var stored = host.Experiments.GetById(experiment.Id);
            Console.WriteLine();
            Console.WriteLine($"Run completed: experiment {stored.Name} stored as {stored.ExperimentStatus}");
            var summary = controller.GetRunSummary();
            Console.WriteLine($"  {summary.ExperimentName} by {summary.OperatorName} on {summary.CyclerName} ({summary.CyclerSerialNumber}): {summary.RunStatus}, {summary.StartTime:T} to {summary.FinishTime:T}, {string.Join(", ", summary.UsedPlugins)}");
            var tubes = controller.GetTubes().ToList();
            Console.WriteLine($"  {tubes.Count} tubes, {tubes.Count(t => !string.IsNullOrEmpty(t.SampleId))} with samples");
            foreach (var tube in tubes.Where(t => !string.IsNullOrEmpty(t.SampleId)))
            {
                // Tube positions count from 1 and the stored Tubes list from 0, so position 3
                // reads Tubes[2]. With this profile each sample tube has a cycling and a melt
                // acquisition on the Green channel. First and Last throw on an empty curve.
                foreach (var acquisition in stored.Tubes[tube.TubePosition - 1].Acquisitions)
                {
                    var data = acquisition.RawData.Curve.Data;
                    Console.WriteLine($"  tube {tube.TubePosition} {tube.SampleId} {acquisition.AcquisitionSetupKey.RunProfileEntryType} {acquisition.AcquisitionSetupKey.ChannelSetupName}: {data.Count} readings, first {data.First():F1}, last {data.Last():F1}");
                }
            }

            Console.WriteLine($"Verification heartbeat: {serialNumber} stored as {host.Instruments.GetBySerialNumber(serialNumber).CalibrationInformation.CalibrationStatus}");
            controller.ReleaseCycler();
            Console.WriteLine($"Released {cycler.CyclerName}: {cyclers.GetStateBySerialNumber(serialNumber)}");

            // The completed event is reset so the first run's signal cannot end the second wait,
            // and started is subscribed before StartRun so the start is not missed.
            var started = new ManualResetEventSlim();
            var analysed = new ManualResetEventSlim();
            events.GetEvent<UpdateAnalysisFinishedStatusEvent>().Subscribe(args => analysed.Set(), ThreadOption.PublisherThread, true, null);
            completed.Reset();
            events.GetEvent<ProcessStartedEvent>().Subscribe(args => started.Set(), ThreadOption.PublisherThread, true, null);
            var canceled = ExampleHost.CreateExperiment(host, serialNumber);
            events.GetEvent<RunCheckStartRunNotifyEvent>().Publish(serialNumber);
            dispatcher.StartRun(canceled, ExampleHost.CreateWorklist("S-005"));
            // These waits ignore their results: after a timeout the cancel, the following waits
            // and the printout still go ahead.
            started.Wait(TimeSpan.FromSeconds(10));
            dispatcher.GetProcessController(serialNumber).CancelProcess();
            completed.Wait(TimeSpan.FromMinutes(1));
            analysed.Wait(TimeSpan.FromMinutes(1));
            Console.WriteLine();
            Console.WriteLine($"A second run, canceled after its start: stored as {host.Experiments.GetById(canceled.Id).ExperimentStatus}");
            dispatcher.GetProcessController(serialNumber).ReleaseCycler();
            // The exit code depends only on the first run: 0 when it was stored as Complete,
            // otherwise 1.
            return stored.ExperimentStatus == ExperimentStatus.Complete ? 0 : 1;
        }
    }
}
