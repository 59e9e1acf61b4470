// Stand-in for the host's configuration section of simulated cyclers, read from the application's
// configuration file:
//   <section name="simulatorConfigurationSection" type="Ident.Infrastructure.ApplicationConfiguration.SimulatorConfigurationSection, Ident.Infrastructure" />
//   <simulatorConfigurationSection>
//     <simulators>
//       <add serialNumber="..." timescale="..." opticsKey="..." comport="..." distributionChannel="..." />
//     </simulators>
//   </simulatorConfigurationSection>
using System.Configuration;

namespace Ident.Infrastructure.ApplicationConfiguration
{
    public class SimulatorConfigurationSection : ConfigurationSection
    {
        [ConfigurationProperty("simulators")]
        public SimulatorElementCollection Simulators => (SimulatorElementCollection)this["simulators"];
    }

    [ConfigurationCollection(typeof(SimulatorElement))]
    public class SimulatorElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement() => new SimulatorElement();

        protected override object GetElementKey(ConfigurationElement element)
        {
            var simulator = (SimulatorElement)element;
            return simulator.SerialNumber + "@" + simulator.Comport;
        }
    }

    /// <summary>One simulated cycler; the values are read as text and converted by the reader.</summary>
    public class SimulatorElement : ConfigurationElement
    {
        [ConfigurationProperty("serialNumber", IsRequired = true)]
        public string SerialNumber => (string)this["serialNumber"];

        /// <summary>How many times faster than real time the simulator runs.</summary>
        [ConfigurationProperty("timescale", DefaultValue = "1")]
        public string Timescale => (string)this["timescale"];

        [ConfigurationProperty("opticsKey", DefaultValue = "0")]
        public string OpticsKey => (string)this["opticsKey"];

        /// <summary>The port the simulator answers on; empty for one named after its serial number.</summary>
        [ConfigurationProperty("comport", DefaultValue = "")]
        public string Comport => (string)this["comport"];

        [ConfigurationProperty("distributionChannel", DefaultValue = "0")]
        public string DistributionChannel => (string)this["distributionChannel"];
    }
}
