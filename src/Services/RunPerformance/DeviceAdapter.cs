/*
 * Turns a run profile into a run structure for a cycling engine and turns acquired readings back
 * into chart points. Calls must come in this order: Initialize stores the engine and creates the
 * tube lists; InitRunStructure stores the profile, creates an empty structure, clears the gain
 * flag and maps channel setups to device optics; the AddTubePositions methods fill the tube lists;
 * CreateRunStructureFromRunProfile then appends holds, cycles and melts in profile order. Auto
 * gain is inserted at most once per structure, before the first acquisition that needs it, and the
 * shared m_alreadyPerformedGainOptimization flag coordinates this across cycling and melt entries.
 * The CODE_ANALYSIS symbol keeps the SuppressMessage attributes below, because that attribute is
 * conditional on it.
 */
#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using Ident.Infrastructure.TransferObjects;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay.Run;
using static Ident.Run.Resources.ErrorMessages;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.ApplicationFramework.Internationalization;
using RotorGene.RGQDeviceController.Engine;
using RotorGene.RGQDeviceController.Engine.Run;
using Channel = RotorGene.RGQDeviceController.Common.Types.Channel;

namespace Ident.Run.Services.RunPerformance
{
    /// <summary>
    ///     Building the RunStructure from the run profile
    /// </summary>
    public class DeviceAdapter : IDeviceAdapter
    {
        /// <summary>
        /// A channel without auto-gain settings must have a fixed Gain inside this inclusive range,
        /// otherwise PerformAutoGainIfNecessary throws.
        /// </summary>
        private const double lowerBoundAutoGain = -10.333333333333334;
        private const double upperBoundAutoGain = 10.333333333333334;
        private ICyclingEngine m_cyclingEngine;
        private IDictionary<string, Channel> m_channels;
        private RunProfile m_runProfile;

        private IRunStructure m_runStructure;

        /// <summary>
        /// Each AddTubePositionsPerChannel call appends one inner list per channel, and the whole
        /// outer list is passed to AddAutoGain for that channel.
        /// </summary>
        private IDictionary<string, List<List<int>>> m_tubePositionsPerChannel;
        private List<int> m_tubePositionsForMelt;
        /// <summary>
        /// Set once auto gain has been added, or once the profile says it is not wanted, so that
        /// HandleCycleSteps and ProcessMeltRunProfileEntry do not add it again; InitRunStructure
        /// clears it.
        /// </summary>
        private bool m_alreadyPerformedGainOptimization;

        /// <inheritdoc />
        public void Initialize(ICyclingEngine cyclingEngine)
        {
            // The tube collections are created here, so Initialize must run before either
            // AddTubePositions method; calling it again discards every stored position.
            m_cyclingEngine = cyclingEngine;
            m_tubePositionsPerChannel = new Dictionary<string, List<List<int>>>();
            m_tubePositionsForMelt = new List<int>();
        }

        /// <inheritdoc />
        public void InitRunStructure(RunProfile dataModelProfile)
        {
            m_runProfile = dataModelProfile;
            // A new structure per call means steps from an earlier profile are not carried into
            // this one.
            m_runStructure = RunStructure.CreateInstance();

            m_alreadyPerformedGainOptimization = false;

            // GetChannels reads m_runProfile and m_cyclingEngine, so it must follow the assignment
            // above and an earlier Initialize; it throws if any channel setup cannot be mapped.
            m_channels = GetChannels();
        }

        /// <inheritdoc />
        public void AddTubePositionsPerChannel(IDictionary<string, List<int>> allTubePositionsPerChannel)
        {
            // Positions accumulate per channel across calls: {"A":[1,2]} followed by {"A":[3]}
            // leaves "A" mapped to [[1,2],[3]].
            foreach (var channel in allTubePositionsPerChannel.Keys)
            {
                if (m_tubePositionsPerChannel.ContainsKey(channel))
                {
                    m_tubePositionsPerChannel[channel].Add(allTubePositionsPerChannel[channel]);
                }
                else
                {
                    m_tubePositionsPerChannel.Add(channel, new List<List<int>> { allTubePositionsPerChannel[channel] });
                }
            }
        }

        /// <inheritdoc />
        public void AddTubePositionsForMelt(int numberOfTubes)
        {
            // Replaces the melt tube list with 1 to numberOfTubes. Zero or a negative count
            // leaves it empty.
            m_tubePositionsForMelt.Clear();
            for (var i = 1; i <= numberOfTubes; i++)
            {
                m_tubePositionsForMelt.Add(i);
            }
        }

        /// <inheritdoc />
        public IList<CurveValueTO> GetCurveDataPerStep(int numberOfTubes, IRunStep subStep)
        {
            // The step is tested first as a PCR acquisition and then as a melt acquisition; any
            // other kind of step yields an empty list.
            var step = subStep as IPCRAcquisitionStep;
            var meltStep = subStep as IMeltAcquireStep;
            var curveValueTos = new List<CurveValueTO>();

            if (step != null)
            {
                // Cycling step case

                var acquisitionSetupKey =
                    m_runProfile.AcquisitionSetupKeyByChannelNameAndIndex(step.ChannelName, step.AcquisitionNumberInfo.AcquisitionNumber,
                        step.AcquisitionNumberInfo.RunEntryNumber);

                // Tubes are read from 1 to numberOfTubes, and each point is (cycle number,
                // fluorescence); a count of zero or less adds no points.
                for (var tubePositionForChart = 1; tubePositionForChart <= numberOfTubes; tubePositionForChart++)
                {
                    var fluorescence = step.ReadingByTube(tubePositionForChart).Fluorescence;
                    var curveValueTO = new CurveValueTO(tubePositionForChart, acquisitionSetupKey, new Point(step.CycleNumber, fluorescence));
                    curveValueTos.Add(curveValueTO);
                }
            }
            else if (meltStep != null)
            {
                // Melt step case
                var acquisitionSetupKey = m_runProfile.AcquisitionSetupKeyByChannelNameAndIndex(meltStep.ChannelName, -1,
                    meltStep.AcquisitionNumberInfo.RunEntryNumber);

                // The key above is looked up with acquisition index -1, and here the x value is
                // the step temperature instead of a cycle number.
                for (var tubePositionForChart = 1; tubePositionForChart <= numberOfTubes; tubePositionForChart++)
                {
                    var fluorescence = meltStep.ReadingByTube(tubePositionForChart).Fluorescence;
                    var curveValueTO = new CurveValueTO(tubePositionForChart, acquisitionSetupKey,
                        new Point(meltStep.Temperature, fluorescence));
                    curveValueTos.Add(curveValueTO);
                }
            }

            return curveValueTos;
        }

        /// <inheritdoc />
        public IRunStructure CreateRunStructureFromRunProfile()
        {
            // Entries are appended in profile order, and each one is tested against all three
            // entry kinds; an entry that matches none of them adds nothing.
            foreach (var runProfileEntry in m_runProfile.RunProfileEntries)
            {
                var cyclingRunProfileEntry = runProfileEntry as CyclingRunProfileEntry;
                if (cyclingRunProfileEntry != null)
                {
                    ProcessCyclingRunEntry(cyclingRunProfileEntry);
                }

                var holdRunProfileEntry = runProfileEntry as HoldRunProfileEntry;
                if (holdRunProfileEntry != null)
                {
                    // Duration is treated as a number of seconds.
                    var duration = TimeSpan.FromSeconds(holdRunProfileEntry.Duration);
                    m_runStructure.AddHold(holdRunProfileEntry.Temperature, duration);
                }

                var meltRunProfileEntry = runProfileEntry as MeltRunProfileEntry;
                if (meltRunProfileEntry != null)
                {
                    ProcessMeltRunProfileEntry(meltRunProfileEntry);
                }
            }

            return m_runStructure;
        }

        /// <inheritdoc />
        public void PerformAutoGainIfNecessary(IArbitraryCycle arbitraryCycle)
        {
            // With a set auto-gain temperature, a one-second hold there is appended to the main
            // structure, even when an arbitrary cycle is given. Otherwise, when AutoGainBefore is
            // false, the method marks gain as done and returns without adding auto gain and
            // without checking fixed gains.
            if (m_runProfile.SetAutoGainTemperature)
            {
                m_runStructure.AddHold(m_runProfile.AutoGainTemperature, TimeSpan.FromSeconds(1));
            }
            else
            {
                if (!m_runProfile.AutoGainBefore)
                {
                    m_alreadyPerformedGainOptimization = true;
                    return;
                }
            }

            // Channels with auto-gain settings get an auto-gain step, placed in the arbitrary
            // cycle when one is given and in the main structure otherwise; every other channel
            // must have a fixed gain inside the bounds.
            foreach (var channelSetup in m_runProfile.ChannelSetups)
            {
                if (channelSetup.AutoGain != null)
                {
                    var channel = m_channels[channelSetup.Name];

                    if (arbitraryCycle == null)
                    {
                        // AddTubePositionsPerChannel must already have supplied positions for this
                        // channel, otherwise the dictionary indexer throws KeyNotFoundException.
                        m_runStructure.AddAutoGain(ref channel, m_tubePositionsPerChannel[channelSetup.Name],
                            channelSetup.AutoGain.MinimumSampleTarget, channelSetup.AutoGain.MaximumSampleTarget,
                            channelSetup.AutoGain.MinimumGain, channelSetup.AutoGain.MaximumGain);
                    }
                    else
                    {
                        arbitraryCycle.AddAutoGain(ref channel, m_tubePositionsPerChannel[channelSetup.Name],
                            channelSetup.AutoGain.MinimumSampleTarget, channelSetup.AutoGain.MaximumSampleTarget,
                            channelSetup.AutoGain.MinimumGain, channelSetup.AutoGain.MaximumGain);
                    }

                    // The flag is set only when at least one channel has auto-gain settings; if
                    // none does, it stays false, and callers invoke this method again at their
                    // next acquisition.
                    m_alreadyPerformedGainOptimization = true;
                }
                else if (channelSetup.Gain < lowerBoundAutoGain || channelSetup.Gain > upperBoundAutoGain)
                {
                    throw new RalsatraException(new RalsatraMessage(MessageKeys.DeviceAdapterMapping_ChannelWithoutGain, channelSetup.Name));
                }
            }
        }

        /// <summary>
        /// Returns the built run structure
        /// </summary>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate",
            Justification = "AB: Only used for test purposes")]
        protected virtual IRunStructure GetRunStructure()
        {
            return m_runStructure;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate",
            Justification = "CD: To complex method call to be a property")]
        protected virtual IDictionary<string, Channel> GetChannels()
        {
            // Each setup's Source and Detector values, as invariant strings, are matched by
            // substring against the device's source and detector names; the first match wins. A
            // null name, a Null source or detector, or no match throws.
            IDictionary<string, Channel> channels = new Dictionary<string, Channel>();

            foreach (var setup in m_runProfile.ChannelSetups)
            {
                Channel channel;
                if (setup.Name != null && setup.Source != Source.Null && setup.Detector != Detector.Null)
                {
                    var source = m_cyclingEngine.Device.OpticsConfiguration.SourceNames.Where(
                            sourceName =>
                                sourceName.Contains(setup.Source.ToString(CultureInfo.InvariantCulture))).
                        Select(
                            sourceName =>
                                m_cyclingEngine.Device.OpticsConfiguration.SourceByName(sourceName)).FirstOrDefault();

                    var detector = m_cyclingEngine.Device.OpticsConfiguration.DetectorNames.Where(
                            detectorName =>
                                detectorName.Contains(setup.Detector.ToString(CultureInfo.InvariantCulture))).
                        Select(
                            detectorName =>
                                m_cyclingEngine.Device.OpticsConfiguration.DetectorByName(detectorName)).FirstOrDefault();

                    if (source != null && detector != null)
                    {
                        channel = new Channel(setup.Name, source, detector);
                    }
                    else
                    {
                        throw new RalsatraException(new RalsatraMessage(MessageKeys.DeviceAdapterMapping_Did_not_find_required_channel, setup.Name));
                    }
                }
                else
                {
                    // inform about invalid channel settings
                    throw new RalsatraException(
                        new RalsatraMessage(MessageKeys.DeviceAdapterMapping_Did_not_find_required_channel, setup.Name));
                }

                // The configured gain from the setup is copied onto the mapped channel.
                channel.Gain = setup.Gain;

                // The indexer is used, so a later setup with the same name replaces an earlier
                // one.
                channels[setup.Name] = channel;
            }

            return channels;
        }

        /// <summary>
        /// Builds a map from 1-based step number to the channels acquired in that step, then hands
        /// it to HandleCycleSteps. Every acquisition key in the entry must share the run entry
        /// index of the first acquiring step, refer to a mapped channel and be of Cycling type;
        /// otherwise this throws.
        /// </summary>
        protected virtual void ProcessCyclingRunEntry(CyclingRunProfileEntry cyclingRunProfileEntry)
        {
            IDictionary<int, List<Channel>> channelsPerCycle = new Dictionary<int, List<Channel>>();
            int stepNumber = 0;

            // When no step acquires, firstEntryIndex stays 0.
            var firstAcquiringStep = cyclingRunProfileEntry.CyclingSteps.Where(c => c.AcquisitionSetupKeys.Count > 0).FirstOrDefault();
            int firstEntryIndex = 0;
            if(firstAcquiringStep != null)
            {
                firstEntryIndex = firstAcquiringStep.AcquisitionSetupKeys.FirstOrDefault().RunProfileEntryIndex;
            }


            foreach (var cyclingStep in cyclingRunProfileEntry.CyclingSteps)
            {
                List<Channel> channelsPerStep = new List<Channel>();
                // Incremented before use so step numbers start at 1, which matches cycleStepIndex
                // and i in HandleCycleSteps.
                stepNumber++;
                if (cyclingStep.AcquisitionSetupKeys.Count > 0)
                {
                    foreach (var acquisitionSetupKey in cyclingStep.AcquisitionSetupKeys)
                    {
                        if (firstEntryIndex!= acquisitionSetupKey.RunProfileEntryIndex) throw new RalsatraException(new RalsatraMessage(MessageKeys.DeviceAdapterMapping_Too_Many_AcquisitionSetupKey));

                        if (m_channels.ContainsKey(acquisitionSetupKey.ChannelSetupName))
                        {
                            if (acquisitionSetupKey.RunProfileEntryType == RunProfileEntryType.Cycling)
                            {
                                channelsPerStep.Add(m_channels[acquisitionSetupKey.ChannelSetupName]);
                            }
                            else
                            {
                                throw new RalsatraException(new RalsatraMessage(MessageKeys.DeviceAdapterMapping_WrongAcquistionType,
                                                                        acquisitionSetupKey.RunProfileEntryType, RunProfileEntryType.Cycling));
                            }
                        }
                        else
                        {
                            throw new RalsatraException(new RalsatraMessage(MessageKeys.DeviceAdapterMapping_Did_not_find_required_channel,
                                                                        acquisitionSetupKey.ChannelSetupName));
                        }
                    }
                }

                // Steps without acquisitions get no map entry, so the ContainsKey checks in
                // HandleCycleSteps skip them.
                if (channelsPerStep.Count > 0)
                {
                    channelsPerCycle.Add(stepNumber, channelsPerStep);
                }
            }
            
            HandleCycleSteps(cyclingRunProfileEntry, channelsPerCycle, firstEntryIndex);
        }

        /// <summary>
        /// Cycle 1 is built as an arbitrary cycle holding every step's hold and acquisitions, with
        /// pending auto gain placed before its first acquisition. Cycles 2 to NumberOfRepetitions
        /// are then added to the returned step as holds and acquisitions, with touchdown and
        /// long-range adjustments.
        /// </summary>
        private void HandleCycleSteps(CyclingRunProfileEntry cyclingRunProfileEntry, IDictionary<int, List<Channel>> channelsPerCycle, int runEntryIndex)
        {
            var arbitraryCycle = ArbitraryCycle.CreateInstance(runEntryIndex);

            for (int cycleStepIndex = 1; cycleStepIndex <= cyclingRunProfileEntry.CyclingSteps.Count; cycleStepIndex++)
            {
                // add holds and "acquireAutomatic" (cycling steps)
                var cyclingStep = cyclingRunProfileEntry.CyclingSteps.ElementAt(cycleStepIndex - 1);

                arbitraryCycle.AddHold(cyclingStep.Temperature, TimeSpan.FromSeconds(cyclingStep.Duration));

                if (channelsPerCycle.ContainsKey(cycleStepIndex))
                {
                    foreach (var channel in channelsPerCycle[cycleStepIndex])
                    {
                        if (!m_alreadyPerformedGainOptimization)
                        {
                            // Auto gain therefore lands inside cycle 1, just before the first
                            // acquisition, and runs at most once because the call sets the flag
                            // when it adds gain.
                            PerformAutoGainIfNecessary(arbitraryCycle);
                        }
                        arbitraryCycle.AddAcquisition(channel);
                    }
                }
            }

            // When NumberOfRepetitions is 1 or less, the loop below does not run and only this
            // cycle is added.
            var step = m_runStructure.AddArbitraryCycle(1, arbitraryCycle);

            for (var currentCycle = 2; currentCycle <= cyclingRunProfileEntry.NumberOfRepetitions; currentCycle++)
            {
                for (int i = 1; i <= cyclingRunProfileEntry.CyclingSteps.Count; i++)
                {
                    var cyclingStep = cyclingRunProfileEntry.CyclingSteps.ElementAt(i - 1);

                    // Duration grows by LongRangeTime per cycle, capped at LongRangeCycles - 1
                    // increments. With Duration 10, LongRangeTime 2 and LongRangeCycles 4: cycle 2
                    // gives min(3,1)=1 and 12 s, cycle 4 gives 16 s, and cycle 6 gives min(3,5)=3
                    // and stays at 16 s.
                    var numberOfLongRangeCycles = Math.Min(cyclingStep.LongRangeCycles - 1, currentCycle - 1);
                    var duration = cyclingStep.Duration + cyclingStep.LongRangeTime * numberOfLongRangeCycles;

                    // Needed because LongRangeCycles 0 makes the minimum -1, which would shorten
                    // the step by one LongRangeTime.
                    if (cyclingStep.LongRangeCycles == 0 || cyclingStep.LongRangeTime == 0)
                    {
                        duration = cyclingStep.Duration;
                    }


                    // Temperature drops by TouchdownDegrees per cycle, capped at TouchdownCycles -
                    // 1 steps. With 65, 1 degree and 5 cycles: cycle 2 gives 64, cycle 5 gives 61,
                    // and cycle 8 gives min(4,7)=4 and stays at 61.
                    var numberOfTouchDownCycles = Math.Min(cyclingStep.TouchdownCycles - 1, currentCycle - 1);
                    var temperature = cyclingStep.Temperature - cyclingStep.TouchdownDegrees * numberOfTouchDownCycles;

                    // This guard keeps TouchdownCycles 0, whose minimum would be -1, from raising
                    // the temperature by one TouchdownDegrees.
                    if (cyclingStep.TouchdownDegrees == 0 || cyclingStep.TouchdownCycles == 0)
                    {
                        temperature = cyclingStep.Temperature;
                    }

                    m_runStructure.AddHold(step, temperature,
                                           TimeSpan.FromSeconds(duration), currentCycle);

                    if (channelsPerCycle.ContainsKey(i))
                    {
                        foreach (var channel in channelsPerCycle[i])
                        {
                            // Later cycles pass the entry index explicitly, while cycle 1 received
                            // it through ArbitraryCycle.CreateInstance.
                            m_runStructure.AddAcquisition(step, channel, currentCycle,runEntryIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pending auto gain is added here only when this melt acquires and AutoGainBefore is set:
        /// first a one-second hold at the start temperature, then the gain step in the main
        /// structure. If SetAutoGainTemperature is also set, PerformAutoGainIfNecessary appends a
        /// further hold at the auto-gain temperature.
        /// </summary>
        protected virtual void ProcessMeltRunProfileEntry(MeltRunProfileEntry meltRunProfileEntry)
        {
            if (!m_alreadyPerformedGainOptimization)
            {
                if (meltRunProfileEntry.AcquisitionSetupKeys.Count > 0)
                {
                    if (m_runProfile.AutoGainBefore)
                    {
                        m_runStructure.AddHold(meltRunProfileEntry.StartTemperature, TimeSpan.FromSeconds(1));
                        PerformAutoGainIfNecessary(null);
                    }
                }
            }

            // As for a cycling entry, a melt with no acquisition keeps the index 0.
            var runProfileEntryIndex= meltRunProfileEntry.AcquisitionSetupKeys.FirstOrDefault()?.RunProfileEntryIndex ?? 0;

            // HoldTime is treated as seconds.
            var holdTime = TimeSpan.FromSeconds(meltRunProfileEntry.HoldTime);

            RalsatraObservableList<Channel> meltChannels = new RalsatraObservableList<Channel>();

            // Each key must refer to a mapped channel and be of Melt type, otherwise this throws.
            foreach (var acquisitionSetupKey in meltRunProfileEntry.AcquisitionSetupKeys)
            {
                if (m_channels.ContainsKey(acquisitionSetupKey.ChannelSetupName))
                {
                    if (acquisitionSetupKey.RunProfileEntryType == RunProfileEntryType.Melt)
                    {
                        meltChannels.Add(m_channels[acquisitionSetupKey.ChannelSetupName]);
                    }
                    else
                    {
                        throw new RalsatraException(new RalsatraMessage(MessageKeys.DeviceAdapterMapping_WrongAcquistionType,
                                                                    acquisitionSetupKey.RunProfileEntryType, RunProfileEntryType.Melt));
                    }
                }
                else
                {
                    throw new RalsatraException(new RalsatraMessage(MessageKeys.DeviceAdapterMapping_Did_not_find_required_channel,
                                                                acquisitionSetupKey.ChannelSetupName));
                }
            }

            // The tube list is the one set by AddTubePositionsForMelt and is empty if that was
            // never called; the final argument is the negation of KeepLEDOn.
            m_runStructure.AddMelt(meltRunProfileEntry.StartTemperature, meltRunProfileEntry.EndTemperature,
                                   meltRunProfileEntry.TemperatureStep, holdTime,
                                   meltChannels, m_tubePositionsForMelt, runProfileEntryIndex, meltRunProfileEntry.IsGainOptimization,
                                   meltRunProfileEntry.AutoGainUpperLimit, !meltRunProfileEntry.KeepLEDOn);
        }
    }
}
