// Stand-in for the host's settings, audit trail and plugin entities: the system settings the run
// reads, the audit trail's contexts, and the key of an analysis plugin.
namespace Ident.ObjectModel.ApplicationSettings
{
    public class FinishRunSystemSettings
    {
        /// <summary>Whether a finished run waits for a user to release it.</summary>
        public bool UserMustReleaseRun { get; set; }

        public bool UserMustSignReleaseOfRun { get; set; }
    }

    public class WorklistSystemSettings
    {
        public bool IsProcessingOfUnclearSampleAllowed { get; set; }
    }

    public class SystemSettings
    {
        public CalibrationSystemSettings CalibrationSystemSettings { get; set; } = new CalibrationSystemSettings();
    }

    public class CalibrationSystemSettings
    {
        /// <summary>Whether cyclers whose verification expired may not be used.</summary>
        public bool DisableUncalibratedCyclers { get; set; }
    }
}

namespace Ident.ObjectModel.AuditTrail
{
    public enum AuditTrailContext
    {
        Device,
        HardwareStatus,
        Login,
        RunPerformance
    }
}

namespace Ident.ObjectModel.Plugin
{
    /// <summary>Names an analysis plugin in one of its versions.</summary>
    public class PluginKey
    {
        public PluginKey(string name, string version)
        {
            Name = name;
            Version = version;
        }

        public string Name { get; }

        public string Version { get; }
    }
}
