/*
 * Builds run profiles in code and turns them into run structures through the device adapter. Most
 * tests then execute the structures on the simulated cycler and check the temperatures held and
 * the steps completed. Build fixes the order of adapter calls: Initialize with the engine,
 * InitRunStructure, tube positions per channel and for melt, an optional auto-gain, then
 * CreateRunStructureFromRunProfile. Profile gives one baseline, which each test varies through a
 * callback on the acquiring cycling step or by editing the returned profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay.Run;
using Ident.Run.Resources;
using Ident.Run.Services.HWStatusController;
using Ident.Run.Services.RunPerformance;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Internationalization;
using RotorGene.RGQDeviceController.Engine;
using RotorGene.RGQDeviceController.Engine.Run;
using Unity;
using Xunit;

namespace Ident.Run.Tests
{
    /// <summary>Run profiles mapped to run structures, which the simulated cycler then executes.</summary>
    public class DeviceAdapterTests
    {
        /// <summary>
        /// Every key carries entry index 1, which the PCR acquire steps later report as their
        /// RunEntryNumber.
        /// </summary>
        private static AcquisitionSetupKey Key(string channel, RunProfileEntryType type)
        {
            return new AcquisitionSetupKey { ChannelSetupName = channel, RunProfileEntryType = type, RunProfileEntryIndex = 1 };
        }

        /// <summary>A hold, 4 cycles of 95 degrees and 60 degrees acquiring Green, and a melt over 70 to 72.</summary>
        private static RunProfile Profile(Action<CyclingStep> setAcquisitionStep = null)
        {
            var profile = new RunProfile();
            profile.ChannelSetups.Add(new ChannelSetup { Name = "Green", Source = Source.Led470, Detector = Detector.Filter510, Gain = 5 });
            profile.RunProfileEntries.Add(new HoldRunProfileEntry { Temperature = 95, Duration = 5 });
            var cycling = new CyclingRunProfileEntry { NumberOfRepetitions = 4 };
            cycling.CyclingSteps.Add(new CyclingStep { Temperature = 95, Duration = 5 });
            var acquisitionStep = new CyclingStep { Temperature = 60, Duration = 10 };
            acquisitionStep.AcquisitionSetupKeys.Add(Key("Green", RunProfileEntryType.Cycling));
            // The callback runs before the step is added, so a test can set touchdown, long range
            // or extra keys on the only acquiring step.
            setAcquisitionStep?.Invoke(acquisitionStep);
            cycling.CyclingSteps.Add(acquisitionStep);
            profile.RunProfileEntries.Add(cycling);
            // Steps of 1 from 70 to 72 give three melt temperatures: 70, 71 and 72.
            var melt = new MeltRunProfileEntry { StartTemperature = 70, EndTemperature = 72, TemperatureStep = 1, HoldTime = 2 };
            melt.AcquisitionSetupKeys.Add(Key("Green", RunProfileEntryType.Melt));
            profile.RunProfileEntries.Add(melt);
            return profile;
        }

        private static IRunStructure Build(TestHost test, RunProfile profile, bool autoGainFirst = false)
        {
            // The adapter is initialized again on every call, so one test can build several
            // structures in turn.
            var adapter = test.Container.Resolve<IDeviceAdapter>();
            adapter.Initialize(Engine(test));
            adapter.InitRunStructure(profile);
            adapter.AddTubePositionsPerChannel(new Dictionary<string, List<int>> { { "Green", new List<int> { 1, 2 } } });
            adapter.AddTubePositionsForMelt(72);
            if (autoGainFirst)
            {
                // Only with autoGainFirst does the adapter get the chance to run auto-gain before
                // the structure is created; null is passed as the argument.
                adapter.PerformAutoGainIfNecessary(null);
            }

            return adapter.CreateRunStructureFromRunProfile();
        }

        private static ICyclingEngine Engine(TestHost test)
        {
            return test.Container.Resolve<IRunCyclingEngine>().GetCyclingEngine(TestHost.SerialNumber);
        }

        /// <summary>Executes the structure on the simulated cycler: the temperatures it held and the steps it completed.</summary>
        private static (List<double> Temperatures, List<IRunStep> Steps) Execute(TestHost test, IRunStructure structure)
        {
            var engine = Engine(test);
            var temperatures = new List<double>();
            var steps = new List<IRunStep>();
            var done = new ManualResetEventSlim();
            // The handlers are attached before Execute so that no event is missed; the run must
            // finish within 30 seconds and with a successful status.
            engine.TargetTemperatureHit += temperatures.Add;
            engine.StepComplete += (sender, args) => steps.Add(args.CurrentStep);
            engine.RunComplete += done.Set;
            engine.Execute(structure);
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            Assert.Equal(RunExecutionStatus.SuccessfullyCompleted, structure.ExecutionStatus);
            return (temperatures, steps);
        }

        [Fact]
        public void HoldsCyclesWithTouchdownAndTheMeltRunInProfileOrder()
        {
            using (var test = new TestHost().Scan())
            {
                var run = Execute(test, Build(test, Profile(step => { step.TouchdownDegrees = 1; step.TouchdownCycles = 3; })));

                // The hold gives 95, then each cycle gives 95 and the acquiring step. A touchdown
                // of 1 degree lowers that step cycle by cycle up to cycle 3 (60, 59, 58), and
                // cycle 4 keeps 58. The melt then gives 70, 71 and 72.
                Assert.Equal(new double[] { 95, 95, 60, 95, 59, 95, 58, 95, 58, 70, 71, 72 }, run.Temperatures);
                Assert.Equal(new[] { 1, 2, 3, 4 }, run.Steps.OfType<PCRAcquireStep>().Select(step => step.CycleNumber));
                Assert.All(run.Steps.OfType<PCRAcquireStep>(), step => Assert.Equal(new[] { 1, 1 }, new[] { step.AcquisitionNumberInfo.AcquisitionNumber, step.AcquisitionNumberInfo.RunEntryNumber }));
                Assert.Equal(new double[] { 70, 71, 72 }, run.Steps.OfType<MeltAcquireStep>().Select(step => step.Temperature));
                Assert.Empty(run.Steps.OfType<AutoGain>());

                var meltWithoutAcquisition = Profile();
                ((MeltRunProfileEntry)meltWithoutAcquisition.RunProfileEntries[2]).AcquisitionSetupKeys.Clear();
                run = Execute(test, Build(test, meltWithoutAcquisition));
                // Skip(9) drops the hold and the eight cycling temperatures; without keys the melt
                // still holds 70 to 72 but acquires nothing.
                Assert.Equal(new double[] { 70, 71, 72 }, run.Temperatures.Skip(9));
                Assert.Empty(run.Steps.OfType<MeltAcquireStep>());
            }
        }

        [Fact]
        public void LongRangeLengthensTheStepPerCycleUpToItsCount()
        {
            using (var test = new TestHost().Scan())
            {
                // Only the estimated times of the two structures are compared; neither is
                // executed.
                var plain = Build(test, Profile()).EstimatedTime;
                var longRange = Build(test, Profile(step => { step.LongRangeTime = 2; step.LongRangeCycles = 3; })).EstimatedTime;

                // Cycles 2, 3 and 4 hold 2, 4 and 4 seconds longer.
                Assert.Equal(TimeSpan.FromSeconds(10), longRange - plain);
            }
        }

        [Fact]
        public void AutoGainRunsBeforeTheFirstAcquisitionOrFirstAtItsTemperature()
        {
            using (var test = new TestHost().Scan())
            {
                var profile = Profile();
                // The fixed gain of 5 lies inside -5 to 10, and the gain that auto-gain chooses
                // must also land in that range.
                profile.ChannelSetups[0].AutoGain = new AutoGainSettings { MinimumGain = -5, MaximumGain = 10, MinimumSampleTarget = 20, MaximumSampleTarget = 30 };
                profile.AutoGainBefore = true;
                var steps = Execute(test, Build(test, profile)).Steps;
                var autoGain = Assert.Single(steps.OfType<AutoGain>());
                // Auto-gain must be the step directly before the first PCR acquire step.
                Assert.Equal(steps.IndexOf(steps.OfType<PCRAcquireStep>().First()) - 1, steps.IndexOf(autoGain));
                Assert.InRange(autoGain.Channel.Gain, -5, 10);

                profile.AutoGainBefore = false;
                profile.SetAutoGainTemperature = true;
                profile.AutoGainTemperature = 55;
                // With AutoGainBefore off and a set temperature of 55, the early auto-gain heats
                // to 55 before the hold's 95. It is the second completed step and the only
                // auto-gain in the run.
                var run = Execute(test, Build(test, profile, autoGainFirst: true));
                Assert.Equal(new double[] { 55, 95 }, run.Temperatures.Take(2));
                Assert.IsType<AutoGain>(run.Steps[1]);
                Assert.Single(run.Steps.OfType<AutoGain>());
            }
        }

        [Fact]
        public void MissingChannelsWrongAcquisitionTypesAndGainsOutOfRangeAreRefused()
        {
            using (var test = new TestHost().Scan())
            {
                // No channel setup defines Yellow, so the mapping fails with the missing-channel
                // message, which names Yellow.
                var missing = Assert.Throws<RalsatraException>(() => Build(test, Profile(step => step.AcquisitionSetupKeys.Add(Key("Yellow", RunProfileEntryType.Cycling)))));
                Assert.Same(ErrorMessages.MessageKeys.DeviceAdapterMapping_Did_not_find_required_channel, ((RalsatraMessage)missing.MessageWrapper).MessageKey);
                Assert.Contains("Yellow", missing.Message);

                // A key of melt type on a cycling step is refused as the wrong acquisition type.
                var wrongType = Assert.Throws<RalsatraException>(() => Build(test, Profile(step => step.AcquisitionSetupKeys[0].RunProfileEntryType = RunProfileEntryType.Melt)));
                Assert.Same(ErrorMessages.MessageKeys.DeviceAdapterMapping_WrongAcquistionType, ((RalsatraMessage)wrongType.MessageWrapper).MessageKey);

                var noSource = Profile();
                // A channel with Source.Null is refused, and the message names the channel.
                noSource.ChannelSetups[0].Source = Source.Null;
                Assert.Contains("Green", Assert.Throws<RalsatraException>(() => Build(test, noSource)).Message);

                var gainOutOfRange = Profile();
                // Gain 11, with AutoGainBefore set but no auto-gain settings on the channel, is
                // refused with the channel-without-gain message.
                gainOutOfRange.ChannelSetups[0].Gain = 11;
                gainOutOfRange.AutoGainBefore = true;
                var gain = Assert.Throws<RalsatraException>(() => Build(test, gainOutOfRange));
                Assert.Same(ErrorMessages.MessageKeys.DeviceAdapterMapping_ChannelWithoutGain, ((RalsatraMessage)gain.MessageWrapper).MessageKey);
            }
        }
    }
}
