/*
 * Checks activation, deactivation and position changes of cyclers through the cycler service,
 * reading back what the host's instrument store and audit trail hold. Activate(n) on TestHost
 * places the scanned simulator at position n. The four positions, 1 to 4, are listed whether or
 * not a cycler holds them, and an empty one has a null serial number.
 */
using System.Linq;
using Ident.Infrastructure.Events.Process;
using Ident.Infrastructure.Exceptions;
using Ident.Infrastructure.Interfaces;
using Ident.ObjectModel.Instrument;
using Ident.Run.Resources;
using Ralsatra.ApplicationFramework.Internationalization;
using Xunit;

namespace Ident.Run.Tests
{
    public class InstrumentAdministrationTests
    {
        [Fact]
        public void ActivateAndDeactivate()
        {
            using (var test = new TestHost().Scan().Activate(3))
            {
                var cyclers = test.Cyclers;
                Assert.True(cyclers.IsActivated(TestHost.SerialNumber));
                Assert.Equal(InstrumentState.WaitForUserConfirmationOfLoadingScreen, cyclers.GetStateBySerialNumber(TestHost.SerialNumber));
                Assert.Equal(new[] { 1, 2, 3, 4 }, cyclers.GetAllCyclerPositions().Select(c => c.Position));
                // Position 3 holds the simulator, and the other three are empty slots.
                Assert.Equal(new string[] { null, null, TestHost.SerialNumber, null }, cyclers.GetAllCyclerPositions().Select(c => c.SerialNumber));

                cyclers.DeactivateInstrument(TestHost.SerialNumber);
                var stored = test.Host.Instruments.GetBySerialNumber(TestHost.SerialNumber);
                // Deactivating resets the stored position to 0 and the name to empty, and the
                // state falls back to Blocked, as it is after a scan.
                Assert.Equal(new object[] { false, 0, string.Empty }, new object[] { stored.IsActivated, stored.Position, stored.Name });
                Assert.Equal(InstrumentState.Blocked, cyclers.GetStateBySerialNumber(TestHost.SerialNumber));
                // The last audit entry records the removal under the name the cycler had while
                // activated, Cycler 3.
                var audit = (RalsatraMessage)test.Host.AuditTrail.Entries.Last().Message;
                Assert.Same(LogMessages.MessageKeys.CyclerManagement_RemovedCycler_adt, audit.MessageKey);
                Assert.Contains("Cycler 3", audit.ToString());
                Assert.All(cyclers.GetAllCyclerPositions(), c => Assert.Null(c.SerialNumber));
            }
        }

        [Fact]
        public void UpdateDisplacesTheHolderOfThePositionAndIsRefusedWhileRunning()
        {
            using (var test = new TestHost().Scan())
            {
                // A second cycler is stored as activated at position 2, so activating the
                // simulator at 2 has to take that position from it.
                test.Host.Instruments.SaveOrUpdate(new Cycler { SerialNumber = "SIMQ2002", Name = "Old cycler", Position = 2, IsActivated = true });
                test.Activate(2);

                var displaced = test.Host.Instruments.GetBySerialNumber("SIMQ2002");
                // The displaced cycler ends up deactivated at position 0, while the simulator is
                // named after its new position.
                Assert.Equal(new object[] { false, 0 }, new object[] { displaced.IsActivated, displaced.Position });
                var cycler = test.Cyclers.GetSingleInstrumentBySerialNumber(TestHost.SerialNumber);
                Assert.Equal(new object[] { 2, "Cycler 2", true }, new object[] { cycler.Position, cycler.CyclerName, cycler.IsActivated });

                // Publishing the start-run check for the simulator counts it as running, so
                // changes to it are refused.
                test.Host.EventAggregator.GetEvent<RunCheckStartRunNotifyEvent>().Publish(TestHost.SerialNumber);
                Assert.False(test.Cyclers.CanSafelyModifyInstrument(TestHost.SerialNumber));
                cycler.Position = 4;
                Assert.Throws<InstrumentManagementException>(() => test.Cyclers.UpdateAndPersistInstrument(cycler));
                // The refused update leaves the stored position at 2, even though the in-memory
                // object now says 4.
                Assert.Equal(2, test.Host.Instruments.GetBySerialNumber(TestHost.SerialNumber).Position);
            }
        }
    }
}
