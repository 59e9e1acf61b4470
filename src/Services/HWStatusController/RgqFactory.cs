/*
 * Builds a cycling engine for a port name. The engine uses a simulated device when the name
 * contains the configured simulated-port marker, and a RotorGeneQ device opened on that port
 * otherwise. A SimulatorSettings entry keyed by the port name configures the simulator, or, for a
 * real port, sets only the logger's scope identifier. IO failures, and argument failures raised
 * before a device exists, are rethrown as HWStatusControllerException naming the port.
 */
namespace Ident.Run.Services.HWStatusController
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using Ident.Infrastructure.Utility.Exceptions;
    using static Ident.Run.Resources.ErrorMessages;
    using Ident.Run.Utility;
    using RotorGene.RGQDeviceController.Common;
    using RotorGene.RGQDeviceController.Device.Mock;
    using RotorGene.RGQDeviceController.Device.RGQ;
    using RotorGene.RGQDeviceController.Engine;
    using RotorGene.RGQDeviceController.Engine.CyclingEngine;
    using Unity;
    using Microsoft.Practices.Unity.InterceptionExtension;
    using Ralsatra.ApplicationFramework.Internationalization;

    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "ToVa: Forces client to satisfy interface")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Rgq", Justification = "ToVa: Rgq is the correct naming")]
    public class RgqFactory : IDeviceFactory
    {
        private readonly IUnityContainer container;

        public RgqFactory(IUnityContainer container)
        {
            this.container = container;
        }

        [Tag("ServiceCall")]
        public ICyclingEngine CreateEngine(string portName)
        {
            IRealtimeCyclerDevice realtimeCyclerDevice = null;
            try
            {
                // This logger is scoped by port name and is passed to both the simulator and the
                // CyclingEngine; a real device gets its own separately resolved logger.
                var engineTraceLogger = this.container.Resolve<ILog>();
                engineTraceLogger.InstrumentScopeIdentifier = portName;

                // This is a substring match, so any port name that contains the marker value is
                // treated as simulated.
                if (portName.Contains(IdentApplicationSettings.Settings["SimulatedPortNameKey"]))
                {
                   // now use simulator
                    var simulator = new Simulator(engineTraceLogger);
                    // A simulated port without a settings entry keeps the simulator's own
                    // defaults.
                    if (IdentApplicationSettings.SimulatorSettings.ContainsKey(portName))
                    {
                        simulator.SetSerialNumber(IdentApplicationSettings.SimulatorSettings[portName].SerialNumber);
                        ((RotorGeneQ)simulator).TimeBase.Scale = IdentApplicationSettings.SimulatorSettings[portName].Timescale;
                        simulator.SetOpticsKey(IdentApplicationSettings.SimulatorSettings[portName].OpticsKey);
                        simulator.SetDistributionChannel(IdentApplicationSettings.SimulatorSettings[portName].DistributionChannel);
                    }

                    realtimeCyclerDevice = simulator;
                }
                else
                {
                    var traceLogger = this.container.Resolve<ILog>();
                    traceLogger.PortName = portName;
                    // For a real port, a matching settings entry only provides the logger's scope
                    // identifier from its SerialNumber.
                    if (IdentApplicationSettings.SimulatorSettings.ContainsKey(portName))
                    {
                        traceLogger.InstrumentScopeIdentifier = IdentApplicationSettings.SimulatorSettings[portName].SerialNumber;
                    }

                    realtimeCyclerDevice = new RotorGeneQ(portName, traceLogger);
                }

                return new CyclingEngine(realtimeCyclerDevice, engineTraceLogger);
            }
            catch (ArgumentException e)
            {
                // An ArgumentException before the device exists is reported as an unknown port.
                // One raised later goes to the caller as it is.
                if (realtimeCyclerDevice == null)
                {
                    throw new HWStatusControllerException(new RalsatraMessage(MessageKeys.HWStatusControllerException_UnknownComPort, portName), e);
                }

                throw;
            }
            catch (IOException e)
            {
                // An IOException is wrapped wherever it is raised, including after the device has
                // been created.
                throw new HWStatusControllerException(new RalsatraMessage(MessageKeys.HWStatusControllerException_UnknownComPort, portName), e);
            }
        }
    }
}
