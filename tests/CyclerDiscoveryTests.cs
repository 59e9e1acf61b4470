using System.Management;
using System.Threading;
using Ident.Infrastructure.Events;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Utility.Exceptions;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Instrument;
using Ident.Run.Services.HWStatusController;
using Unity;
using Xunit;

namespace Ident.Run.Tests
{
    public class CyclerDiscoveryTests
    {
        [Fact]
        public void ScanFindsTheConfiguredSimulatorAndStoresIt()
        {
            using (var test = new TestHost().Scan())
            {
                var stored = (Cycler)test.Host.Instruments.GetBySerialNumber(TestHost.SerialNumber);
                // A newly found cycler is stored unactivated at position 0, and below its state is
                // Blocked until it is activated.
                Assert.Equal(new object[] { "Simulator_SIMQ1001", 2, CyclerType.Q, 1, false, 0 }, new object[] { stored.Port, stored.OpticalConfigurationId, stored.CyclerType, stored.DistributionChannel, stored.IsActivated, stored.Position });
                Assert.Equal(InstrumentState.Blocked, test.Cyclers.GetStateBySerialNumber(TestHost.SerialNumber));
                Assert.False(test.Cyclers.IsConnectedWithFalseOpticalConfiguration(TestHost.SerialNumber));
                Assert.Equal(3, test.Host.Plugin.OtvPoints[TestHost.SerialNumber].Count);
            }
        }

        [Fact]
        public void AFirmwareWithNoSupportedBuildUpToItsOwnIsRefused()
        {
            using (var test = new TestHost())
            {
                // Removing every known firmware version leaves no supported build up to the
                // device's own, so the scan reports a background error instead of storing the
                // cycler.
                test.Host.FirmwareVersions.All.ForEach(test.Host.FirmwareVersions.Remove);
                var errors = test.Record<BackgroundErrorEvent, BackgroundErrorArguments>();
                test.Cyclers.ScanAllPorts();
                // The refusal comes as a background error event, so the test waits for it before
                // checking the store; without the wait, the null check could pass before the scan
                // has finished.
                TestHost.WaitFor(errors, seconds: 10);
                Assert.Null(test.Host.Instruments.GetBySerialNumber(TestHost.SerialNumber));
            }
        }

        [Fact]
        public void APortWithNoInstrumentIsAnUnknownPort()
        {
            using (var test = new TestHost())
            {
                // No instrument answers on COM7, so the factory throws, and the message names the
                // port.
                var error = Assert.Throws<HWStatusControllerException>(() => test.Container.Resolve<IDeviceFactory>().CreateEngine("COM7"));
                Assert.Contains("COM7", error.Message);
            }
        }

        [Fact]
        public void APortAttachedAndDetachedIsAddedAndRemoved()
        {
            using (var test = new TestHost().Scan())
            {
                AttachedPorts.Attach("USB Simulator (COM5)", @"FTDIBUS\VID_0403+PID_6001+A1\0000");
                // Polls for up to 10 seconds, because the new cycler may come online only after
                // Attach has returned.
                Assert.True(SpinWait.SpinUntil(() => test.Cyclers.IsInstrumentOnline("SIMU0001"), 10000));
                Assert.True(test.Cyclers.IsRegistered("SIMU0001"));

                AttachedPorts.Detach("USB Simulator (COM5)");
                // Checked straight after Detach with no wait: the removal has taken effect by the
                // time Detach returns, and the other cycler stays online.
                Assert.False(test.Cyclers.IsInstrumentOnline("SIMU0001"));
                Assert.Equal(InstrumentState.NotAvailable, test.Cyclers.GetStateBySerialNumber("SIMU0001"));
                Assert.True(test.Cyclers.IsInstrumentOnline(TestHost.SerialNumber));
            }
        }
    }
}
