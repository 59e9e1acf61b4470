namespace Ident.Run.Services.PatientDatabaseService.Events
{
    /// <summary>
    /// Event argument for the event <see cref="UpdateAnalysisFinishedStatusEvent"/>.
    /// </summary>
    public class UpdateAnalysisFinishedStatusArgs
    {
        /// <summary>
        /// Initializes a new instance of the UpdateAnalysisFinishedStatusArgs class.
        /// </summary>
        /// <param name="instrumentSerialNumber">The serial number of the instrument.</param>
        public UpdateAnalysisFinishedStatusArgs(string instrumentSerialNumber)
        {
            // No validation: a null or empty serial number is carried to subscribers unchanged,
            // and the private setter keeps it fixed afterwards.
            InstrumentSerialNumber = instrumentSerialNumber;
        }

        /// <summary>
        /// Gets the serial number of the instrument
        /// </summary>
        public string InstrumentSerialNumber { get; private set; }
    }
}
