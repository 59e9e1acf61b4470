namespace Ident.Run.InternalEvents
{
    /// <summary>
    /// Event that sends information about a device that is trying to connect via USB
    /// </summary>
    public class NewUsbDeviceFoundArgs
    {
        /// <summary>
        /// Initializes a new instance of the NewUsbDeviceFoundEvent class
        /// </summary>
        /// <param name="portName">The name of the USB port to which the device is connected.</param>
        public NewUsbDeviceFoundArgs(string portName)
        {
            // Stored as given with no check, so a null or empty port name reaches subscribers; the
            // public setter lets them overwrite it.
            PortName = portName;
        }

        /// <summary>
        /// Gets or sets the name of the USB port to which the device is connected.
        /// </summary>
        public string PortName { get; set; }
    }
}
