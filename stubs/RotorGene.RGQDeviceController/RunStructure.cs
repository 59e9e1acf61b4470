// Stand-in for the run structure of the cycler driver RotorGene.RGQDeviceController: what a run is
// built of (holds, auto gains, cycling entries, melts) and the steps the engine reports.
using System;
using System.Collections.Generic;
using System.Linq;
using RotorGene.RGQDeviceController.Common.Types;

namespace RotorGene.RGQDeviceController.Engine.Run
{
    public sealed class RunStructure : IRunStructure
    {
        /// <summary>The block starts a run at room temperature.</summary>
        internal const double AmbientTemperature = 25;

        /// <summary>Heating and cooling rate of the block, in degrees per second.</summary>
        internal const double RampRate = 10;
        internal static readonly TimeSpan AcquisitionTime = TimeSpan.FromSeconds(2);
        internal static readonly TimeSpan GainSearchTime = TimeSpan.FromSeconds(10);

        private RunStructure()
        {
        }

        public TimeSpan EstimatedTime
        {
            get
            {
                var temperature = AmbientTemperature;
                var total = TimeSpan.Zero;
                foreach (var step in Entries.SelectMany(entry => entry is RunSubStructure sub ? sub.Cycles.SelectMany(cycle => cycle) : new[] { entry }))
                {
                    if (step is HoldStep hold)
                    {
                        total += RampTime(temperature, hold.Temperature) + hold.Duration;
                        temperature = hold.Temperature;
                    }
                    else
                    {
                        total += step is AutoGain || step is GainOptimization ? GainSearchTime : AcquisitionTime;
                    }
                }

                return total;
            }
        }

        public RunExecutionStatus ExecutionStatus { get; internal set; }
        public IEnumerable<TemperatureLogEntry> TemperatureLog => Log;

        /// <summary>Top-level steps and sub-structures, in execution order.</summary>
        internal List<IRunStep> Entries { get; } = new List<IRunStep>();
        internal List<TemperatureLogEntry> Log { get; } = new List<TemperatureLogEntry>();

        public static IRunStructure CreateInstance() => new RunStructure();
        public void AddHold(double temperature, TimeSpan duration) => Entries.Add(new HoldStep(temperature, duration));
        public void AddHold(IRunStep step, double temperature, TimeSpan duration, int cycle) => ((RunSubStructure)step).Add(cycle, new HoldStep(temperature, duration));

        public void AddAutoGain(ref Channel channel, List<List<int>> tubePositions, double minSampleTarget, double maxSampleTarget, double minGain, double maxGain)
        {
            Entries.Add(new AutoGain(channel, tubePositions, minSampleTarget, maxSampleTarget, minGain, maxGain));
        }

        public IRunStep AddArbitraryCycle(int count, IArbitraryCycle cycle)
        {
            var cycling = new RunSubStructure(true, false);
            for (var number = 1; number <= count; number++)
            {
                foreach (var addStep in ((ArbitraryCycle)cycle).Steps)
                {
                    addStep(cycling, number);
                }
            }

            Entries.Add(cycling);
            return cycling;
        }

        public void AddAcquisition(IRunStep step, Channel channel, int cycle, int runEntryIndex) => ((RunSubStructure)step).AddAcquisition(cycle, channel, runEntryIndex);

        /// <summary>
        /// Adds a melt: a hold at each temperature from start to end, each followed by an acquisition
        /// per channel; with gain optimisation, the channels' gains are set at the start temperature first.
        /// </summary>
        public void AddMelt(double startTemperature, double endTemperature, double temperatureStep, TimeSpan holdTime, IEnumerable<Channel> channels, List<int> tubePositions, int runEntryIndex, bool isGainOptimization, double autoGainUpperLimit, bool ledOff)
        {
            var melt = new RunSubStructure(false, ledOff);
            var count = (int)Math.Floor(((endTemperature - startTemperature) / temperatureStep) + 1e-9) + 1;
            for (var index = 0; index < count; index++)
            {
                var temperature = Math.Round(startTemperature + (index * temperatureStep), 3);
                melt.Add(1, new HoldStep(temperature, holdTime));
                if (index == 0 && isGainOptimization)
                {
                    foreach (var channel in channels)
                    {
                        melt.Add(1, new GainOptimization(channel, tubePositions, autoGainUpperLimit));
                    }
                }

                foreach (var channel in channels)
                {
                    melt.Add(1, new MeltAcquireStep(channel, temperature, index + 1, runEntryIndex));
                }
            }

            Entries.Add(melt);
        }

        internal static TimeSpan RampTime(double from, double to) => TimeSpan.FromSeconds(Math.Abs(to - from) / RampRate);
    }

    /// <summary>One cycle's steps; AddArbitraryCycle copies them into each cycle of the entry.</summary>
    public sealed class ArbitraryCycle : IArbitraryCycle
    {
        private readonly int runEntryIndex;

        private ArbitraryCycle(int runEntryIndex)
        {
            this.runEntryIndex = runEntryIndex;
        }

        /// <summary>Each adds its step to the given cycle of a cycling entry.</summary>
        internal List<Action<RunSubStructure, int>> Steps { get; } = new List<Action<RunSubStructure, int>>();

        public static IArbitraryCycle CreateInstance(int runEntryIndex) => new ArbitraryCycle(runEntryIndex);
        public void AddHold(double temperature, TimeSpan duration) => Steps.Add((cycling, cycle) => cycling.Add(cycle, new HoldStep(temperature, duration)));
        public void AddAcquisition(Channel channel) => Steps.Add((cycling, cycle) => cycling.AddAcquisition(cycle, channel, runEntryIndex));

        public void AddAutoGain(ref Channel channel, List<List<int>> tubePositions, double minSampleTarget, double maxSampleTarget, double minGain, double maxGain)
        {
            var gainChannel = channel;
            Steps.Add((cycling, cycle) => cycling.Add(cycle, new AutoGain(gainChannel, tubePositions, minSampleTarget, maxSampleTarget, minGain, maxGain)));
        }
    }

    /// <summary>A cycling entry or a melt: its steps, cycle by cycle (a melt is one cycle).</summary>
    internal sealed class RunSubStructure : IRunStep
    {
        internal RunSubStructure(bool amplifies, bool ledOff)
        {
            Amplifies = amplifies;
            LedOff = ledOff;
        }

        /// <summary>Whether its cycles amplify the samples (a cycling entry) or not (a melt).</summary>
        internal bool Amplifies { get; }
        internal bool LedOff { get; }
        internal List<List<IRunStep>> Cycles { get; } = new List<List<IRunStep>>();

        internal void Add(int cycle, IRunStep step) => StepsOf(cycle).Add(step);

        internal void AddAcquisition(int cycle, Channel channel, int runEntryIndex)
        {
            var earlier = StepsOf(cycle).OfType<PCRAcquireStep>().Count(step => step.ChannelName == channel.Name);
            Add(cycle, new PCRAcquireStep(channel, cycle, earlier + 1, runEntryIndex));
        }

        private List<IRunStep> StepsOf(int cycle)
        {
            while (Cycles.Count < cycle)
            {
                Cycles.Add(new List<IRunStep>());
            }

            return Cycles[cycle - 1];
        }
    }

    internal sealed class HoldStep : IRunStep
    {
        internal HoldStep(double temperature, TimeSpan duration)
        {
            Temperature = temperature;
            Duration = duration;
        }

        internal double Temperature { get; }
        internal TimeSpan Duration { get; }
    }

    /// <summary>Sets the channel's gain so the brightest of the tubes reads in the middle of the sample target range.</summary>
    public sealed class AutoGain : IRunStep
    {
        internal AutoGain(Channel channel, List<List<int>> tubePositions, double minSampleTarget, double maxSampleTarget, double minGain, double maxGain)
        {
            Channel = channel;
            Tubes = tubePositions.SelectMany(positions => positions).ToList();
            Target = (minSampleTarget + maxSampleTarget) / 2;
            MinGain = minGain;
            MaxGain = maxGain;
        }

        public Channel Channel { get; }
        internal IList<int> Tubes { get; }
        internal double Target { get; }
        internal double MinGain { get; }
        internal double MaxGain { get; }
    }

    /// <summary>Sets the channel's gain before a melt so the brightest of the tubes reads at the upper limit.</summary>
    public sealed class GainOptimization : IRunStep
    {
        internal GainOptimization(Channel channel, IEnumerable<int> tubePositions, double upperLimit)
        {
            Channel = channel;
            Tubes = tubePositions.ToList();
            UpperLimit = upperLimit;
        }

        public Channel Channel { get; }
        internal IList<int> Tubes { get; }
        internal double UpperLimit { get; }
    }

    /// <summary>A cycling acquisition of one channel; its readings exist once the engine has acquired it.</summary>
    public sealed class PCRAcquireStep : IPCRAcquisitionStep
    {
        internal PCRAcquireStep(Channel channel, int cycle, int acquisitionNumber, int runEntryIndex)
        {
            Channel = channel;
            CycleNumber = cycle;
            AcquisitionNumberInfo = new AcquisitionNumberInfo(acquisitionNumber, runEntryIndex);
        }

        public string ChannelName => Channel.Name;
        public AcquisitionNumberInfo AcquisitionNumberInfo { get; }
        public int CycleNumber { get; }
        internal Channel Channel { get; }
        internal Func<int, double> Measurement { get; set; }

        public Reading ReadingByTube(int position) => Reading.Take(Measurement, position);
    }

    /// <summary>A melt acquisition of one channel at one temperature.</summary>
    public sealed class MeltAcquireStep : IMeltAcquireStep
    {
        internal MeltAcquireStep(Channel channel, double temperature, int acquisitionNumber, int runEntryIndex)
        {
            Channel = channel;
            Temperature = temperature;
            AcquisitionNumberInfo = new AcquisitionNumberInfo(acquisitionNumber, runEntryIndex);
        }

        public string ChannelName => Channel.Name;
        public AcquisitionNumberInfo AcquisitionNumberInfo { get; }
        public double Temperature { get; }
        internal Channel Channel { get; }
        internal Func<int, double> Measurement { get; set; }

        public Reading ReadingByTube(int position) => Reading.Take(Measurement, position);
    }
}
