// Stand-in for the host's worklist entities: the planned run, its assays, samples, targets and
// tubes, and the QIAsymphony records imported with it.
using System;
using System.Collections.Generic;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.MethodHandling.Experiment;
using Ident.ObjectModel.Profiles;
using Ident.ObjectModel.Worklists.WorklistImportExport.QIAsymphony.FourthLevel;
using Ident.ObjectModel.Worklists.WorklistImportExport.QIAsymphony.ThirdLevel;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;

namespace Ident.ObjectModel.Worklists
{
    public class Worklist
    {
        public string Name { get; set; }

        public ApplicationMode ApplicationMode { get; set; }

        public int ReactionVolume { get; set; }

        public string RotorTypeName { get; set; }

        public DateTime CreationDate { get; set; }

        public string CreatorName { get; set; }

        public DateTime LastModifiedDate { get; set; }

        public string LastModifierName { get; set; }

        public bool IsLocked { get; set; }

        public string Source { get; set; }

        public string ExternalOrderID { get; set; }

        public List<WorklistAssay> WorklistAssays { get; } = new List<WorklistAssay>();

        public List<WorklistTube> WorklistTubes { get; } = new List<WorklistTube>();

        public string QSASSerialNumber { get; set; }

        public string QIASymphonyAsResultFile { get; set; }

        public string SoftwareVersion { get; set; }

        public string QSOperatorName { get; set; }

        public string ProcessConfigurationProfile { get; set; }

        public DateTime StartOfAssaySetupRun { get; set; }

        public DateTime EndOfAssaySetupRun { get; set; }

        public IRalsatraObservableList<QIAsymphonyMessage> Messages { get; } = new RalsatraObservableList<QIAsymphonyMessage>();

        public string SPDeviceSerial { get; set; }

        public string SamplePrepTimeZone { get; set; }

        public List<SamplePrepBatch> SamplePrepBatches { get; } = new List<SamplePrepBatch>();

        public List<SamplePrepLoadedKit> SamplePrepLoadedKits { get; } = new List<SamplePrepLoadedKit>();
    }

    public class WorklistAssay
    {
        public string AssayProfileName { get; set; }

        public string AssayProfileVersion { get; set; }

        public ApplicationMode ApplicationMode { get; set; }

        /// <summary>The key of the assay profile: its name, version and mode.</summary>
        public AssayProfileKey AssayProfileKey => new AssayProfileKey(AssayProfileName, AssayProfileVersion, ApplicationMode);

        public AssayKit AssayKit { get; set; } = new AssayKit();

        public bool HasStripTubePattern { get; set; }

        public List<WorklistSample> WorklistSamples { get; } = new List<WorklistSample>();
    }

    public class WorklistSample
    {
        public string SampleId { get; set; }

        public string SampleProfileName { get; set; }

        public SampleType SampleType { get; set; }

        public ControlType ControlType { get; set; }

        public CurveVisualization CurveVisualization { get; set; } = new CurveVisualization();

        public string OrderComment { get; set; }

        public UpstreamStatus UpstreamStatus { get; set; }

        public string SPBatchId { get; set; }

        public string KitRef { get; set; }

        public string ICKitRef { get; set; }

        public double ICConcentration { get; set; }

        public string ICConcentrationFormatted { get; set; }

        public string ICConcentrationUnit { get; set; }

        public List<WorklistTarget> WorklistTargets { get; } = new List<WorklistTarget>();

        public List<QIAsymphonyStateHistoryItem> StateHistoryItems { get; } = new List<QIAsymphonyStateHistoryItem>();
    }

    public class WorklistTarget
    {
        public string TargetProfileName { get; set; }

        public double Concentration { get; set; }

        public List<int> TubePositions { get; } = new List<int>();
    }

    public class WorklistTube
    {
        public int Position { get; set; }
    }
}
