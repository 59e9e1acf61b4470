/*
 * Checks that the next-verification date, compared against a fixed clock, decides the stored
 * calibration status and the cycler state once uncalibrated cyclers are set to be disabled.
 */
using System;
using Ident.Infrastructure.Interfaces;
using Ident.ObjectModel.Instrument;
using Xunit;

namespace Ident.Run.Tests
{
    public class CyclerVerificationTests
    {
        [Fact]
        public void AnExpiredVerificationIsStoredAsUnverifiedAndAFutureOneAsValid()
        {
            using (var test = new TestHost().Scan().Activate())
            {
                test.Host.Settings.SystemSettings.CalibrationSystemSettings.DisableUncalibratedCyclers = true;
                // With now fixed at 1 June, 31 May lies one day in the past and 2 June one day
                // ahead, so the same cycler goes from unverified to valid.
                test.Host.Clock.FixedNow = new DateTime(2026, 6, 1);
                var cycler = test.Cyclers.GetSingleInstrumentBySerialNumber(TestHost.SerialNumber);

                cycler.NextVerification = new DateTime(2026, 5, 31);
                test.Cyclers.UpdateAndPersistInstrument(cycler);
                Assert.Equal(CalibrationStatus.Unverified, test.Host.Instruments.GetBySerialNumber(TestHost.SerialNumber).CalibrationInformation.CalibrationStatus);
                Assert.Equal(InstrumentState.Unverified, test.Cyclers.GetStateBySerialNumber(TestHost.SerialNumber));
                Assert.False(test.Cyclers.HasValidCalibrationData(TestHost.SerialNumber));

                // The same object is updated a second time, which shows that the status is worked
                // out again from the date on every update.
                cycler.NextVerification = new DateTime(2026, 6, 2);
                test.Cyclers.UpdateAndPersistInstrument(cycler);
                Assert.Equal(CalibrationStatus.ValidCalibration, test.Host.Instruments.GetBySerialNumber(TestHost.SerialNumber).CalibrationInformation.CalibrationStatus);
                Assert.Equal(InstrumentState.WaitForUserConfirmationOfLoadingScreen, test.Cyclers.GetStateBySerialNumber(TestHost.SerialNumber));
                Assert.True(test.Cyclers.HasValidCalibrationData(TestHost.SerialNumber));
            }
        }
    }
}
