/*
 * Each method takes an instrument serial number as the key that picks the device: look up its name
 * or engine, start a run with a prepared run structure, or stop it.
 */
using RotorGene.RGQDeviceController.Engine;

namespace Ident.Run.Services.HWStatusController
{
    /// <summary>Delegate from backend for device-specific execution of a run.</summary>
    public interface IRunCyclingEngine
    {
        #region Methods

        string GetCyclerNameBySerialNumber(string instrumentSerialNumber);

        ICyclingEngine GetCyclingEngine(string instrumentSerialNumber);

        /// <summary>
        /// A run structure of this type is what IDeviceAdapter.CreateRunStructureFromRunProfile
        /// returns.
        /// </summary>
        void StartRun(string instrumentSerialNumber, IRunStructure runStructure);

        void StopRun(string instrumentSerialNumber);

        #endregion Methods
    }
}
