using System;
using System.Collections.Generic;
using Ident.Infrastructure.TransferObjects;

namespace Ident.Run.Services.CyclerService.Acquisition.Events
{
    /// <summary>
    /// Event args containing acquired data for one well of a cycler
    /// </summary>
    public class AcquisitionEventArgs : EventArgs
    {
        /// <summary>
        /// initializes a new instance of the
        /// <see cref="AcquisitionEventArgs"/> class.
        /// </summary>
        /// <param name="instrumentSerialNumber">The serial number of the instrument that acquired the data.</param>
        /// <param name="curveValues">The curve values.</param>
        public AcquisitionEventArgs(string instrumentSerialNumber, IList<CurveValueTO> curveValues)
        {
            // Null or empty serial numbers are not rejected here.
            InstrumentSerialNumber = instrumentSerialNumber;
            // The list reference is kept, not copied, so items the publisher adds or removes later
            // are seen by every subscriber; null also passes through.
            CurveValues = curveValues;
        }

        /// <summary>
        /// Gets the serial number of the instrument that acquired the data.
        /// </summary>
        /// <value>The instrument serial number.</value>
        public string InstrumentSerialNumber { get; private set; }

        /// <summary>
        /// Gets the curve values.
        /// </summary>
        /// <value>The curve values.</value>
        public IList<CurveValueTO> CurveValues { get; private set; }
    }
}
