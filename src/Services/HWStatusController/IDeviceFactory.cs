/*
 * Creates a cycling engine for the device reached through the given port name.
 */
using RotorGene.RGQDeviceController.Engine;

namespace Ident.Run.Services.HWStatusController
{
    public interface IDeviceFactory
    {
        #region Methods

        ICyclingEngine CreateEngine(string portName);

        #endregion Methods
    }
}
