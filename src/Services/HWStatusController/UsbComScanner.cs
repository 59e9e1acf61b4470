/*
 * Keeps a list of cycler port entries, seeded with configured simulator keys and refreshed by a
 * WMI query for port devices whose PNP device ID contains the configured device type pattern. The
 * constructor starts a WMI watcher for device change events. On an arrival or a removal, the list
 * is rescanned and each port that differs from the previous list is published as
 * NewUsbDeviceFoundEvent or UsbDeviceRemovedEvent. Simulator entries appear in the list only if
 * ActivateSimulators ran before the scan.
 */
namespace Ident.Run.Services.HWStatusController
{
    using System;
    using System.Globalization;
    using Ident.Infrastructure.Services;
    using Ident.Infrastructure.Utility.Exceptions;
    using Ident.Run.InternalEvents;
    using static Ident.Run.Resources.ErrorMessages;
    using Ident.Run.Utility;
    using Microsoft.Practices.Composite.Events;
    using System.Collections.Generic;
    using System.Management;
    using Unity;
    using Microsoft.Practices.Unity.InterceptionExtension;
    using Ralsatra.ApplicationFramework.Internationalization;
    using System.Linq;

    public class UsbComScanner : IUsbComScanner, IDisposable
    {
        private readonly IUnityContainer container;
        private readonly IEventAggregator eventAggregator;
        /// <summary>
        /// Holds the latest scan and is handed out directly by ConnectedCycler; it is refilled in
        /// place, so a caller holding the list sees each rescan.
        /// </summary>
        private readonly List<string> connectedCycler;
        /// <summary>
        /// Filled only by ActivateSimulators and never cleared, so each call appends every key
        /// again.
        /// </summary>
        private readonly IList<string> simulatorList;
        private ManagementEventWatcher usbMonitor;
        private bool disposed;

        public UsbComScanner(IUnityContainer container, IEventAggregator eventAggregator)
        {
            this.connectedCycler = new List<string>();
            this.simulatorList = new List<string>();
            this.connectedCycler.Clear();
            this.container = container;
            this.eventAggregator = eventAggregator;

            // Watching begins at construction, so device events can arrive before
            // ActivateSimulators or a first scan.
            this.RegisterEvent();
        }

        /// <summary>
        /// The finalizer passes false, which stops the watcher but does not dispose it.
        /// </summary>
        ~UsbComScanner()
        {
            this.Dispose(false);
        }

        public IList<string> ConnectedCycler
        {
            get
            {
                return this.connectedCycler;
            }
        }

        private void Dispose(bool disposing)
        {
            // Makes a second Dispose call do nothing.
            if (!this.disposed)
            {
                this.UnregisterEvent();

                if (disposing && this.usbMonitor != null)
                {
                    this.usbMonitor.Dispose();
                }

                this.disposed = true;
            }
        }

        [Tag("ServiceCall")]
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303", Justification = "ToVa: That is an technical string.")]
        [Tag("ServiceCall")]
        public void ScanAllPorts()
        {
            // The list is rebuilt from scratch, with simulator keys first and then the WMI results
            // in query order.
            this.connectedCycler.Clear();
            this.connectedCycler.AddRange(this.simulatorList);
            // DeviceTypePattern is placed inside LIKE '%...%', so any PNPDeviceID that contains it
            // matches.
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(StringFormatter.Format(CultureInfo.InvariantCulture, "Select * From Win32_PnPEntity where PNPClass = 'Ports' and PNPDeviceID like '%{0}%'", this.container.Resolve<ISystemConstantsService>().DeviceTypePattern));
            try
            {
                foreach (ManagementObject port in searcher.Get())
                {
                    // The device caption is stored, not a bare port name, so the list mixes
                    // captions with simulator keys.
                    string caption = port["Caption"].ToString();

                    this.connectedCycler.Add(caption);
                }
            }
            catch (Exception e)
            {
                // On failure the list is emptied, simulator entries included, so ConnectedCycler
                // is empty rather than partly filled.
                this.connectedCycler.Clear();
                throw new HWStatusControllerException(new RalsatraMessage(MessageKeys.HWStatusControllerException_NoDeviceFound, e));
            }
        }

        [Tag("ServiceCall")]
        private void OnDeviceChangeEvent(object sender, EventArrivedEventArgs usbEvent)
        {
            if (usbEvent.NewEvent != null)
            {
                const string PropertyName = "EventType";
                // In Win32_DeviceChangeEvent, EventType 2 is a device arrival and 3 a removal; all
                // other values fall through the switch.
                string eventType = usbEvent.NewEvent.GetPropertyValue(PropertyName).ToString();
                switch (eventType)
                {
                    case "2":
                        // Device Inserted
                        List<string> portsBeforeArrival = new List<string>(this.connectedCycler);
                        this.ScanAllPorts();
                        var addedPorts = FindAdditionalPorts(portsBeforeArrival, this.connectedCycler);
                        if (addedPorts != null)
                        {
                            foreach (var addedport in addedPorts)
                            {
                                this.eventAggregator.GetEvent<NewUsbDeviceFoundEvent>().Publish(new NewUsbDeviceFoundArgs(addedport));
                            }
                        }

                        break;
                    case "3":
                        // Device Removed
                        List<string> portsBeforeRemoval = new List<string>(this.connectedCycler);
                        this.ScanAllPorts();
                        // The arguments are swapped so that the result lists entries of the old
                        // list missing from the new one: old [COM3, COM4] and new [COM3] report
                        // COM4.
                        var removedPorts = FindAdditionalPorts(this.connectedCycler, portsBeforeRemoval);
                        if (removedPorts != null)
                        {
                            foreach (var removedport in removedPorts)
                            {
                                this.eventAggregator.GetEvent<UsbDeviceRemovedEvent>().Publish(new UsbDeviceRemovedArgs(removedport));
                            }
                        }

                        break;
                }
            }
        }

        [Tag("ServiceCall")]
        public void ActivateSimulators()
        {
            if (IdentApplicationSettings.SimulatorSettings.Count == 0)
            {
                return;
            }

            foreach (var simulatorSetting in IdentApplicationSettings.SimulatorSettings)
            {
                // Only the keys are recorded; they enter ConnectedCycler at the next ScanAllPorts.
                this.simulatorList.Add(simulatorSetting.Key);
            }
        }

        private static IList<string> FindAdditionalPorts(IList<string> smallList, IList<string> bigList)
        {
            // Returns the entries of bigList that smallList lacks, or null when there are none.
            // With old [COM3, COM4] and new [COM3, COM5], an arrival reports COM5.
            bool hasAdditionalPorts = bigList.Except(smallList).Any();
            List<string> additionalPorts = new List<string>();
            if (hasAdditionalPorts)
            {
                // Entries are taken in bigList order, and a duplicate that is missing from
                // smallList is added once for each occurrence.
                foreach (string portName in bigList)
                {
                    if (!smallList.Contains(portName))
                    {
                        additionalPorts.Add(portName);
                    }
                }

                return additionalPorts;
            }
            else
            {
                return null;
            }
        }

        private void UnregisterEvent()
        {
            if (this.usbMonitor != null)
            {
                // Only stops the watcher; the object and its handler stay attached.
                this.usbMonitor.Stop();
            }
        }

        private void RegisterEvent()
        {
            // The null check keeps this to a single watcher.
            if (this.usbMonitor == null)
            {
                // Every device change event is delivered here; OnDeviceChangeEvent filters by
                // EventType.
                var query = new WqlEventQuery("SELECT * from Win32_DeviceChangeEvent");

                this.usbMonitor = new ManagementEventWatcher(query);
                this.usbMonitor.EventArrived += this.OnDeviceChangeEvent;
                this.usbMonitor.Start();
            }
        }
    }
}
