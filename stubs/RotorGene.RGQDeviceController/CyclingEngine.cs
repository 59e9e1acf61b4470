// Stand-in for the cycling engine of the cycler driver RotorGene.RGQDeviceController: it executes a
// run structure on the device in the background, on the device's time base, and raises the run's
// events in order, with the readings the device measures.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using RotorGene.RGQDeviceController.Common;
using RotorGene.RGQDeviceController.Common.Types;
using RotorGene.RGQDeviceController.Device.RGQ;
using RotorGene.RGQDeviceController.Engine.Foundation;
using RotorGene.RGQDeviceController.Engine.Run;

namespace RotorGene.RGQDeviceController.Engine.CyclingEngine
{
    /// <summary>
    /// Executes a run on a background thread after Start, which throws unless the engine is Idle.
    /// Each step's hold, gain search or acquisition passes device time through Wait, which blocks
    /// on the abort event for that time converted to wall-clock time by the cycler's TimeBase. An
    /// abort throws OperationCanceledException, so the run ends as Aborted; other exceptions end it
    /// as ExecutionFailure. RunComplete is raised after every outcome. The `timing` lock guards the
    /// elapsed time and the current wait, which TimeRemaining reads from other threads. The OTV run
    /// follows the same wait and abort path.
    /// </summary>
    public sealed class CyclingEngine : ICyclingEngine
    {
        /// <summary>The gain range a melt's gain optimisation may use.</summary>
        private const double GainLimit = 10;
        private static readonly TimeSpan OtvHoldTime = TimeSpan.FromSeconds(60);
        private readonly RotorGeneQ cycler;
        private readonly ManualResetEvent abortRequested = new ManualResetEvent(false);
        private readonly object timing = new object();
        private readonly Stopwatch waitClock = new Stopwatch();
        private TimeSpan elapsed;
        private TimeSpan waitLength;
        private DateTime startTime;
        private double temperature;
        private int cyclesDone;

        public CyclingEngine(IRealtimeCyclerDevice device, ILog log)
        {
            Device = device;
            cycler = (RotorGeneQ)device;
            Log = log;
        }

        public event EventHandler<RunStructureExecEventArgs> ProfileStarted;
        public event EventHandler<RunStructureExecEventArgs> ProfileComplete;
        public event EventHandler<RunSubStructureExecEventArgs> SubprofileStarted;
        public event EventHandler<RunSubStructureExecEventArgs> SubprofileComplete;
        public event EventHandler<RunStepExecEventArgs> StepStarted;
        public event EventHandler<RunStepExecEventArgs> StepComplete;
        public event EventHandler<AcquisitionDoneEventArgs> AcquisitionDone;
        public event Action<double> TargetTemperatureHit;
        public event Action RunComplete;
        public event EventHandler<RunStructureExecFailureEventArgs> RunExecFailure;
        public event Action Aborted;
        public event Action<ICyclingEngine> InitDone;
        public event Action CleanupDone;
        public event EventHandler<OTVCalibrationDoneEventArgs> OTVRunComplete;
        public event Action<bool> OTVCommitted;

        public IRealtimeCyclerDevice Device { get; }
        public ILog Log { get; }
        public Status State { get; private set; } = Status.Disconnected;
        public string SerialNumber => cycler.DeviceInfo.SerialNumber;
        public string UsedPortName => cycler.PortName;
        public string RotorType { get; set; }
        public int ReactionVolume { get; set; }
        public bool DeviceDisconnected { get; set; }
        public IRunStructure ExecutingRun { get; private set; }
        public TimeSpan EstimatedRunTime { get; private set; }

        /// <summary>The estimate less the device time passed, counted within the step under way too.</summary>
        public TimeSpan TimeRemaining
        {
            get
            {
                lock (timing)
                {
                    var passed = elapsed + TimeSpan.FromTicks(Math.Min(waitLength.Ticks, cycler.TimeBase.ToDeviceTime(waitClock.Elapsed).Ticks));
                    return passed < EstimatedRunTime ? EstimatedRunTime - passed : TimeSpan.Zero;
                }
            }
        }

        public void Initialize()
        {
            State = cycler.IsOpen && !DeviceDisconnected ? Status.Idle : Status.Disconnected;
            Log.Info($"Cycler {SerialNumber} on {UsedPortName} initialised: {State}.");
            InitDone?.Invoke(this);
        }

        public void Execute(IRunStructure runStructure)
        {
            var run = (RunStructure)runStructure;
            Start();
            run.ExecutionStatus = RunExecutionStatus.NotFinished;
            run.Log.Clear();
            ExecutingRun = run;
            EstimatedRunTime = run.EstimatedTime;
            cyclesDone = 0;
            cycler.RunCount++;
            Log.Info($"Run started on {SerialNumber}, estimated {EstimatedRunTime}.");
            new Thread(() => Perform(run)) { IsBackground = true, Name = "Run on " + SerialNumber }.Start();
        }

        public void Abort()
        {
            Log.Info($"Abort requested on {SerialNumber}.");
            abortRequested.Set();
        }

        public void Cleanup()
        {
            Log.Info($"Cleanup on {SerialNumber}.");
            CleanupDone?.Invoke();
        }

        /// <summary>Brings the block to each calibration point's applied temperature, then moves each applied temperature by the difference between required and measured.</summary>
        public void ExecuteOTVRun(double[] data)
        {
            var points = cycler.Otv;
            var complete = data.Length == points.Count;
            Start();
            new Thread(() =>
            {
                var committed = false;
                try
                {
                    foreach (var point in points)
                    {
                        Wait(RunStructure.RampTime(temperature, point.Item2) + OtvHoldTime);
                        temperature = point.Item2;
                    }

                    OTVRunComplete?.Invoke(this, new OTVCalibrationDoneEventArgs());
                    committed = complete;
                    if (committed)
                    {
                        cycler.Otv = points.Select((point, index) => Tuple.Create(point.Item1, Math.Round(point.Item2 + point.Item1 - data[index], 2))).ToList();
                    }
                }
                catch (OperationCanceledException)
                {
                }

                State = cycler.IsOpen ? Status.Idle : Status.Disconnected;
                OTVCommitted?.Invoke(committed);
            }) { IsBackground = true, Name = "OTV run on " + SerialNumber }.Start();
        }

        public void Dispose()
        {
            abortRequested.Set();
            cycler.IsOpen = false;
            State = Status.Disconnected;
            Log.Info($"Cycler {SerialNumber} released.");
        }

        private void Start()
        {
            if (State != Status.Idle)
            {
                throw new InvalidOperationException($"Cycler {SerialNumber} is {State}, not idle.");
            }

            abortRequested.Reset();
            lock (timing)
            {
                elapsed = TimeSpan.Zero;
            }

            startTime = DateTime.Now;
            temperature = RunStructure.AmbientTemperature;
            State = Status.Running;
        }

        private void Perform(RunStructure run)
        {
            try
            {
                if (!cycler.Rotors.Any(rotor => rotor.Name == RotorType))
                {
                    cycler.RaiseWarning(ErrorType.ThermalModelMissing);
                }

                ProfileStarted?.Invoke(this, new RunStructureExecEventArgs());
                foreach (var entry in run.Entries)
                {
                    if (entry is RunSubStructure sub)
                    {
                        Perform(run, sub);
                    }
                    else
                    {
                        Perform(run, entry);
                    }
                }

                ProfileComplete?.Invoke(this, new RunStructureExecEventArgs());
                Finish(run, RunExecutionStatus.SuccessfullyCompleted, Status.Idle);
            }
            catch (OperationCanceledException)
            {
                Finish(run, RunExecutionStatus.Aborted, Status.Idle);
                Aborted?.Invoke();
            }
            catch (Exception)
            {
                Finish(run, RunExecutionStatus.ExecutionFailure, Status.Error);
                RunExecFailure?.Invoke(this, new RunStructureExecFailureEventArgs());
            }

            RunComplete?.Invoke();
        }

        private void Perform(RunStructure run, RunSubStructure sub)
        {
            SubprofileStarted?.Invoke(this, new RunSubStructureExecEventArgs());
            foreach (var cycle in sub.Cycles)
            {
                foreach (var step in cycle)
                {
                    Perform(run, step);
                }

                if (sub.Amplifies)
                {
                    cyclesDone++;
                }
            }

            if (!sub.Amplifies)
            {
                Log.Info(sub.LedOff ? "Melt done, LED off." : "Melt done, LED kept on.");
            }

            SubprofileComplete?.Invoke(this, new RunSubStructureExecEventArgs());
        }

        private void Perform(RunStructure run, IRunStep step)
        {
            StepStarted?.Invoke(this, new RunStepExecEventArgs(step));
            switch (step)
            {
                case HoldStep hold:
                    cycler.CheckTemperature(hold.Temperature);
                    Wait(RunStructure.RampTime(temperature, hold.Temperature));
                    temperature = hold.Temperature;
                    TargetTemperatureHit?.Invoke(temperature);
                    Wait(hold.Duration);
                    break;
                case AutoGain autoGain:
                    Wait(RunStructure.GainSearchTime);
                    autoGain.Channel.Gain = FindGain(autoGain.Channel, autoGain.Tubes, autoGain.Target, autoGain.MinGain, autoGain.MaxGain);
                    break;
                case GainOptimization optimization:
                    Wait(RunStructure.GainSearchTime);
                    optimization.Channel.Gain = FindGain(optimization.Channel, optimization.Tubes, optimization.UpperLimit, -GainLimit, GainLimit);
                    break;
                case PCRAcquireStep acquisition:
                    // Read at the end of the cycle's steps: the product of this cycle counts.
                    Wait(RunStructure.AcquisitionTime);
                    acquisition.Measurement = Measurement(acquisition.Channel, cyclesDone + 1);
                    AcquisitionDone?.Invoke(this, new AcquisitionDoneEventArgs());
                    break;
                case MeltAcquireStep acquisition:
                    Wait(RunStructure.AcquisitionTime);
                    acquisition.Measurement = Measurement(acquisition.Channel, cyclesDone);
                    AcquisitionDone?.Invoke(this, new AcquisitionDoneEventArgs());
                    break;
            }

            lock (timing)
            {
                run.Log.Add(new TemperatureLogEntry(temperature, RunStructure.AmbientTemperature, temperature, startTime + elapsed));
            }

            StepComplete?.Invoke(this, new RunStepExecEventArgs(step));
        }

        /// <summary>The tube readings as the channel is now: its gain, the cycles run and the block temperature.</summary>
        private Func<int, double> Measurement(Channel channel, int cycles)
        {
            var gain = channel.Gain;
            var at = temperature;
            return tube => cycler.Measure(channel.Name, gain, tube, cycles, at);
        }

        /// <summary>The gain within [minGain, maxGain] at which the brightest of the tubes reads nearest the target.</summary>
        private double FindGain(Channel channel, IList<int> tubes, double target, double minGain, double maxGain)
        {
            if (tubes.Count == 0)
            {
                return channel.Gain;
            }

            double Brightest(double gain) => tubes.Max(tube => cycler.Measure(channel.Name, gain, tube, cyclesDone, temperature));
            if (Brightest(maxGain) <= target)
            {
                return maxGain;
            }

            if (Brightest(minGain) >= target)
            {
                return minGain;
            }

            double low = minGain, high = maxGain;
            for (var halving = 0; halving < 30; halving++)
            {
                var middle = (low + high) / 2;
                if (Brightest(middle) < target)
                {
                    low = middle;
                }
                else
                {
                    high = middle;
                }
            }

            return Math.Round(low, 2);
        }

        /// <summary>Lets the device time pass on the time base; an abort ends the wait and the run.</summary>
        private void Wait(TimeSpan deviceTime)
        {
            lock (timing)
            {
                waitLength = deviceTime;
                waitClock.Restart();
            }

            var aborted = abortRequested.WaitOne(cycler.TimeBase.ToWallClock(deviceTime));
            lock (timing)
            {
                elapsed += deviceTime;
                waitLength = TimeSpan.Zero;
            }

            if (aborted)
            {
                throw new OperationCanceledException();
            }
        }

        private void Finish(RunStructure run, RunExecutionStatus status, Status state)
        {
            run.ExecutionStatus = status;
            lock (timing)
            {
                elapsed = EstimatedRunTime;
            }

            State = cycler.IsOpen ? state : Status.Disconnected;
            Log.Info($"Run on {SerialNumber} ended: {status}.");
        }
    }
}
