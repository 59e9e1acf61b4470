namespace Ident.Run.InternalEvents
{
    using Ident.ObjectModel.Instrument;
    using Ralsatra.ApplicationFramework.Foundation.Events;
    using System;

    /// <summary>
    /// Event argument to carry analysis finished event details.
    /// </summary>
    public class AnalysisFinishedArgs
    {
        private Exception _analysisException;
        private string _instrumentSerialNumber;


        /// <summary>
        ///   Initializes a new instance of the <see cref="AnalysisFinishedArgs"/> class.
        /// </summary>
        public AnalysisFinishedArgs(Exception analysisException, string instrumentSerialNumber)
        {
            // Both values are stored unchecked, so a null exception or serial number reaches
            // subscribers unchanged.
            AnalysisException = analysisException;
            InstrumentSerialNumber = instrumentSerialNumber;
        }


        /// <summary>
        /// Gets the analysis exception.
        /// </summary>
        /// <value>The analysis exception exception.</value>
        public Exception AnalysisException
        {
            get {
                return _analysisException;
            }
            // The setter is private, so the exception cannot change once the argument is
            // constructed.
            private set {
                _analysisException = value;
            }
        }



        /// <summary>
        /// Gets the id of the instrument that finished analysis.
        /// </summary>
        /// <value>The instrument id.</value>
        public string InstrumentSerialNumber
        {
            get {
                return _instrumentSerialNumber;
            }
            // The setter is private, so the serial number is fixed at construction and every
            // subscriber reads the same value.
            private set {
                _instrumentSerialNumber = value;
            }
        }
    }


    /// <summary>
    /// Event that is raised by a cycler once it finished its analysis.
    /// </summary>
    public class AnalysisFinishedEvent : EventAggregatorEventBase<AnalysisFinishedArgs>
    {
    }
}
