namespace Ident.Run.Services.CyclerService.Events
{
    /// <summary>
    /// Event argument of the <see cref="RequestDisposeCyclerEnvironment"/> event.
    /// </summary>
    public class RequestDisposeCyclerEnvironmentArgument
    {
        /// <summary>
        /// Initializes a new instance of the RequestDisposeCyclerEnvironmentArgument class.
        /// </summary>
        /// <param name="instrumentSerialNumber">serial number of the instrument where the environment should be destroyed.</param>
        public RequestDisposeCyclerEnvironmentArgument(string instrumentSerialNumber)
        {
            // Stored without a null or empty check; the private setter keeps the value fixed once
            // the argument is published.
            InstrumentSerialNumber = instrumentSerialNumber;
        }

        /// <summary>
        /// Gets the serial number of the instrument where the environment should be destroyed.
        /// </summary>
        public string InstrumentSerialNumber { get; private set; }
    }
}
