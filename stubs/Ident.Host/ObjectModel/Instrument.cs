// Stand-in for the host's instrument entities: registered cyclers with their calibration, the rotor
// types with their thermal model, optical configurations, firmware versions, calibrated shoot
// locations and optical temperature verification points.
using System;
using System.Collections.Generic;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Instrument.Rotor;

namespace Ident.ObjectModel
{
    /// <summary>An optical temperature verification point: the temperature asked for and the one applied.</summary>
    public class OTVPoint
    {
        public double Required { get; set; }

        public double Applied { get; set; }
    }
}

namespace Ident.ObjectModel.Instrument
{
    public enum CalibrationStatus
    {
        Unverified,
        ValidCalibration
    }

    public abstract class InstrumentBase
    {
        public string SerialNumber { get; set; }

        public string Name { get; set; }

        public string Port { get; set; }

        public bool IsActivated { get; set; }

        /// <summary>The slot the instrument is shown in; 0 when it has none.</summary>
        public int Position { get; set; }

        /// <summary>The installation the instrument was registered by.</summary>
        public string ApplicationId { get; set; }

        public int OpticalConfigurationId { get; set; }

        public CalibrationInformation CalibrationInformation { get; set; } = new CalibrationInformation();
    }

    public class Cycler : InstrumentBase
    {
        public CyclerType CyclerType { get; set; }

        public int DistributionChannel { get; set; }
    }

    /// <summary>A cycler the host knows as one of the earlier MDx models.</summary>
    public class LegacyMDxCycler
    {
        public string SerialNumber { get; set; }
    }

    public class CalibrationInformation
    {
        public CalibrationStatus CalibrationStatus { get; set; }

        public string CalibrationComment { get; set; }

        public DateTime? NextCalibration { get; set; }
    }

    public class RotorType
    {
        public string Name { get; set; }

        public int NumberOfTubes { get; set; }

        public double RotorRadiusAdjustment { get; set; }

        public double RotorCalibrationAdjustment { get; set; }

        public List<ThermalCoefficient> ThermalCoefficients { get; } = new List<ThermalCoefficient>();

        public List<ObservationSet> ObservationSets { get; } = new List<ObservationSet>();
    }

    public class OpticalConfiguration
    {
        /// <summary>The optics key the device reports.</summary>
        public int OpticalId { get; set; }

        public string Name { get; set; }

        public List<OpticalEmittor> Emittors { get; } = new List<OpticalEmittor>();

        public List<OpticalDetector> Detectors { get; } = new List<OpticalDetector>();
    }

    public class OpticalEmittor
    {
        public int Position { get; set; }

        public string Name { get; set; }
    }

    public class OpticalDetector
    {
        public int Position { get; set; }

        public string Name { get; set; }
    }

    public class FirmwareVersion
    {
        public int Major { get; set; }

        public int Minor { get; set; }

        public int Build { get; set; }
    }

    /// <summary>A calibrated position on the rotor the device can aim at.</summary>
    public class ShootLocation
    {
        public string Name { get; set; }

        public double Position { get; set; }
    }
}

namespace Ident.ObjectModel.Instrument.Rotor
{
    /// <summary>The thermal state a coefficient or observation applies to.</summary>
    public enum ThermalType
    {
        Transition,
        OilFeedback
    }

    public enum CoefficientType
    {
        /// <summary>A coefficient of the air model.</summary>
        HeatBalance,

        /// <summary>A coefficient of the sample model.</summary>
        HeatFlow
    }

    public class ThermalCoefficient
    {
        public CoefficientType CoefficientType { get; set; }

        public ThermalType ThermalType { get; set; }

        public double Volume { get; set; }

        public double Coefficient { get; set; }
    }

    /// <summary>Observations that apply to the listed thermal model versions.</summary>
    public class ObservationSet
    {
        public List<int> ThermalVersions { get; } = new List<int>();

        public List<Observation> Observations { get; } = new List<Observation>();
    }

    public class Observation
    {
        public ThermalType ThermalType { get; set; }

        public double Volume { get; set; }

        public double Oil { get; set; }

        public double Transition { get; set; }

        public ThermalInput Input { get; set; }

        public double Multiplier { get; set; }

        public double CompensationFactor { get; set; }

        public double OffsetOvershoot { get; set; }

        public double Minimum { get; set; }

        public double Maximum { get; set; }
    }

    /// <summary>The sensor value an observation reads.</summary>
    public class ThermalInput
    {
        public string Name { get; set; }
    }
}
