/*
 * Plays notification sounds per instrument serial number as an experiment's status changes, and
 * stops the error beep for one instrument.
 */
using Ident.ObjectModel.DataTypes;

namespace Ident.Run.Services
{
    /// <summary>Notification Service for the Run execution.</summary>
    public interface IRunStatusNotificationService
    {
        #region Methods

        void PlayNotificationSound(string serialNumber, ExperimentStatus status);
        void StopErrorBeep(string serialNumber);

        #endregion Methods
    }
}
