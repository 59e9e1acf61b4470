// Stand-in for the engine contracts of the cycler driver RotorGene.RGQDeviceController: the cycling
// engine, the run structure a run is built into, its steps, and the events a run raises.
using System;
using System.Collections.Generic;
using RotorGene.RGQDeviceController.Common;
using RotorGene.RGQDeviceController.Common.Types;
using RotorGene.RGQDeviceController.Engine.Foundation;

namespace RotorGene.RGQDeviceController.Engine
{
    /// <summary>Drives one cycler: initialises it and executes run structures on it.</summary>
    public interface ICyclingEngine : IDisposable
    {
        event EventHandler<RunStructureExecEventArgs> ProfileStarted;
        event EventHandler<RunStructureExecEventArgs> ProfileComplete;
        event EventHandler<RunSubStructureExecEventArgs> SubprofileStarted;
        event EventHandler<RunSubStructureExecEventArgs> SubprofileComplete;
        event EventHandler<RunStepExecEventArgs> StepStarted;
        event EventHandler<RunStepExecEventArgs> StepComplete;
        event EventHandler<AcquisitionDoneEventArgs> AcquisitionDone;
        event Action<double> TargetTemperatureHit;
        event Action RunComplete;
        event EventHandler<RunStructureExecFailureEventArgs> RunExecFailure;
        event Action Aborted;
        event Action<ICyclingEngine> InitDone;
        event Action CleanupDone;
        event EventHandler<OTVCalibrationDoneEventArgs> OTVRunComplete;
        event Action<bool> OTVCommitted;

        IRealtimeCyclerDevice Device { get; }
        ILog Log { get; }
        Status State { get; }
        string SerialNumber { get; }
        string UsedPortName { get; }
        string RotorType { get; set; }
        int ReactionVolume { get; set; }
        bool DeviceDisconnected { get; set; }

        /// <summary>The run being or last executed.</summary>
        IRunStructure ExecutingRun { get; }
        TimeSpan EstimatedRunTime { get; }
        TimeSpan TimeRemaining { get; }

        void Initialize();

        /// <summary>Starts the run in the background and returns at once.</summary>
        void Execute(IRunStructure runStructure);
        void Abort();
        void Cleanup();

        /// <summary>Runs the optical temperature verification; data holds the temperature measured at each calibration point.</summary>
        void ExecuteOTVRun(double[] data);
    }

    public enum RunExecutionStatus
    {
        NotFinished,
        SuccessfullyCompleted,
        ExecutionFailure,
        Aborted
    }

    /// <summary>A run: holds, auto gains, cycling entries and melts, executed in the order added.</summary>
    public interface IRunStructure
    {
        /// <summary>Sum of the run's holds, ramps, gain searches and acquisitions, in device time.</summary>
        TimeSpan EstimatedTime { get; }
        RunExecutionStatus ExecutionStatus { get; }
        IEnumerable<TemperatureLogEntry> TemperatureLog { get; }

        void AddHold(double temperature, TimeSpan duration);

        /// <summary>Adds a hold to the given cycle (from 1) of a cycling entry returned by AddArbitraryCycle.</summary>
        void AddHold(IRunStep step, double temperature, TimeSpan duration, int cycle);
        void AddAutoGain(ref Channel channel, List<List<int>> tubePositions, double minSampleTarget, double maxSampleTarget, double minGain, double maxGain);

        /// <summary>Adds a cycling entry of count copies of the cycle and returns it.</summary>
        IRunStep AddArbitraryCycle(int count, IArbitraryCycle cycle);
        void AddAcquisition(IRunStep step, Channel channel, int cycle, int runEntryIndex);
        void AddMelt(double startTemperature, double endTemperature, double temperatureStep, TimeSpan holdTime, IEnumerable<Channel> channels, List<int> tubePositions, int runEntryIndex, bool isGainOptimization, double autoGainUpperLimit, bool ledOff);
    }

    /// <summary>One cycle's steps, built before it is added to a run structure.</summary>
    public interface IArbitraryCycle
    {
        void AddHold(double temperature, TimeSpan duration);
        void AddAcquisition(Channel channel);
        void AddAutoGain(ref Channel channel, List<List<int>> tubePositions, double minSampleTarget, double maxSampleTarget, double minGain, double maxGain);
    }

    /// <summary>A step of a run structure.</summary>
    public interface IRunStep
    {
    }

    public interface IPCRAcquisitionStep : IRunStep
    {
        string ChannelName { get; }
        AcquisitionNumberInfo AcquisitionNumberInfo { get; }
        int CycleNumber { get; }

        Reading ReadingByTube(int position);
    }

    public interface IMeltAcquireStep : IRunStep
    {
        string ChannelName { get; }
        AcquisitionNumberInfo AcquisitionNumberInfo { get; }
        double Temperature { get; }

        Reading ReadingByTube(int position);
    }

    public class AcquisitionNumberInfo
    {
        internal AcquisitionNumberInfo(int acquisitionNumber, int runEntryNumber)
        {
            AcquisitionNumber = acquisitionNumber;
            RunEntryNumber = runEntryNumber;
        }

        /// <summary>n for the n-th acquisition of the channel within its cycle (from 1).</summary>
        public int AcquisitionNumber { get; }

        /// <summary>The run entry index the acquisition was added with.</summary>
        public int RunEntryNumber { get; }
    }

    public class TemperatureLogEntry
    {
        internal TemperatureLogEntry(double chamberSensorTemperature, double ambientTemperature, double referenceTemperature, DateTime timestamp)
        {
            ChamberSensorTemperature = chamberSensorTemperature;
            AmbientTemperature = ambientTemperature;
            ReferenceTemperature = referenceTemperature;
            Timestamp = timestamp;
        }

        public double ChamberSensorTemperature { get; }
        public double AmbientTemperature { get; }
        public double ReferenceTemperature { get; }
        public DateTime Timestamp { get; }
    }
}

namespace RotorGene.RGQDeviceController.Engine.Foundation
{
    using RotorGene.RGQDeviceController.Engine;

    public class RunStructureExecEventArgs : EventArgs
    {
    }

    public class RunSubStructureExecEventArgs : EventArgs
    {
    }

    public class RunStepExecEventArgs : EventArgs
    {
        public RunStepExecEventArgs(IRunStep currentStep)
        {
            CurrentStep = currentStep;
        }

        public IRunStep CurrentStep { get; }
    }

    public class AcquisitionDoneEventArgs : EventArgs
    {
    }

    public class RunStructureExecFailureEventArgs : EventArgs
    {
    }

    public class OTVCalibrationDoneEventArgs : EventArgs
    {
    }
}
