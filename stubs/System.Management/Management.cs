// Stand-in for WMI (System.Management): a searcher that answers "Select * From Win32_PnPEntity where ..."
// queries from a table of attached ports, and a watcher that raises Win32_DeviceChangeEvent arrival (2)
// and removal (3) when a port is attached or detached through AttachedPorts. Mono's own System.Management
// throws NotImplementedException. Events are raised synchronously on the thread that attaches or detaches.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>The attached ports (Win32_PnPEntity rows of PNPClass 'Ports'); empty until ports are attached.</summary>
    public static class AttachedPorts
    {
        private const ushort DeviceArrival = 2;
        private const ushort DeviceRemoval = 3;
        private static readonly List<Dictionary<string, object>> Rows = new List<Dictionary<string, object>>();

        public static void Attach(string caption, string pnpDeviceId)
        {
            lock (Rows)
            {
                Rows.Add(new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
                {
                    { "Caption", caption },
                    { "PNPDeviceID", pnpDeviceId },
                    { "PNPClass", "Ports" },
                });
            }

            ManagementEventWatcher.Raise(DeviceArrival);
        }

        /// <summary>Removes the port with this caption; nothing changes and no event is raised when none is attached.</summary>
        public static void Detach(string caption)
        {
            lock (Rows)
            {
                var row = Rows.FirstOrDefault(r => string.Equals((string)r["Caption"], caption, StringComparison.Ordinal));
                if (row == null)
                {
                    return;
                }

                Rows.Remove(row);
            }

            ManagementEventWatcher.Raise(DeviceRemoval);
        }

        internal static List<Dictionary<string, object>> Snapshot()
        {
            lock (Rows)
            {
                return Rows.Select(r => new Dictionary<string, object>(r, StringComparer.OrdinalIgnoreCase)).ToList();
            }
        }
    }

    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementBaseObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName] => GetPropertyValue(propertyName);

        /// <summary>
        /// An unknown property name throws KeyNotFoundException in this stub, whereas
        /// System.Management throws ManagementException.
        /// </summary>
        public object GetPropertyValue(string propertyName) => properties[propertyName];
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(Dictionary<string, object> properties)
            : base(properties)
        {
        }
    }

    /// <summary>Runs a "Select * From Class [where Prop = 'v' and Prop like 'p' ...]" query over the attached ports.</summary>
    public class ManagementObjectSearcher
    {
        private const string Condition = @"(?<prop>\w+)\s*(?<op>=|like)\s*'(?<value>[^']*)'";
        private static readonly Regex Select = new Regex(
            @"^\s*select\s+\*\s+from\s+(?<class>\w+)(\s+where\s+" + Condition + @"(\s+and\s+" + Condition + @")*)?\s*$",
            RegexOptions.IgnoreCase);

        private readonly string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        /// <summary>
        /// Returns a list of ManagementObject in this stub, whereas System.Management's Get returns
        /// a ManagementObjectCollection.
        /// </summary>
        public IEnumerable<ManagementObject> Get()
        {
            var query = Select.Match(queryString);
            if (!query.Success)
            {
                throw new NotSupportedException("The WMI stand-in does not understand the query: " + queryString);
            }

            // Only Win32_PnPEntity rows are kept; WQL compares strings without regard to case.
            if (!string.Equals(query.Groups["class"].Value, "Win32_PnPEntity", StringComparison.OrdinalIgnoreCase))
            {
                // A class other than Win32_PnPEntity gives no rows in this stub, whereas WMI
                // returns the instances of the class that was queried.
                return Enumerable.Empty<ManagementObject>();
            }

            var props = query.Groups["prop"].Captures;
            var ops = query.Groups["op"].Captures;
            var values = query.Groups["value"].Captures;
            return AttachedPorts.Snapshot()
                .Where(row => Enumerable.Range(0, props.Count).All(i =>
                    row.TryGetValue(props[i].Value, out var actual) && Matches(actual?.ToString(), ops[i].Value, values[i].Value)))
                .Select(row => new ManagementObject(row))
                .ToList();
        }

        private static bool Matches(string actual, string op, string value)
        {
            if (actual == null)
            {
                return false;
            }

            if (op == "=")
            {
                return string.Equals(actual, value, StringComparison.OrdinalIgnoreCase);
            }

            // LIKE: % is any run of characters, _ is any one character.
            var pattern = "^" + Regex.Escape(value).Replace("%", ".*").Replace("_", ".") + "$";
            return Regex.IsMatch(actual, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }

    public class WqlEventQuery
    {
        public WqlEventQuery(string queryOrEventClassName)
        {
            QueryString = queryOrEventClassName;
        }

        internal string QueryString { get; }
    }

    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    public class EventArrivedEventArgs : EventArgs
    {
        internal EventArrivedEventArgs(ManagementBaseObject newEvent)
        {
            NewEvent = newEvent;
        }

        public ManagementBaseObject NewEvent { get; }
    }

    /// <summary>Receives Win32_DeviceChangeEvent events while started, if its query names that class.</summary>
    public class ManagementEventWatcher : IDisposable
    {
        private static readonly List<ManagementEventWatcher> Started = new List<ManagementEventWatcher>();
        private static readonly Regex EventClass = new Regex(@"^\s*(select\s+\*\s+from\s+)?(?<class>\w+)", RegexOptions.IgnoreCase);

        private readonly bool watchesDeviceChanges;

        public ManagementEventWatcher(WqlEventQuery query)
        {
            watchesDeviceChanges = string.Equals(
                EventClass.Match(query.QueryString).Groups["class"].Value, "Win32_DeviceChangeEvent", StringComparison.OrdinalIgnoreCase);
        }

        public event EventArrivedEventHandler EventArrived;

        public void Start()
        {
            lock (Started)
            {
                if (!Started.Contains(this))
                {
                    Started.Add(this);
                }
            }
        }

        public void Stop()
        {
            lock (Started)
            {
                Started.Remove(this);
            }
        }

        public void Dispose()
        {
            Stop();
        }

        internal static void Raise(ushort eventType)
        {
            List<ManagementEventWatcher> watchers;
            lock (Started)
            {
                watchers = Started.Where(w => w.watchesDeviceChanges).ToList();
            }

            foreach (var watcher in watchers)
            {
                var newEvent = new ManagementBaseObject(new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) { { "EventType", eventType } });
                watcher.EventArrived?.Invoke(watcher, new EventArrivedEventArgs(newEvent));
            }
        }
    }
}
