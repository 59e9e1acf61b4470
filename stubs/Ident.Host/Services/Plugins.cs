// Stand-in for the host's plugin manager and one analysis plugin: the plugin's services keep what
// the run module hands them, and its algorithms are not rebuilt.
using System.Collections.Generic;
using System.Linq;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.Plugins;
using Ident.Infrastructure.Interfaces.Plugins.ReusableResults;
using Ident.Infrastructure.Items;
using Ident.ObjectModel;
using Ident.ObjectModel.Experiments;
using Ident.ObjectModel.Plugin;
using Ident.ObjectModel.Profiles.Assay;
using Ralsatra.ApplicationFramework.Internationalization;

namespace Ident.Host
{
    public class PluginManager : IPluginManager
    {
        private readonly List<Plugin> plugins = new List<Plugin>();

        public IEnumerable<PluginItem> AllPlugins => plugins.Select(plugin => new PluginItem { PluginKey = plugin.PluginKey });

        public void AddPlugin(Plugin plugin)
        {
            plugins.Add(plugin);
        }

        public T Resolve<T>(PluginKey pluginKey)
        {
            return (T)(object)Find(pluginKey);
        }

        public PluginKey GetCurrentVersionOfPlugin(PluginKey pluginKey)
        {
            return Find(pluginKey)?.PluginKey;
        }

        private Plugin Find(PluginKey pluginKey)
        {
            return plugins.FirstOrDefault(plugin => plugin.PluginKey.Name == pluginKey.Name);
        }
    }

    /// <summary>An installed plugin, which is its own run data setup, behaviour and reusable data service.</summary>
    public class Plugin : IPluginRunDataSetupService, IPluginBehaviorService, IPluginUpdateReusableDataService, IPluginReusableDataService
    {
        public Plugin(PluginKey pluginKey)
        {
            PluginKey = pluginKey;
        }

        public PluginKey PluginKey { get; }

        public bool IsCurveVisualizationSupported { get; set; } = true;

        /// <summary>The assays whose run data the plugin set up, with the cycler they run on.</summary>
        public List<(Assay Assay, string InstrumentSerialNumber)> FilledAssays { get; } = new List<(Assay, string)>();

        /// <summary>The optical temperature verification points last handed over per cycler.</summary>
        public Dictionary<string, IList<OTVPoint>> OtvPoints { get; } = new Dictionary<string, IList<OTVPoint>>();

        /// <summary>What the plugin reports about the reusable data of any run.</summary>
        public List<RalsatraMessage> AssessmentMessages { get; } = new List<RalsatraMessage>();

        public void FillAssayRunData(Assay assay, string instrumentSerialNumber)
        {
            lock (FilledAssays) FilledAssays.Add((assay, instrumentSerialNumber));
        }

        public void UpdateReusableData(string instrumentSerialNumber, IList<OTVPoint> otvPoints)
        {
            lock (OtvPoints) OtvPoints[instrumentSerialNumber] = otvPoints;
        }

        public IEnumerable<RalsatraMessage> GetReusableDataAssessmentMessages(AssayProfile assayProfile, Experiment experiment, string instrumentSerialNumber)
        {
            return AssessmentMessages;
        }
    }
}
