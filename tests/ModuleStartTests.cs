/*
 * Checks that building a TestHost, which clears the simulator settings and then runs
 * RunModule.Initialize, leaves one simulator entry read from the settings and registers the
 * module's services in the Unity container with the expected sharing and view associations.
 */
using Ident.Infrastructure.Interfaces;
using Ident.Run.Dialogs;
using Ident.Run.Services.HWStatusController;
using Ident.Run.Services.RunPerformance;
using Ident.Run.Utility;
using Ralsatra.ApplicationFramework.Presentation.Utility;
using Unity;
using Xunit;

namespace Ident.Run.Tests
{
    public class ModuleStartTests
    {
        [Fact]
        public void InitializeReadsTheSimulatorsAndRegistersTheServices()
        {
            using (var test = new TestHost())
            {
                // Assert.Single fails on zero or several entries; TestHost clears the process-wide
                // list before Initialize, so the entry checked here comes from that Initialize
                // call.
                var simulator = Assert.Single(IdentApplicationSettings.SimulatorSettings);
                Assert.Equal("Simulator_SIMQ1001", simulator.Key);
                Assert.Equal(new object[] { "SIMQ1001", 400, 2, 1 }, new object[] { simulator.Value.SerialNumber, simulator.Value.Timescale, simulator.Value.OpticsKey, simulator.Value.DistributionChannel });

                var cyclers = test.Container.Resolve<IConnectedCyclerManagement>();
                // One object answers the three cycler interfaces, so state seen through one is
                // seen through the others; the dispatcher is the TestHost's instance, while each
                // resolve of IProcessController yields a new object.
                Assert.Same(cyclers, test.Container.Resolve<IRunCyclingEngine>());
                Assert.Same(cyclers, test.Container.Resolve<IRunCyclerInfoService>());
                Assert.Same(test.Dispatcher, test.Container.Resolve<IProcessDispatcher>());
                Assert.NotSame(test.Container.Resolve<IProcessController>(), test.Container.Resolve<IProcessController>());
                Assert.IsType<DeviceAdapter>(test.Container.Resolve<IDeviceAdapter>());
                Assert.NotNull(test.Container.Resolve<ICyclerVerificationService>());
                var associations = test.Container.Resolve<ViewModelAssociations>();
                Assert.Equal("Ident.Run.Dialogs.CyclerPreviewView", associations.GetViewType(typeof(CyclerPreviewViewModel)).FullName);
                Assert.Equal(typeof(CyclerPreviewViewModel), associations.GetPreviewViewModelType(typeof(CyclerEnvironmentViewModel)));
            }
        }
    }
}
