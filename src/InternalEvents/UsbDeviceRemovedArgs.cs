namespace Ident.Run.InternalEvents
{
    /// <summary>
    /// Event that sends information that a device was removed from a port
    /// </summary>
    public class UsbDeviceRemovedArgs
    {
        /// <summary>
        /// Initializes a new instance of the UsbDeviceRemovedEvent class.
        /// </summary>
        /// <param name="portName">Name of the port where the device was removed.</param>
        public UsbDeviceRemovedArgs(string portName)
        {
            // Stored as given with no check; unlike the serial-number args, the public setter lets
            // any subscriber change it.
            PortName = portName;
        }

        /// <summary>
        /// Gets or sets the name of the port where the device was removed.
        /// </summary>
        public string PortName { get; set; }
    }
}
