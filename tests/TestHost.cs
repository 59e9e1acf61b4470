using System;
using System.Collections.Generic;
using System.Threading;
using Ident.Host;
using Ident.Infrastructure.Events.Process;
using Ident.Infrastructure.Interfaces;
using Ident.ObjectModel.Experiments;
using Ident.ObjectModel.Worklists;
using Ident.Run.Example;
using Ident.Run.Utility;
using Microsoft.Practices.Composite.Presentation.Events;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Unity;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ident.Run.Tests
{
    /// <summary>
    /// A host as the example builds it, with the module started by RunModule.Initialize. The
    /// simulator settings are process-wide, so they are cleared before each start.
    /// </summary>
    public sealed class TestHost : IDisposable
    {
        public const string SerialNumber = "SIMQ1001";

        public TestHost()
        {
            Host = ExampleHost.Create(Container);
            Host.Logger.MinimumLevel = RalsatraLogLevel.Error;
            IdentApplicationSettings.SimulatorSettings.Clear();
            new RunModule(Container, Host.Logger).Initialize();
        }

        public UnityContainer Container { get; } = new UnityContainer();

        public HostServices Host { get; }

        public IConnectedCyclerManagement Cyclers => Container.Resolve<IConnectedCyclerManagement>();

        public IProcessDispatcher Dispatcher => Container.Resolve<IProcessDispatcher>();

        /// <summary>Scans the ports and waits until the simulated cycler is configured and stored.</summary>
        public TestHost Scan()
        {
            Cyclers.ScanAllPorts();
            Assert.True(SpinWait.SpinUntil(() => Cyclers.IsInstrumentOnline(SerialNumber) && Cyclers.IsRegistered(SerialNumber), 10000));
            return this;
        }

        /// <summary>Registers the simulated cycler at the position and activates it.</summary>
        public TestHost Activate(int position = 1)
        {
            var cycler = Cyclers.GetSingleInstrumentBySerialNumber(SerialNumber);
            cycler.Position = position;
            cycler.CyclerName = "Cycler " + position;
            Cyclers.UpdateAndPersistInstrument(cycler);
            Cyclers.ActivateInstrument(SerialNumber);
            return this;
        }

        /// <summary>Starts a run of the worklist on the simulated cycler, as the host does.</summary>
        public Experiment StartRun(Worklist worklist)
        {
            var experiment = ExampleHost.CreateExperiment(Host, SerialNumber);
            Host.EventAggregator.GetEvent<RunCheckStartRunNotifyEvent>().Publish(SerialNumber);
            Dispatcher.StartRun(experiment, worklist);
            return experiment;
        }

        /// <summary>Starts a run of the worklist, waits until it has started and returns its process controller.</summary>
        public IProcessController StartedRun(Worklist worklist)
        {
            var started = Record<ProcessStartedEvent, ProcessStartedArguments>();
            StartRun(worklist);
            WaitFor(started);
            return Dispatcher.GetProcessController(SerialNumber);
        }

        /// <summary>Cancels the run and waits until it has completed.</summary>
        public void Cancel(IProcessController controller)
        {
            var completed = Record<ProcessCompletedEvent, ProcessCompletedArguments>();
            controller.CancelProcess();
            WaitFor(completed);
        }

        /// <summary>Collects the payloads the event publishes from now on.</summary>
        public List<T> Record<TEvent, T>() where TEvent : CompositePresentationEvent<T>
        {
            var payloads = new List<T>();
            Host.EventAggregator.GetEvent<TEvent>().Subscribe(payload => { lock (payloads) payloads.Add(payload); }, ThreadOption.PublisherThread, true, null);
            return payloads;
        }

        public static void WaitFor<T>(List<T> payloads, int count = 1, int seconds = 60)
        {
            Assert.True(SpinWait.SpinUntil(() => { lock (payloads) return payloads.Count >= count; }, TimeSpan.FromSeconds(seconds)));
        }

        public void Dispose()
        {
            Container.Dispose();
        }
    }
}
