// Stand-in for the host's experiment entities: an experiment with its assays, samples, targets and
// tubes, the acquired raw data of each tube, and the run's release.
using System;
using System.Collections.Generic;
using System.Linq;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Experiments.QIAsymphony.FourthLevel;
using Ident.ObjectModel.Experiments.QIAsymphony.SecondLevel;
using Ident.ObjectModel.Experiments.QIAsymphony.ThirdLevel;
using Ident.ObjectModel.Experiments.RunResult;
using Ident.ObjectModel.MethodHandling.Experiment;
using Ident.ObjectModel.Profiles;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Profiles.Assay.Run;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;

namespace Ident.ObjectModel.Experiments
{
    public class Experiment
    {
        /// <summary>Zero until the experiment is first saved.</summary>
        public int Id { get; set; }

        public string Name { get; set; }

        public string OperatorName { get; set; }

        public string InstrumentSerialNumber { get; set; }

        public DateTime CreationDate { get; set; }

        public string Comment { get; set; }

        public ExperimentStatus ExperimentStatus { get; set; }

        public ApplicationMode ApplicationMode { get; set; }

        public int ReactionVolume { get; set; }

        public string RotorTypeName { get; set; }

        public RunProfile MergedRunProfile { get; set; }

        public List<Assay> Assays { get; } = new List<Assay>();

        public List<Tube> Tubes { get; } = new List<Tube>();

        public List<string> Errors { get; } = new List<string>();

        public List<string> Warnings { get; } = new List<string>();

        public ExperimentRunResult RunResult { get; set; }

        public RunRelease RunRelease { get; set; }

        public string WorklistName { get; set; }

        public DateTime WorklistCreationDate { get; set; }

        public string WorklistCreatorName { get; set; }

        public DateTime WorklistLastModified { get; set; }

        public string WorklistLastModifiedBy { get; set; }

        public bool WorklistLocked { get; set; }

        public string WorklistSource { get; set; }

        public string ExternalOrderID { get; set; }

        public QIAsymphonyInformation QIAsymphonyInformation { get; set; }

        public Experiment DeepClone()
        {
            return DeepCopy.Of(this);
        }
    }

    public class Assay
    {
        public string ProfileName { get; set; }

        public string ProfileVersion { get; set; }

        public ApplicationMode ApplicationMode { get; set; }

        /// <summary>The key of the assay profile the assay runs with: its name, version and mode.</summary>
        public AssayProfileKey AssayProfileKey => new AssayProfileKey(ProfileName, ProfileVersion, ApplicationMode);

        public string RunOnPluginVersion { get; set; }

        public AssayKit AssayKit { get; set; }

        public bool AssayKitExpired { get; set; }

        public bool HasStripTubePattern { get; set; }

        public AssayReleaseStatus ReleaseStatus { get; set; }

        public List<Sample> Samples { get; } = new List<Sample>();
    }

    public class Sample
    {
        public string SampleId { get; set; }

        public string SampleProfileName { get; set; }

        public SampleType SampleType { get; set; }

        public ControlType ControlType { get; set; }

        public CurveVisualization CurveVisualization { get; set; }

        public string OrderComment { get; set; }

        public SampleRelease SampleRelease { get; set; }

        public UpstreamStatus UpstreamStatus { get; set; }

        public string SPBatchId { get; set; }

        public string KitRef { get; set; }

        public string ICKitRef { get; set; }

        public double ICConcentration { get; set; }

        public string ICConcentrationFormatted { get; set; }

        public string ICConcentrationUnit { get; set; }

        public List<Target> Targets { get; } = new List<Target>();

        public List<StateHistoryItemExperiment> StateHistoryItems { get; } = new List<StateHistoryItemExperiment>();

        /// <summary>The tube positions the sample's targets use, ascending.</summary>
        public List<int> GetTubePositionsOfSample()
        {
            return Targets.SelectMany(target => target.TubePositions).Distinct().OrderBy(position => position).ToList();
        }

        /// <summary>
        /// The positions of the sample's range (its profile's number of tubes from its first
        /// position on) that none of its targets uses.
        /// </summary>
        public List<int> GetEmptyTubePositionsOfSample(SampleProfile sampleProfile)
        {
            var used = GetTubePositionsOfSample();
            if (used.Count == 0) return new List<int>();
            return Enumerable.Range(used[0], sampleProfile.NumberOfTubes ?? used.Count).Except(used).ToList();
        }

        public string MapSampleOrControlTypeToString()
        {
            return SampleType == SampleType.Control ? ControlType.ToString() : SampleType.ToString();
        }
    }

    public class Target
    {
        public string TargetProfileName { get; set; }

        public double Concentration { get; set; }

        public List<int> TubePositions { get; } = new List<int>();
    }

    public class Tube
    {
        public int Position { get; set; }

        public List<Acquisition> Acquisitions { get; } = new List<Acquisition>();

        public Acquisition GetAcquisitionBySetupKey(AcquisitionSetupKey key)
        {
            return Acquisitions.FirstOrDefault(acquisition => Equals(acquisition.AcquisitionSetupKey, key));
        }
    }

    public class Acquisition
    {
        public AcquisitionSetupKey AcquisitionSetupKey { get; set; }

        public RawData RawData { get; set; }
    }

    public class RawData
    {
        public Curve Curve { get; set; }
    }

    public class Curve
    {
        public List<double> Data { get; } = new List<double>();
    }

    public class RunRelease
    {
        public RunReleaseStatus RunReleaseStatus { get; set; }

        public string UserId { get; set; }

        public DateTime DateofRelease { get; set; }
    }

    public class SampleRelease
    {
        public SampleReleaseStatus ReleaseStatus { get; set; }
    }

    /// <summary>What the QIAsymphony instruments reported about the samples of the experiment.</summary>
    public class QIAsymphonyInformation
    {
        public string QSASSerialNumber { get; set; }

        public string QIASymphonyAsResultFile { get; set; }

        public string SoftwareVersion { get; set; }

        public string QSOperatorName { get; set; }

        public string ProcessConfigurationProfile { get; set; }

        public DateTime StartOfAssaySetupRun { get; set; }

        public DateTime EndOfAssaySetupRun { get; set; }

        public IRalsatraObservableList<MessageExperiment> BatchTrackMessages { get; } = new RalsatraObservableList<MessageExperiment>();

        public ExperimentSamplePreparationTrack SamplePreparationTrack { get; set; }

        public List<SPLoadedKitExperiment> SPLoadedKitExperiments { get; } = new List<SPLoadedKitExperiment>();
    }
}

namespace Ident.ObjectModel.Experiments.RunResult
{
    /// <summary>The device's record of a run: temperatures, gains, melt temperatures and device data.</summary>
    public class ExperimentRunResult
    {
        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public string UserStartingRun { get; set; }

        public Curve TemperatureInside { get; set; }

        public Curve TemperatureOutside { get; set; }

        public Curve ReferenceTemperature { get; set; }

        public Curve Timestamp { get; set; }

        /// <summary>One curve of temperatures per melt entry, in entry order.</summary>
        public List<Curve> MeltTemperatures { get; } = new List<Curve>();

        public List<ResultChannelGain> ResultChannelGains { get; } = new List<ResultChannelGain>();

        public List<string> HeatingCooling { get; } = new List<string>();

        public List<double> CalibratedTemperatures { get; } = new List<double>();

        public int RotorCalibratingValueGlobal { get; set; }

        public int MachineRunCount { get; set; }

        public string ProgramVersion { get; set; }

        public string MachineVersion { get; set; }

        public int DistributionChannel { get; set; }

        public int OpticValue { get; set; }
    }

    public class ResultChannelGain
    {
        public string ChannelName { get; set; }

        public double CalculatedGain { get; set; }
    }
}

namespace Ident.ObjectModel.MethodHandling.Experiment
{
    /// <summary>The reagent kit an assay is run with.</summary>
    public class AssayKit
    {
        public DateTime ExpiryDate { get; set; }
    }
}
