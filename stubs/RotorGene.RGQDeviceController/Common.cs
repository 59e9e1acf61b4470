// Stand-in for the common part of the cycler driver RotorGene.RGQDeviceController: the logging
// contract, device states and errors, the device clock, the device contract and its identity data,
// and the optical channel with its readings.
using System;
using System.Collections.Generic;
using RotorGene.RGQDeviceController.Device;
using RotorGene.RGQDeviceController.Device.ThermalModel;

namespace RotorGene.RGQDeviceController.Common
{
    /// <summary>The log the driver writes to; the host implements it.</summary>
    public interface ILog
    {
        string InstrumentScopeIdentifier { get; set; }
        string PortName { get; set; }

        void Info(object message);
    }

    /// <summary>State of a cycling engine and its device.</summary>
    public enum Status
    {
        Disconnected,
        Idle,
        Running,
        Error
    }

    /// <summary>Errors and warnings a cycler reports.</summary>
    public enum ErrorType
    {
        FanStartupFailure,
        TemperatureOutOfRange,
        ThermalModelMissing
    }

    public class MachineErrorEventArgs : EventArgs
    {
        public MachineErrorEventArgs(ErrorType error)
        {
            Error = error;
        }

        public ErrorType Error { get; }
    }

    /// <summary>The device clock: device time runs Scale times faster than wall-clock time.</summary>
    public class TimeBase
    {
        public int Scale { get; set; } = 1;

        internal TimeSpan ToWallClock(TimeSpan deviceTime) => TimeSpan.FromTicks(deviceTime.Ticks / Math.Max(1, Scale));
        internal TimeSpan ToDeviceTime(TimeSpan wallClock) => TimeSpan.FromTicks(wallClock.Ticks * Math.Max(1, Scale));
    }

    /// <summary>What a cycler tells about itself when it is opened.</summary>
    public class DeviceInformation
    {
        public int FirmwareVersionMajor { get; internal set; }
        public int FirmwareVersionMinor { get; internal set; }
        public int FirmwareVersionBuild { get; internal set; }
        public int OpticsConfigurationKey { get; internal set; }
        public int DistributionChannel { get; internal set; }
        internal string SerialNumber { get; set; }
    }

    /// <summary>A real-time PCR cycler as the engine and the host see it.</summary>
    public interface IRealtimeCyclerDevice
    {
        event EventHandler<MachineErrorEventArgs> MachineWarningEvent;
        event EventHandler<MachineErrorEventArgs> MachineErrorEvent;

        /// <summary>Thermal models of the rotors the device may carry; a run uses the one named by the engine's RotorType.</summary>
        IList<Rotor> Rotors { get; }
        DeviceInformation DeviceInfo { get; }
        IEnumerable<KeyValuePair<string, double>> CalibratedShoots { get; }
        OpticsConfiguration OpticsConfiguration { get; }

        /// <summary>Optical temperature verification pairs: (required temperature, applied temperature).</summary>
        IEnumerable<Tuple<double, double>> OTVCalibration { get; }
        int RotorCalibrationPosition { get; }

        void AddCalibratedShoot(string name, double position);
        void SetOpticalConfiguration(OpticsConfiguration configuration);
        int GetRunCount();
    }
}

namespace RotorGene.RGQDeviceController.Common.Types
{
    /// <summary>An optical channel, made of a source and a detector, read at a gain.</summary>
    public class Channel
    {
        public Channel(string name, Source source, Detector detector)
        {
            Name = name;
        }

        public string Name { get; }
        public double Gain { get; set; }
    }

    /// <summary>One tube's reading of an acquisition.</summary>
    public class Reading
    {
        private Reading(double fluorescence)
        {
            Fluorescence = fluorescence;
        }

        public double Fluorescence { get; }

        /// <summary>Reads a tube (1-based rotor position) through the measurement an acquisition took.</summary>
        internal static Reading Take(Func<int, double> measurement, int position)
        {
            if (measurement == null)
            {
                throw new InvalidOperationException("The step has not acquired yet.");
            }

            if (position < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(position), position, "Rotor positions start at 1.");
            }

            return new Reading(measurement(position));
        }
    }
}
