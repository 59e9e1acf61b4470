// Stand-in for the host's transfer objects: what the screens show of a cycler, a tube, a curve and
// its points, and a run's summary.
using System;
using System.Collections.Generic;
using System.Windows;
using Ident.Infrastructure.Interfaces;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Experiments;
using Ident.ObjectModel.Instrument;

namespace Ident.Infrastructure.TransferObjects
{
    public class CyclerTO
    {
        public string SerialNumber { get; set; }

        public string CyclerName { get; set; }

        public int Position { get; set; }

        public bool IsActivated { get; set; }

        public InstrumentState CyclerState { get; set; }

        public CyclerType CyclerType { get; set; }

        public int DistributionChannel { get; set; }

        /// <summary>The name of the cycler's optical configuration.</summary>
        public string OpticalConfiguration { get; set; }

        public string VerificationComment { get; set; }

        public DateTime? NextVerification { get; set; }

        public static CyclerTO Create(InstrumentBase instrument)
        {
            return new CyclerTO
            {
                SerialNumber = instrument.SerialNumber,
                CyclerName = instrument.Name,
                Position = instrument.Position,
                IsActivated = instrument.IsActivated,
                VerificationComment = instrument.CalibrationInformation.CalibrationComment,
                NextVerification = instrument.CalibrationInformation.NextCalibration
            };
        }

        /// <summary>A free slot at the given position.</summary>
        public static CyclerTO CreateEmpty(int position)
        {
            return new CyclerTO { Position = position };
        }
    }

    public class TubeTO
    {
        public int TubePosition { get; set; }

        public string SampleId { get; set; }

        public string SampleType { get; set; }

        public string SampleTypeToolTip { get; set; }

        public string AssayProfileName { get; set; }

        public string AssayProfileNameShort { get; set; }

        public bool IsSelected { get; set; }

        public CurveColor TubeColor { get; set; }

        public CurveStyle TubeCurveStyle { get; set; }

        public UpstreamStatus CurrentStreamStatus { get; set; }

        /// <summary>Makes this a tube with no sample at the given position, labelled as empty.</summary>
        public void SetEmpty(int tubePosition, string emptyLabel)
        {
            TubePosition = tubePosition;
            SampleType = emptyLabel;
        }
    }

    /// <summary>Points drawn in a chart over an x range.</summary>
    public class ChartDataTO
    {
        public ChartDataTO(double xAxisMinimum, double xAxisMaximum, List<Point> measurementPoints)
        {
            XAxisMinimum = xAxisMinimum;
            XAxisMaximum = xAxisMaximum;
            MeasurementPoints = measurementPoints;
        }

        public double XAxisMinimum { get; }

        public double XAxisMaximum { get; }

        public List<Point> MeasurementPoints { get; }
    }

    /// <summary>The curve of one tube in one acquisition.</summary>
    public class CurveDataTO : ChartDataTO
    {
        public CurveDataTO(int tubePosition, AcquisitionSetupKey acquisitionSetupKey, double xAxisMinimum, double xAxisMaximum, List<Point> measurementPoints)
            : base(xAxisMinimum, xAxisMaximum, measurementPoints)
        {
            TubePosition = tubePosition;
            AcquisitionSetupKey = acquisitionSetupKey;
        }

        /// <summary>The curve of a tube with a sample; the sample's color, style and names are not kept.</summary>
        public CurveDataTO(int tubePosition, AcquisitionSetupKey acquisitionSetupKey, double xAxisMinimum, double xAxisMaximum, List<Point> measurementPoints,
            System.Windows.Media.Color color, CurveStyle curveStyle, string sampleId, string sampleType, string assayProfileName)
            : this(tubePosition, acquisitionSetupKey, xAxisMinimum, xAxisMaximum, measurementPoints)
        {
        }

        public int TubePosition { get; }

        public AcquisitionSetupKey AcquisitionSetupKey { get; }
    }

    /// <summary>One tube's reading of an acquisition, as a point of its curve.</summary>
    public class CurveValueTO
    {
        public CurveValueTO(int tubePosition, AcquisitionSetupKey acquisitionSetupKey, Point measurementPoint)
        {
            TubePosition = tubePosition;
            AcquisitionSetupKey = acquisitionSetupKey;
            MeasurementPoint = measurementPoint;
        }

        public int TubePosition { get; }

        public AcquisitionSetupKey AcquisitionSetupKey { get; }

        public Point MeasurementPoint { get; }
    }

    public class RunSummaryTO
    {
        public int ExperimentId { get; set; }

        public string ExperimentName { get; set; }

        public string ExperimentComment { get; set; }

        public string OperatorName { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime FinishTime { get; set; }

        public string CyclerName { get; set; }

        public string CyclerSerialNumber { get; set; }

        public string RunStatus { get; set; }

        public List<string> ExperimentWarnings { get; } = new List<string>();

        public List<string> ExperimentErrors { get; } = new List<string>();

        /// <summary>Each assay's profile name, version and mode.</summary>
        public List<string> UsedPlugins { get; } = new List<string>();
    }

    public class ExperimentSummaryTO
    {
        public string ExperimentName { get; set; }

        public string OperatorName { get; set; }

        public string InstrumentName { get; set; }

        public List<Assay> ExperimentAssays { get; } = new List<Assay>();
    }
}
