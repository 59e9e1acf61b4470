#region Using directives

using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;

#endregion

namespace Ident.Run.Utility
{
    /// <summary>
    /// Holds application specific settings
    /// For eg. - simulator settings
    /// </summary>
    public sealed class IdentApplicationSettings
    {
        /// <summary>
        /// One process-wide dictionary, created once and never replaced, so a held reference stays
        /// current.
        /// </summary>
        static private Dictionary<string, SimulatorSetting> _simulatorSettings;

        /// <summary>
        /// Static Constructor
        /// </summary>
        static IdentApplicationSettings()
        {
            _simulatorSettings = new Dictionary<string, SimulatorSetting>();
        }

        /// <summary>
        /// private constructor
        /// </summary>
        IdentApplicationSettings()
        {

        }

        /// <summary>
        /// Gets the configured simulator settings, keyed by port
        /// </summary>
        public static Dictionary<string, SimulatorSetting> SimulatorSettings
        {
            // Callers receive the live dictionary itself and add or read entries on it directly.
            get { return _simulatorSettings; }
        }

        /// <summary>
        /// Gets the application settings of the host's configuration file (appSettings), e.g.
        /// SimulatedPortNameKey, the text a simulated port's name contains
        /// </summary>
        public static NameValueCollection Settings
        {
            get { return ConfigurationManager.AppSettings; }
        }

    }

    /// <summary>
    /// Values for one configured simulator. Comport may be null or empty, in which case the entry
    /// is stored under a key built from the serial number instead.
    /// </summary>
    public class SimulatorSetting
    {
        private string _serialNumber;
        private int _timescale;
        private int _opticsKey;
        private string _comport;
        private int _distributionChannel;

        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }

        public int Timescale
        {
            get { return _timescale; }
            set { _timescale = value; }
        }

        public int OpticsKey
        {
            get { return _opticsKey; }
            set { _opticsKey = value; }
        }

        public string Comport
        {
            get { return _comport; }
            set { _comport = value; }
        }

        public int DistributionChannel
        {
            get { return _distributionChannel; }
            set { _distributionChannel = value; }
        }
    }
}
