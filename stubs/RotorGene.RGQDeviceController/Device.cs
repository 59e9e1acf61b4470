// Stand-in for the device part of the cycler driver RotorGene.RGQDeviceController: the optics
// description, the Rotor-Gene Q instrument on a serial port, and its simulator, which computes
// the fluorescence of every tube from the tube, the channel, the cycles run and the temperature.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RotorGene.RGQDeviceController.Common;
using RotorGene.RGQDeviceController.Device.ThermalModel;

namespace RotorGene.RGQDeviceController.Device
{
    public class Source
    {
        public Source(int position, string name)
        {
            Position = position;
            Name = name;
        }

        public int Position { get; }
        public string Name { get; }
    }

    public class Detector
    {
        public Detector(int position, string name)
        {
            Position = position;
            Name = name;
        }

        public int Position { get; }
        public string Name { get; }
    }

    /// <summary>The sources and detectors an instrument's optics model has.</summary>
    public class OpticsConfiguration
    {
        public int ModelId { get; set; }
        public string ModelDescription { get; set; }
        public List<Source> Sources { get; } = new List<Source>();
        public List<Detector> Detectors { get; } = new List<Detector>();
        public IEnumerable<string> SourceNames => Sources.Select(source => source.Name);
        public IEnumerable<string> DetectorNames => Detectors.Select(detector => detector.Name);

        public Source SourceByName(string name) => Sources.FirstOrDefault(source => source.Name == name);
        public Detector DetectorByName(string name) => Detectors.FirstOrDefault(detector => detector.Name == name);
    }
}

namespace RotorGene.RGQDeviceController.Device.RGQ
{
    /// <summary>The Rotor-Gene Q instrument, reached through a serial port.</summary>
    public class RotorGeneQ : IRealtimeCyclerDevice
    {
        internal const double MinTemperature = 20;
        internal const double MaxTemperature = 100;
        private readonly Dictionary<string, double> calibratedShoots = new Dictionary<string, double>();

        /// <summary>Opens the instrument on the port. This driver has no serial transport, so no instrument answers on any port.</summary>
        public RotorGeneQ(string portName, ILog log)
            : this(log)
        {
            PortName = portName;
            Log.Info($"Opening the instrument on port {portName}.");
            throw new IOException($"The port '{portName}' cannot be opened: no instrument answers on it.");
        }

        private protected RotorGeneQ(ILog log)
        {
            Log = log;
        }

        public event EventHandler<MachineErrorEventArgs> MachineWarningEvent;
        public event EventHandler<MachineErrorEventArgs> MachineErrorEvent;

        public TimeBase TimeBase { get; } = new TimeBase();
        public IList<Rotor> Rotors { get; } = new List<Rotor>();
        public DeviceInformation DeviceInfo { get; } = new DeviceInformation();
        public IEnumerable<KeyValuePair<string, double>> CalibratedShoots => calibratedShoots;
        public OpticsConfiguration OpticsConfiguration { get; private set; }
        public IEnumerable<Tuple<double, double>> OTVCalibration => Otv;
        public int RotorCalibrationPosition { get; private protected set; }
        internal ILog Log { get; }
        internal string PortName { get; private protected set; }
        internal bool IsOpen { get; set; }
        internal int RunCount { get; set; }
        internal List<Tuple<double, double>> Otv { get; set; } = new List<Tuple<double, double>>();

        public void AddCalibratedShoot(string name, double position) => calibratedShoots[name] = position;
        public void SetOpticalConfiguration(OpticsConfiguration configuration) => OpticsConfiguration = configuration;
        public int GetRunCount() => RunCount;
        internal void RaiseWarning(ErrorType warning) => MachineWarningEvent?.Invoke(this, new MachineErrorEventArgs(warning));

        /// <summary>Fails, with a machine error, for a temperature the block cannot reach.</summary>
        internal void CheckTemperature(double temperature)
        {
            if (temperature < MinTemperature || temperature > MaxTemperature)
            {
                MachineErrorEvent?.Invoke(this, new MachineErrorEventArgs(ErrorType.TemperatureOutOfRange));
                throw new InvalidOperationException($"{temperature} °C is outside the block's range of {MinTemperature} to {MaxTemperature} °C.");
            }
        }

        /// <summary>Fluorescence of a tube (1-based position) in a channel at a gain, after the given number of cycles, at a temperature.</summary>
        internal virtual double Measure(string channel, double gain, int tube, int cycles, double temperature)
        {
            throw new IOException($"No instrument answers on port {PortName}.");
        }
    }
}

namespace RotorGene.RGQDeviceController.Device.Mock
{
    using RotorGene.RGQDeviceController.Device.RGQ;

    /// <summary>
    /// A Rotor-Gene Q that opens no port. Its tubes hold a sample each whose traits (background,
    /// threshold cycle, plateau, melting point, or no target at all) follow from the tube position
    /// and the channel name, so the same inputs always read the same.
    /// </summary>
    public class Simulator : RotorGeneQ
    {
        private const double NegativeShare = 0.15;

        public Simulator(ILog log)
            : base(log)
        {
            // The host scopes the logger it hands over by the port name the simulator stands on.
            PortName = log.PortName ?? log.InstrumentScopeIdentifier;
            IsOpen = true;
            DeviceInfo.FirmwareVersionMajor = 2;
            DeviceInfo.FirmwareVersionMinor = 6;
            DeviceInfo.FirmwareVersionBuild = 75;
            DeviceInfo.SerialNumber = "SIMU0001";
            DeviceInfo.OpticsConfigurationKey = 1;
            DeviceInfo.DistributionChannel = 1;
            RotorCalibrationPosition = 1372;
            Otv = new List<Tuple<double, double>> { Tuple.Create(55.0, 55.2), Tuple.Create(72.0, 72.3), Tuple.Create(95.0, 95.5) };
        }

        public void SetSerialNumber(string serialNumber) => DeviceInfo.SerialNumber = serialNumber;
        public void SetOpticsKey(int opticsKey) => DeviceInfo.OpticsConfigurationKey = opticsKey;
        public void SetDistributionChannel(int distributionChannel) => DeviceInfo.DistributionChannel = distributionChannel;

        internal override double Measure(string channel, double gain, int tube, int cycles, double temperature)
        {
            double Trait(int salt) => Hash(channel, tube, salt);

            // The dye's background fades as the block warms.
            var background = 0.8 + (1.2 * Trait(1));
            var reading = background * (1 - (0.004 * (temperature - 25)));

            // Product grows logistically around the threshold cycle and fluoresces while it is
            // double-stranded, i.e. below its melting point.
            var plateau = Trait(2) < NegativeShare ? 0 : background * (3 + (6 * Trait(3)));
            var thresholdCycle = 16 + (14 * Trait(4));
            var meltingPoint = 76 + (10 * Trait(5));
            reading += plateau / (1 + Math.Exp((thresholdCycle - cycles) / 1.5)) / (1 + Math.Exp((temperature - meltingPoint) / 0.8));

            var noise = 1 + (0.01 * (Hash(channel, tube, 7 + (31 * cycles) + (1009 * (int)Math.Round(temperature * 10))) - 0.5));
            return Math.Min(100, reading * noise * Math.Pow(10, gain / 10));
        }

        /// <summary>A number in [0, 1) that depends only on the inputs.</summary>
        private static double Hash(string channel, int tube, int salt)
        {
            unchecked
            {
                var hash = 2166136261u;
                foreach (var character in channel + "/" + tube + "/" + salt)
                {
                    hash = (hash ^ character) * 16777619u;
                }

                hash ^= hash >> 15;
                hash *= 0x2c1b3c6du;
                hash ^= hash >> 12;
                hash *= 0x297a2d39u;
                hash ^= hash >> 15;
                return hash / 4294967296.0;
            }
        }
    }
}
