// Stand-in for the host's service contracts: system constants, master data, settings, the audit
// trail, the run profile merge, analysis, the application id, and the plugins' services.
using System.Collections.Generic;
using Ident.ObjectModel;
using Ident.ObjectModel.ApplicationSettings;
using Ident.ObjectModel.AuditTrail;
using Ident.ObjectModel.Experiments;
using Ident.ObjectModel.Instrument;
using Ident.ObjectModel.Profiles;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Profiles.Assay.Run;
using Ralsatra.ApplicationFramework.Internationalization;

namespace Ident.Infrastructure.Services
{
    public interface ISystemConstantsService
    {
        /// <summary>Part of the Plug and Play device id of a cycler's USB serial port.</summary>
        string DeviceTypePattern { get; }

        /// <summary>The range of device numbers (a serial number's digits) of MDx cyclers.</summary>
        int LowerMDxDeviceNumber { get; }

        int UpperMDxDeviceNumber { get; }

        int MaximumNumberOfActivatedInstruments { get; }

        /// <summary>The verification heartbeat's period, in milliseconds.</summary>
        int CyclerVerificationCheckFrequency { get; }

        string Rotor72WellTypeName { get; }
    }

    public interface IMasterDataService
    {
        IEnumerable<string> AllRotorTypeNames { get; }

        RotorType GetRotorTypeByName(string name);

        /// <summary>The calibrated shoot locations of the given firmware version.</summary>
        IEnumerable<ShootLocation> GetShootLocationByFirmware(int major, int minor, int build);
    }

    public interface ISettingsManager
    {
        FinishRunSystemSettings GetFinishRunSystemSettings();

        WorklistSystemSettings GetWorklistSystemSettings();
    }

    /// <summary>Writes who did what to the audit trail.</summary>
    public interface IIdentAuditTrailLogger
    {
        void Log(AuditTrailContext context, RalsatraMessageBase message);

        void Log(AuditTrailContext context, RalsatraMessageBase message, Experiment experiment, bool isNotificationRequired = false);

        void Log(string userName, AuditTrailContext context, RalsatraMessageBase message, Experiment experiment);

        void Log(AuditTrailContext context, RalsatraMessageBase message, int experimentId, string experimentName, bool isNotificationRequired);
    }

    public interface IRunProfileCompatibilityCheckService
    {
        /// <summary>One run profile that runs the assays of all the given assay profiles together.</summary>
        RunProfile MergeRunProfilesOfAssayProfiles(IEnumerable<AssayProfileKey> assayProfileKeys);
    }

    /// <summary>Analyses the acquired data of an experiment's assay with the assay's plugin.</summary>
    public interface IAnalysisService
    {
        void Analyze(Assay assay, Experiment experiment);
    }

    public interface IApplicationIdService
    {
        /// <summary>The id of this installation of the application.</summary>
        string GetApplicationId();
    }
}

namespace Ident.Infrastructure.Interfaces.ApplicationSettings
{
    public interface IFinishRunSettingsService
    {
        bool UserMustReleaseRun { get; }
    }
}

namespace Ident.Infrastructure.Interfaces.Plugins
{
    /// <summary>A plugin's setup of the run data of an assay before the run starts.</summary>
    public interface IPluginRunDataSetupService
    {
        void FillAssayRunData(Assay assay, string instrumentSerialNumber);
    }

    public interface IPluginBehaviorService
    {
        bool IsCurveVisualizationSupported { get; }
    }

    /// <summary>Hands a plugin the data of a cycler it may reuse across runs.</summary>
    public interface IPluginUpdateReusableDataService
    {
        void UpdateReusableData(string instrumentSerialNumber, IList<OTVPoint> otvPoints);
    }
}

namespace Ident.Infrastructure.Interfaces.Plugins.ReusableResults
{
    /// <summary>A plugin's assessment of the reusable data an experiment's assay relies on.</summary>
    public interface IPluginReusableDataService
    {
        IEnumerable<RalsatraMessage> GetReusableDataAssessmentMessages(AssayProfile assayProfile, Experiment experiment, string instrumentSerialNumber);
    }
}
