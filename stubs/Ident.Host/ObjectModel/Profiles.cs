// Stand-in for the host's profile entities: assay profiles with their sample profiles and run
// profile, the run profile's hold, cycling and melt entries, and its channel setups.
using System.Collections.Generic;
using System.Linq;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Plugin;
using Ident.ObjectModel.Profiles.Assay.Run;
using Ralsatra.ApplicationFramework.Foundation.Security;

namespace Ident.ObjectModel.Profiles
{
    /// <summary>Names an assay profile by name, version and application mode.</summary>
    public class AssayProfileKey
    {
        public AssayProfileKey(string name, string version, ApplicationMode applicationMode)
        {
            Name = name;
            Version = version;
            ApplicationMode = applicationMode;
        }

        public string Name { get; }

        public string Version { get; }

        public ApplicationMode ApplicationMode { get; }

        public override bool Equals(object obj)
        {
            return obj is AssayProfileKey other && other.Name == Name && other.Version == Version && Equals(other.ApplicationMode, ApplicationMode);
        }

        public override int GetHashCode()
        {
            return (Name ?? string.Empty).GetHashCode() ^ (Version ?? string.Empty).GetHashCode();
        }
    }
}

namespace Ident.ObjectModel.Profiles.Assay
{
    public class AssayProfile
    {
        public string Name { get; set; }

        public string ShortName { get; set; }

        public string Version { get; set; }

        public ApplicationMode ApplicationMode { get; set; }

        public AssayProfileKey AssayProfileKey => new AssayProfileKey(Name, Version, ApplicationMode);

        /// <summary>The plugin that analyses the assay.</summary>
        public PluginKey PluginKey { get; set; }

        public List<SampleProfile> SampleProfiles { get; } = new List<SampleProfile>();

        public RunProfile RunProfile { get; set; }

        public SampleProfile GetSampleProfileByName(string name)
        {
            return SampleProfiles.FirstOrDefault(sampleProfile => sampleProfile.Name == name);
        }

        /// <summary>A copy of the whole profile, detached from the store it came from.</summary>
        public AssayProfile DeepCloneWithoutPersistenceInformation()
        {
            return DeepCopy.Of(this);
        }
    }

    public class SampleProfile
    {
        public string Name { get; set; }

        /// <summary>The number of consecutive tubes a sample of this profile takes.</summary>
        public int? NumberOfTubes { get; set; }
    }
}

namespace Ident.ObjectModel.Profiles.Assay.Run
{
    /// <summary>An LED that lights the tubes; a channel's source name contains the value's name.</summary>
    public enum Source
    {
        Null,
        Led365,
        Led470,
        Led530,
        Led585,
        Led625,
        Led680
    }

    /// <summary>A detection filter; a channel's detector name contains the value's name.</summary>
    public enum Detector
    {
        Null,
        Filter460,
        Filter510,
        Filter557,
        Filter610,
        Filter660,
        Filter712
    }

    public class RunProfile
    {
        public List<RunProfileEntry> RunProfileEntries { get; } = new List<RunProfileEntry>();

        public List<ChannelSetup> ChannelSetups { get; } = new List<ChannelSetup>();

        /// <summary>Whether the block first holds at AutoGainTemperature to optimise the gains.</summary>
        public bool SetAutoGainTemperature { get; set; }

        public double AutoGainTemperature { get; set; }

        /// <summary>Whether the gains are optimised before the first acquisition.</summary>
        public bool AutoGainBefore { get; set; }

        public bool IsAutoGainForAllTubesOfAssay { get; set; }

        /// <summary>Every acquisition key of the profile in profile order: cycling steps and melts as they come.</summary>
        public List<AcquisitionSetupKey> AllAcquisitionSetupKeys()
        {
            var keys = new List<AcquisitionSetupKey>();
            foreach (var entry in RunProfileEntries)
            {
                if (entry is CyclingRunProfileEntry cycling) keys.AddRange(cycling.CyclingSteps.SelectMany(step => step.AcquisitionSetupKeys));
                if (entry is MeltRunProfileEntry melt) keys.AddRange(melt.AcquisitionSetupKeys);
            }

            return keys;
        }

        /// <summary>
        /// Names each key by its channel, followed by its number among that channel's keys when the
        /// channel is acquired more than once.
        /// </summary>
        public void FillShortAcquisitionNames()
        {
            foreach (var channelKeys in AllAcquisitionSetupKeys().GroupBy(key => key.ChannelSetupName))
            {
                var number = 0;
                foreach (var key in channelKeys)
                {
                    number++;
                    key.ShortName = channelKeys.Count() == 1 ? key.ChannelSetupName : key.ChannelSetupName + " " + number;
                }
            }
        }

        /// <summary>
        /// For acquisitionNumber 1 or more: that cycling acquisition (1-based, in step order) of the
        /// channel in the cycling entry with index runEntryNumber. For -1: the channel's key in the
        /// melt entry with that index. Null when there is none.
        /// </summary>
        public AcquisitionSetupKey AcquisitionSetupKeyByChannelNameAndIndex(string channelName, int acquisitionNumber, int runEntryNumber)
        {
            var type = acquisitionNumber == -1 ? RunProfileEntryType.Melt : RunProfileEntryType.Cycling;
            var keys = AllAcquisitionSetupKeys().Where(key => key.RunProfileEntryType == type && key.RunProfileEntryIndex == runEntryNumber && key.ChannelSetupName == channelName);
            return acquisitionNumber == -1 ? keys.FirstOrDefault() : keys.ElementAtOrDefault(acquisitionNumber - 1);
        }
    }

    public abstract class RunProfileEntry
    {
    }

    public class HoldRunProfileEntry : RunProfileEntry
    {
        public double Temperature { get; set; }

        /// <summary>In seconds.</summary>
        public int Duration { get; set; }
    }

    public class CyclingRunProfileEntry : RunProfileEntry
    {
        public int NumberOfRepetitions { get; set; }

        public List<CyclingStep> CyclingSteps { get; } = new List<CyclingStep>();
    }

    /// <summary>
    /// One step of a cycle. From the second cycle on, touchdown lowers the temperature by
    /// TouchdownDegrees per cycle for TouchdownCycles - 1 cycles, and long range lengthens the
    /// step by LongRangeTime seconds per cycle for LongRangeCycles - 1 cycles.
    /// </summary>
    public class CyclingStep
    {
        public double Temperature { get; set; }

        /// <summary>In seconds.</summary>
        public int Duration { get; set; }

        public List<AcquisitionSetupKey> AcquisitionSetupKeys { get; } = new List<AcquisitionSetupKey>();

        public double TouchdownDegrees { get; set; }

        public int TouchdownCycles { get; set; }

        public int LongRangeTime { get; set; }

        public int LongRangeCycles { get; set; }
    }

    public class MeltRunProfileEntry : RunProfileEntry
    {
        public double StartTemperature { get; set; }

        public double EndTemperature { get; set; }

        public double TemperatureStep { get; set; }

        /// <summary>In seconds, at each temperature.</summary>
        public int HoldTime { get; set; }

        public List<AcquisitionSetupKey> AcquisitionSetupKeys { get; } = new List<AcquisitionSetupKey>();

        public bool IsGainOptimization { get; set; }

        public double AutoGainUpperLimit { get; set; }

        public bool KeepLEDOn { get; set; }
    }

    /// <summary>An optical channel: its source and detector and its gain, or how the gain is optimised.</summary>
    public class ChannelSetup
    {
        public string Name { get; set; }

        public Source Source { get; set; }

        public Detector Detector { get; set; }

        public double Gain { get; set; }

        /// <summary>Null when the channel runs at its fixed Gain.</summary>
        public AutoGainSettings AutoGain { get; set; }
    }

    public class AutoGainSettings
    {
        /// <summary>The tube the gain is optimised on, unless all tubes of the assay are used.</summary>
        public int TubePosition { get; set; }

        public double MinimumSampleTarget { get; set; }

        public double MaximumSampleTarget { get; set; }

        public double MinimumGain { get; set; }

        public double MaximumGain { get; set; }
    }
}
