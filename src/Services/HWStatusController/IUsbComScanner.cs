/*
 * Scans ports for connected cyclers and lists them by name; simulators can be activated instead of
 * real devices, and Dispose releases the scanner.
 */
using System.Collections.Generic;

namespace Ident.Run.Services.HWStatusController
{
    /// <summary>
    /// Scans for cycler devices.
    /// </summary>
    public interface IUsbComScanner
    {
        #region Properties

        /// <summary>
        /// Holds the cyclers found, one string per device.
        /// </summary>
        IList<string> ConnectedCycler { get; }

        #endregion Properties

        #region Methods

        void Dispose();
        void ScanAllPorts();
        void ActivateSimulators();

        #endregion Methods
    }
}
