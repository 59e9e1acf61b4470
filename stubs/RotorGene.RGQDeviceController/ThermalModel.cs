// Stand-in for the thermal model data of the cycler driver RotorGene.RGQDeviceController: the rotor
// types the host hands the device, with their coefficient matrices and observation sets.
using System.Collections.Generic;

namespace RotorGene.RGQDeviceController.Device.ThermalModel
{
    /// <summary>A rotor type's thermal model.</summary>
    public class Rotor
    {
        public string Name { get; set; }
        public int WellCount { get; set; }
        public double RadiusAdjustment { get; set; }
        public double CalibrationAdjustment { get; set; }
        public SMatrix<double> AirCoeffModel { get; set; }
        public SMatrix<double> SampleCoeffModel { get; set; }
        public List<ObservationSet> ObservationSets { get; set; } = new List<ObservationSet>();
    }

    /// <summary>A sparse matrix: values keyed by attribute sets.</summary>
    public class SMatrix<T>
    {
        public List<SMatrixElement<T>> Elements { get; } = new List<SMatrixElement<T>>();
    }

    public class SMatrixElement<T>
    {
        public SMatrixElement(IDictionary<string, string> attributes, T value)
        {
            Attributes = attributes;
            Value = value;
        }

        public IDictionary<string, string> Attributes { get; }
        public T Value { get; }
    }

    /// <summary>Observations that apply to the listed thermal model versions.</summary>
    public class ObservationSet
    {
        public IList<int> ApplicableThermalModelVersions { get; } = new List<int>();
        public IList<Observation> Observations { get; } = new List<Observation>();

        public void AddApplicableThermalModelVersion(int version) => ApplicableThermalModelVersions.Add(version);
        public void AddObservation(Observation observation) => Observations.Add(observation);
    }

    public class Observation
    {
        public Observation(IDictionary<string, string> attributes)
        {
            Attributes = attributes;
        }

        public IDictionary<string, string> Attributes { get; }
        public string Input { get; set; }
        public double Multiplier { get; set; }
        public double CompensationFactor { get; set; }
        public double OffsetOvershoot { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
    }
}
