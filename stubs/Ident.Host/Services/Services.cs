// Stand-in for the host's services: master data, system constants, settings, the audit trail, the
// merge of the assays' run profiles, analysis, the application id, clock, dispatcher, security
// configuration and the logger facade. Each keeps what it is given and answers from it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.ApplicationSettings;
using Ident.Infrastructure.Services;
using Ident.ObjectModel.ApplicationSettings;
using Ident.ObjectModel.AuditTrail;
using Ident.ObjectModel.Experiments;
using Ident.ObjectModel.Instrument;
using Ident.ObjectModel.Profiles;
using Ident.ObjectModel.Profiles.Assay.Run;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Utility;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ralsatra.ApplicationFramework.Internationalization;

namespace Ident.Host
{
    public class MasterDataService : IMasterDataService
    {
        private readonly List<RotorType> rotorTypes = new List<RotorType>();
        private readonly List<(FirmwareVersion Firmware, ShootLocation Location)> shootLocations = new List<(FirmwareVersion, ShootLocation)>();

        public IEnumerable<string> AllRotorTypeNames => rotorTypes.Select(rotorType => rotorType.Name).ToList();

        public void AddRotorType(RotorType rotorType)
        {
            rotorTypes.Add(rotorType);
        }

        public void AddShootLocation(FirmwareVersion firmware, ShootLocation location)
        {
            shootLocations.Add((firmware, location));
        }

        public RotorType GetRotorTypeByName(string name)
        {
            return rotorTypes.FirstOrDefault(rotorType => rotorType.Name == name);
        }

        public IEnumerable<ShootLocation> GetShootLocationByFirmware(int major, int minor, int build)
        {
            return shootLocations.Where(entry => entry.Firmware.Major == major && entry.Firmware.Minor == minor && entry.Firmware.Build == build)
                .Select(entry => entry.Location).ToList();
        }
    }

    /// <summary>The host's constants, with values a test may change.</summary>
    public class SystemConstantsService : ISystemConstantsService
    {
        public string DeviceTypePattern { get; set; } = "FTDIBUS";

        /// <summary>No device number counts as MDx until the range is set (the lower bound is above the upper).</summary>
        public int LowerMDxDeviceNumber { get; set; } = 1;

        public int UpperMDxDeviceNumber { get; set; }

        public int MaximumNumberOfActivatedInstruments { get; set; } = 4;

        public int CyclerVerificationCheckFrequency { get; set; } = 60000;

        public string Rotor72WellTypeName { get; set; } = "72-Well Rotor";
    }

    /// <summary>The system settings, kept as the entities the host stores them in.</summary>
    public class SettingsManager : ISettingsManager, ISystemSettingsRepository, IFinishRunSettingsService
    {
        public FinishRunSystemSettings FinishRunSystemSettings { get; } = new FinishRunSystemSettings();

        public WorklistSystemSettings WorklistSystemSettings { get; } = new WorklistSystemSettings();

        public SystemSettings SystemSettings { get; } = new SystemSettings();

        public bool UserMustReleaseRun => FinishRunSystemSettings.UserMustReleaseRun;

        public FinishRunSystemSettings GetFinishRunSystemSettings() => FinishRunSystemSettings;

        public WorklistSystemSettings GetWorklistSystemSettings() => WorklistSystemSettings;

        public SystemSettings GetSystemSettingsByCalibrationSettingsPrefetched() => SystemSettings;
    }

    public class AuditTrailEntry
    {
        public RalsatraMessageBase Message { get; set; }

        public int? ExperimentId { get; set; }

        public bool IsNotificationRequired { get; set; }
    }

    /// <summary>Keeps the entries.</summary>
    public class AuditTrailLogger : IIdentAuditTrailLogger
    {
        private readonly List<AuditTrailEntry> entries = new List<AuditTrailEntry>();

        public List<AuditTrailEntry> Entries
        {
            get { lock (entries) return new List<AuditTrailEntry>(entries); }
        }

        public void Log(AuditTrailContext context, RalsatraMessageBase message)
        {
            Add(message, null, false);
        }

        public void Log(AuditTrailContext context, RalsatraMessageBase message, Experiment experiment, bool isNotificationRequired = false)
        {
            Add(message, experiment.Id, isNotificationRequired);
        }

        public void Log(string userName, AuditTrailContext context, RalsatraMessageBase message, Experiment experiment)
        {
            Add(message, experiment.Id, false);
        }

        public void Log(AuditTrailContext context, RalsatraMessageBase message, int experimentId, string experimentName, bool isNotificationRequired)
        {
            Add(message, experimentId, isNotificationRequired);
        }

        private void Add(RalsatraMessageBase message, int? experimentId, bool isNotificationRequired)
        {
            var entry = new AuditTrailEntry
            {
                Message = message,
                ExperimentId = experimentId,
                IsNotificationRequired = isNotificationRequired
            };
            lock (entries) entries.Add(entry);
        }
    }

    /// <summary>
    /// Merges by taking a copy of the first assay profile's run profile and adding the channel
    /// setups of the others that it lacks; the real check of the entries' compatibility is not rebuilt.
    /// </summary>
    public class RunProfileCompatibilityCheckService : IRunProfileCompatibilityCheckService
    {
        private readonly IAssayProfileRepository assayProfileRepository;

        public RunProfileCompatibilityCheckService(IAssayProfileRepository assayProfileRepository)
        {
            this.assayProfileRepository = assayProfileRepository;
        }

        public RunProfile MergeRunProfilesOfAssayProfiles(IEnumerable<AssayProfileKey> assayProfileKeys)
        {
            RunProfile merged = null;
            foreach (var key in assayProfileKeys)
            {
                var runProfile = assayProfileRepository.GetByNameVersionAndMode(key).DeepCloneWithoutPersistenceInformation().RunProfile;
                if (merged == null)
                {
                    merged = runProfile;
                    continue;
                }

                merged.ChannelSetups.AddRange(runProfile.ChannelSetups.Where(setup => merged.ChannelSetups.All(known => known.Name != setup.Name)));
            }

            return merged;
        }
    }

    /// <summary>Records each analysis it is asked for; the plugins' algorithms are not rebuilt.</summary>
    public class AnalysisService : IAnalysisService
    {
        public List<(Experiment Experiment, Assay Assay)> Analyses { get; } = new List<(Experiment, Assay)>();

        public void Analyze(Assay assay, Experiment experiment)
        {
            lock (Analyses) Analyses.Add((experiment, assay));
        }
    }

    public class ApplicationIdService : IApplicationIdService
    {
        private readonly string applicationId = Guid.NewGuid().ToString();

        public string GetApplicationId() => applicationId;
    }

    /// <summary>The system clock, or the time a test fixes.</summary>
    public class Clock : IDateTime
    {
        public DateTime? FixedNow { get; set; }

        public DateTime Now => FixedNow ?? DateTime.Now;
    }

    /// <summary>There is no UI thread in this host: work is run at once on the calling thread.</summary>
    public class ImmediateDispatcher : IDispatcher, IComponentDispatcher
    {
        public void BeginInvoke(Delegate method, params object[] arguments)
        {
            method.DynamicInvoke(arguments);
        }
    }

    /// <summary>Names the running program, by default after the process's entry assembly.</summary>
    public class SecurityConfiguration : ISecurityConfiguration
    {
        public string ApplicationName { get; set; } = Assembly.GetEntryAssembly()?.GetName().Name;

        public string ApplicationVersion { get; set; } = Assembly.GetEntryAssembly()?.GetName().Version.ToString();
    }

    public class ConsoleLoggerFacade : IRalsatraLoggerFacade
    {
        /// <summary>Messages below this level are not written.</summary>
        public RalsatraLogLevel MinimumLevel { get; set; }

        public void Log(RalsatraLogLevel level, RalsatraLogCategory category, RalsatraMessageBase message)
        {
            if (level >= MinimumLevel) Console.WriteLine("{0} {1}: {2}", level, category, message);
        }

        public void Log(RalsatraLogCategory category, Exception exception)
        {
            Console.WriteLine("{0} {1}: {2}: {3}", RalsatraLogLevel.Error, category, exception.GetType().Name, exception.Message);
        }
    }
}
