using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Windows;
using Ident.ObjectModel.DataTypes;
using Ident.Run.Resources.Sounds;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Services;
using Microsoft.Practices.Composite.Events;
using System;

namespace Ident.Run.Services
{
    /// <summary>
    /// Notification implementation.
    /// </summary>
    public class RunStatusNotificationService : ServiceBase, IRunStatusNotificationService, IDisposable
    {
        private bool isNotificationPlayed;
        /// <summary>
        /// Failed instruments not yet acknowledged. The same serial number may appear more than
        /// once.
        /// </summary>
        private List<string> serialNumbers;

        public RunStatusNotificationService(IEventAggregator eventAggregator, IRalsatraLoggerFacade logger) : base(eventAggregator, logger)
        {
            serialNumbers = new List<string>();
        }

        private ExperimentStatus Status { get; set; }
        private SoundPlayer NotificationSounds { get; set; }

        /// <summary>
        /// Plays the notification sound for run status passed as parameter.
        /// </summary>
        /// <param name="serialNumber">The serial number of the instrument.</param>
        /// <param name="status">The status of the run</param>
        public void PlayNotificationSound(string serialNumber, ExperimentStatus status)
        {
            // Is not first Run
            if (serialNumbers.Count() > 0 || isNotificationPlayed)
            {
                // is Error status then add instrument
                if (status == ExperimentStatus.Error)
                {
                    // The alarm, if already looping, covers this instrument too. Nothing new is
                    // started.
                    serialNumbers.Add(serialNumber);
                }
                return;
            }

            if (status == ExperimentStatus.Error)
            {
                serialNumbers.Add(serialNumber);
            }
            Status = status;
            StartNotificationSound();
        }

        /// <summary>
        /// Stop the error beep for the specified instrument.
        /// </summary>
        /// <param name="serialNumber">The serial number of the instrument.</param>
        public void StopErrorBeep(string serialNumber)
        {
            // Remove takes out one entry only, so an instrument reported failed twice needs two
            // acknowledgements. An unknown serial number changes nothing.
            serialNumbers.Remove(serialNumber);
            // The Status check keeps an acknowledgement from cutting off the success tune while it
            // plays.
            if (serialNumbers.Count() == 0 && Status == ExperimentStatus.Error)
            {
                NotificationSounds.Stop();
            }
        }
        /// <summary>
        /// Start Notification playing based on the run status
        /// </summary>
        private void StartNotificationSound()
        {
            switch (Status)
            {
                case ExperimentStatus.Complete:
                {
                    if (isNotificationPlayed == false)
                    {
                        // The previous player has stopped by now, so it is disposed.
                        NotificationSounds?.Dispose();
                        NotificationSounds = new SoundPlayer(Application.GetResourceStream(RunStatusSoundPaths.RunSuccessful).Stream);
                        isNotificationPlayed = true;
                        // PlaySync blocks until the tune ends. While it plays,
                        // isNotificationPlayed keeps other calls from starting a sound; they only
                        // record failures, which are checked right after.
                        NotificationSounds.PlaySync();
                        isNotificationPlayed = false;
                        if (serialNumbers.Count() > 0)
                        {
                            // There are other instruments with failed Run
                            Status = ExperimentStatus.Error;
                            // Status is switched to Error first so that StopErrorBeep can stop
                            // this loop once the last failed instrument is acknowledged.
                            ContinuousErrorBeep();
                        }
                    }
                }
                break;

                case ExperimentStatus.Error:
                {
                    ContinuousErrorBeep();
                }
                break;

                // Other statuses play nothing and leave the next call free to play.
                default:
                break;
            }
        }

        /// <summary>
        /// Continuous error beep until the error beep is stopped for all failed instruments.
        /// </summary>
        private void ContinuousErrorBeep()
        {
            NotificationSounds?.Dispose();
            NotificationSounds = new SoundPlayer(Application.GetResourceStream(RunStatusSoundPaths.RunFailed).Stream);
            // PlayLooping returns at once and repeats until Stop is called.
            NotificationSounds.PlayLooping();
        }

        #region IDisposable Members
        public void Dispose()
        {
            if (NotificationSounds != null)
            {
                NotificationSounds.Dispose();
            }
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
