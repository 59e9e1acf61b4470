namespace Ident.Run.InternalEvents
{
    using Ralsatra.ApplicationFramework.Foundation.Events;

    /// <summary>
    /// Event that is raised by a cycler once it started its analysis.
    /// </summary>
    public class AnalysisStartedEvent : EventAggregatorEventBase<AnalysisStartedArgs>
    {
    }


    /// <summary>
    /// Event argument to carry analysis started event details.
    /// </summary>
    public class AnalysisStartedArgs
    {
        private string _instrumentSerialNumber;


        /// <summary>
        ///   Initializes a new instance of the <see cref="AnalysisStartedArgs"/> class.
        /// </summary>
        public AnalysisStartedArgs(string instrumentSerialNumber)
        {
            // The serial number is stored unchecked, so null or empty values pass straight through
            // to subscribers.
            InstrumentSerialNumber = instrumentSerialNumber;
        }


        /// <summary>
        /// Gets the id of the instrument.
        /// </summary>
        /// <value>The cycler id.</value>
        public string InstrumentSerialNumber
        {
            get {
                return _instrumentSerialNumber;
            }
            // The setter is private, so the serial number is fixed once the argument is
            // constructed.
            private set {
                _instrumentSerialNumber = value;
            }
        }
    }
}
