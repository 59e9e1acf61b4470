/*
 * Copies a worklist into an existing Experiment. It first checks that the worklist's application
 * mode matches the current session's mode. It then rebuilds the assays with their samples, targets
 * and state history, merges the assays' run profiles, and uses that merged profile to give each
 * tube one empty acquisition per acquisition setup key. Last, it copies the worklist metadata and
 * the QIAsymphony batch-track and sample-preparation data. The repository, plugin manager and run
 * profile compatibility service are resolved from the Unity container on each call. Tubes are
 * built only after MergedRunProfile is set, and QIAsymphonyInformation is replaced before the
 * helper methods write into it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Services;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Experiments;
using Ident.ObjectModel.Experiments.QIAsymphony.FourthLevel;
using Ident.ObjectModel.Experiments.QIAsymphony.SecondLevel;
using Ident.ObjectModel.Experiments.QIAsymphony.ThirdLevel;
using Ident.ObjectModel.Experiments.RunResult;
using Ident.ObjectModel.Plugin;
using Ident.ObjectModel.Worklists;
using static Ident.Run.Resources.ErrorMessages;
using TechnicalMessages = Ident.Run.Resources.TechnicalMessages;
using Microsoft.Practices.Composite.Events;
using Unity;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Services;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.ApplicationFramework.Internationalization;

namespace Ident.Run.Services.RunPerformance
{
    /// <summary>
    /// Holds no per-run state; every call overwrites the passed experiment's collections and
    /// properties from the worklist.
    /// </summary>
    public class WorklistToExperimentTransformer : ServiceBase, IWorklistToExperimentTransformer
    {
        #region fields
        /// <summary>
        /// Read on every transform to compare the session's CurrentSession.Mode with the worklist's
        /// mode.
        /// </summary>
        private readonly ISessionController sessionController;
        /// <summary>
        /// Used as a service locator: the assay profile repository, plugin manager and run profile
        /// compatibility service are resolved from it when needed, not injected.
        /// </summary>
        private readonly IUnityContainer container;
        #endregion

        #region constructors

        public WorklistToExperimentTransformer(IEventAggregator eventAggregator, ISessionController sessionController, IRalsatraLoggerFacade logger, IUnityContainer container) : base(eventAggregator, logger)
        {
            this.sessionController = sessionController;
            this.container = container;
        }
        #endregion

        #region IWorklistToExperimentTransformer implementation        


        /// <summary>
        /// Throws RalsatraException if the worklist's mode differs from the current session's mode,
        /// and ArgumentException if the worklist has no assays.
        /// </summary>
        public void TransformWorklistToExperiment(Experiment experiment, Worklist worklist)
        {

            // The mode check comes before any change, so a mode mismatch leaves the experiment
            // untouched.
            if (sessionController.CurrentSession.Mode.Equals(worklist.ApplicationMode))
            {
                experiment.ApplicationMode = worklist.ApplicationMode;
            }
            else
            {
                throw new RalsatraException(new RalsatraMessage(MessageKeys.WorklistToExperimentTransformator_UnsupportedApplicationMode, sessionController.CurrentSession.Mode.DisplayName));
            }

            // By the time this throws, ApplicationMode has already been written to the experiment,
            // but nothing else has.
            if (worklist.WorklistAssays.Count < 1)
            {
                throw new ArgumentException(TechnicalMessages.WorklistToExperimentTransformer_Worklist_MustContainAnAssay);
            }

            // Clearing first means that transforming into a reused experiment replaces its assays
            // instead of appending to them.
            experiment.Assays.Clear();
            foreach (WorklistAssay workListAssay in worklist.WorklistAssays)
            {
                experiment.Assays.Add(TransformWorklistAssay(workListAssay));
            }
            // Every assay starts out NotReleasable, whatever the worklist holds.
            foreach (Assay a in experiment.Assays)
            {
                a.ReleaseStatus = AssayReleaseStatus.NotReleasable;
            }
            experiment.ReactionVolume = worklist.ReactionVolume;
            experiment.RotorTypeName = worklist.RotorTypeName;
            var assayProfileService = container.Resolve<IRunProfileCompatibilityCheckService>();
            // Computed from the assays just built, so this must follow the assay loop and precede
            // the tube loop, which reads MergedRunProfile.
            experiment.MergedRunProfile = assayProfileService.MergeRunProfilesOfAssayProfiles(experiment.Assays.Select(assay => assay.AssayProfileKey));

            experiment.Tubes.Clear();
            foreach (WorklistTube worklistTube in worklist.WorklistTubes)
            {
                // Each tube gets its acquisition slots from the merged profile, not from the
                // worklist.
                experiment.Tubes.Add(TransformWorklistTube(worklistTube, experiment.MergedRunProfile));
            }

            // A fresh instance discards any earlier QIAsymphony data. This matters because
            // FillMessage and AddSamplePrepInformation only append and assume this object is
            // non-null.
            experiment.QIAsymphonyInformation = new QIAsymphonyInformation();
            experiment.WorklistCreationDate = worklist.CreationDate;
            experiment.WorklistCreatorName = worklist.CreatorName;
            experiment.ExternalOrderID = worklist.ExternalOrderID;
            experiment.WorklistLastModified = worklist.LastModifiedDate;
            experiment.WorklistLocked = worklist.IsLocked;
            experiment.WorklistName = worklist.Name;
            experiment.WorklistLastModifiedBy = worklist.LastModifierName;
            experiment.WorklistSource = worklist.Source;

            //QIAsymphony information
            experiment.QIAsymphonyInformation.QSASSerialNumber = worklist.QSASSerialNumber;
            experiment.QIAsymphonyInformation.QIASymphonyAsResultFile = worklist.QIASymphonyAsResultFile;
            experiment.QIAsymphonyInformation.SoftwareVersion = worklist.SoftwareVersion;
            experiment.QIAsymphonyInformation.QSOperatorName = worklist.QSOperatorName;
            experiment.QIAsymphonyInformation.ProcessConfigurationProfile = worklist.ProcessConfigurationProfile;
            experiment.QIAsymphonyInformation.StartOfAssaySetupRun = worklist.StartOfAssaySetupRun;
            experiment.QIAsymphonyInformation.EndOfAssaySetupRun = worklist.EndOfAssaySetupRun;

            // BatchTrack Message
            FillMessage(worklist.Messages, experiment.QIAsymphonyInformation.BatchTrackMessages);

            //Sample Prep TracK
            AddSamplePrepInformation(worklist, experiment);
        }

        #endregion

        #region QIAsymphony Support Methods

        /// <summary>
        /// Appends one MessageExperiment per source message, in source order, copying text, id,
        /// command name and timestamp. The target list is not cleared here, and an empty source
        /// adds nothing.
        /// </summary>
        private void FillMessage(IRalsatraObservableList<Ident.ObjectModel.Worklists.WorklistImportExport.QIAsymphony.FourthLevel.QIAsymphonyMessage> messages, IRalsatraObservableList<MessageExperiment> batchTrackMessages)
        {
            foreach (Ident.ObjectModel.Worklists.WorklistImportExport.QIAsymphony.FourthLevel.QIAsymphonyMessage message in messages)
            {
                MessageExperiment messageExperiment = new MessageExperiment();
                messageExperiment.MessageText = message.MessageText;
                messageExperiment.MessageId = message.MessageId;
                messageExperiment.CommandName = message.CommandName;
                messageExperiment.Timestamp = message.Timestamp;
                batchTrackMessages.Add(messageExperiment);
            }
        }

        /// <summary>
        /// Builds a new SamplePreparationTrack and fills its batches and the loaded-kit list. It
        /// relies on the caller having already created experiment.QIAsymphonyInformation.
        /// </summary>
        private void AddSamplePrepInformation(Worklist worklist, Experiment experiment)
        {
            //Experiment
            experiment.QIAsymphonyInformation.SamplePreparationTrack = new ExperimentSamplePreparationTrack();
            experiment.QIAsymphonyInformation.SamplePreparationTrack.SPDeviceSerial = worklist.SPDeviceSerial;
            experiment.QIAsymphonyInformation.SamplePreparationTrack.TimeZone = worklist.SamplePrepTimeZone;

            // SP-Batches
            experiment.QIAsymphonyInformation.SamplePreparationTrack.SPBatches.Clear();

            // SP-LoadedKits
            experiment.QIAsymphonyInformation.SPLoadedKitExperiments.Clear();

            // Each sample-prep batch becomes an SPBatchExperiment, with its messages and kit
            // information converted element by element.
            foreach (Ident.ObjectModel.Worklists.WorklistImportExport.QIAsymphony.ThirdLevel.SamplePrepBatch batch in worklist.SamplePrepBatches)
            {
                SPBatchExperiment batchExperiment = new SPBatchExperiment();
                batchExperiment.BatchId = batch.BatchId;

                // Clear SPBatch 

                batchExperiment.Messages.Clear();
                // The batch object is new, so these clears only guarantee empty lists before the
                // appends below.
                batchExperiment.KitInformation.Clear();

                // Batch messages go to the batch's own list, not to the experiment-level
                // BatchTrackMessages.
                FillMessage(batch.Messages, batchExperiment.Messages);

                foreach (Ident.ObjectModel.Worklists.WorklistImportExport.QIAsymphony.FourthLevel.QIAsymphonyKitInformation kitInformation in batch.KitInformation)
                {
                    KitInformationExperiment kitInformationExperiment = new KitInformationExperiment();

                    kitInformationExperiment.ExpirationDate = kitInformation.ExpirationDate;
                    kitInformationExperiment.Homogeneity = kitInformation.Homogeneity;
                    kitInformationExperiment.IdentNo = kitInformation.IdentNo;
                    kitInformationExperiment.LotNumber = kitInformation.LotNumber;
                    kitInformationExperiment.Name = kitInformation.Name;

                    batchExperiment.KitInformation.Add(kitInformationExperiment);
                }

                batchExperiment.StartBatchTime = batch.StartBatchTime;
                batchExperiment.EndBatchTime = batch.EndBatchTime;
                batchExperiment.UserNameOrdered = batch.UserNameOrdered;
                batchExperiment.UserNameStarted = batch.UserNameStarted;
                batchExperiment.SPRunMode = batch.SPRunMode;

                experiment.QIAsymphonyInformation.SamplePreparationTrack.SPBatches.Add(batchExperiment);
            }

            // Loaded kits are copied field by field into the experiment-level
            // SPLoadedKitExperiments, separate from the per-batch KitInformation.
            foreach (var loadedKit in worklist.SamplePrepLoadedKits)
            {
                SPLoadedKitExperiment spLoadedKitExperiment = new SPLoadedKitExperiment();
                spLoadedKitExperiment.ExpiryDate = loadedKit.ExpiryDate;
                spLoadedKitExperiment.LotNumber = loadedKit.LotNumber;
                spLoadedKitExperiment.MaterialNumber = loadedKit.MaterialNumber;
                spLoadedKitExperiment.ProductName = loadedKit.ProductName;
                spLoadedKitExperiment.KitRef = loadedKit.KitRef;
                spLoadedKitExperiment.KitBarcode = loadedKit.KitBarcode;

                experiment.QIAsymphonyInformation.SPLoadedKitExperiments.Add(spLoadedKitExperiment);
            }
        }

        /// <summary>
        /// Copies profile name and concentration, and takes the tube positions as a ToList
        /// snapshot, so the target does not enumerate the worklist's collection afterwards.
        /// </summary>
        private static Target TransformWorklistTarget(WorklistTarget worklistTarget)
        {
            Target target = new Target { TargetProfileName = worklistTarget.TargetProfileName, Concentration = worklistTarget.Concentration };
            target.TubePositions.Clear();
            target.TubePositions.AddRange(worklistTarget.TubePositions.ToList());
            return target;
        }

        /// <summary>
        /// Only Reason and ReasonCode are carried over from the QIAsymphony state history item.
        /// </summary>
        private static StateHistoryItemExperiment TransformStateHistoryItem(Ident.ObjectModel.Worklists.WorklistImportExport.QIAsymphony.FourthLevel.QIAsymphonyStateHistoryItem stateHistoryItem)
        {
            return new StateHistoryItemExperiment() { Reason = stateHistoryItem.Reason, ReasonCode = stateHistoryItem.ReasonCode };
        }

        /// <summary>
        /// Builds a Sample whose release status always starts as NotReleased, converts every
        /// worklist target, and keeps only the state history items that carry some reason
        /// information.
        /// </summary>
        private static Sample TransformWorklistSample(WorklistSample worklistSample)
        {
            Sample sample = new Sample
            {
                SampleId = worklistSample.SampleId,
                SampleProfileName = worklistSample.SampleProfileName,
                SampleType = worklistSample.SampleType,
                ControlType = worklistSample.ControlType,
                CurveVisualization = worklistSample.CurveVisualization,
                OrderComment = worklistSample.OrderComment,
                SampleRelease = new SampleRelease { ReleaseStatus = SampleReleaseStatus.NotReleased },
                UpstreamStatus = worklistSample.UpstreamStatus,
                SPBatchId = worklistSample.SPBatchId,
                KitRef = worklistSample.KitRef,
                ICKitRef = worklistSample.ICKitRef,
                ICConcentration = worklistSample.ICConcentration,
                ICConcentrationFormatted = worklistSample.ICConcentrationFormatted,
                ICConcentrationUnit = worklistSample.ICConcentrationUnit
            };
            sample.Targets.Clear();
            foreach (WorklistTarget worklistTarget in worklistSample.WorklistTargets)
            {
                sample.Targets.Add(TransformWorklistTarget(worklistTarget));
            }

            sample.StateHistoryItems.Clear();
            foreach (Ident.ObjectModel.Worklists.WorklistImportExport.QIAsymphony.FourthLevel.QIAsymphonyStateHistoryItem stateHistoryItem in worklistSample.StateHistoryItems)
            {
                // An item is dropped only when both fields are null or empty. For example, Reason
                // "" with ReasonCode null is skipped, while Reason null with a non-empty
                // ReasonCode is kept.
                if (!string.IsNullOrEmpty(stateHistoryItem.Reason) || !string.IsNullOrEmpty(stateHistoryItem.ReasonCode))
                {
                    sample.StateHistoryItems.Add(TransformStateHistoryItem(stateHistoryItem));
                }
            }
            return sample;
        }

        /// <summary>
        /// Converts one worklist assay and its samples. When the assay has a profile key and the
        /// repository maps it to a plugin key, the current version of that plugin is recorded as
        /// RunOnPluginVersion.
        /// </summary>
        private Assay TransformWorklistAssay(WorklistAssay worklistAssay)
        {
            PluginKey assayProfilePluginKey = null;
            // With a null profile key, or a key the repository can't map, no plugin lookup happens
            // and RunOnPluginVersion keeps its default.
            if (worklistAssay.AssayProfileKey != null)
            {
                IAssayProfileRepository repo = container.Resolve<IAssayProfileRepository>();
                PluginKey key = repo.GetPluginKeyForAssayProfileKey(worklistAssay.AssayProfileKey);
                if (key != null)
                {
                    IPluginManager pluginManager = container.Resolve<IPluginManager>();
                    // Asks for the current version of the plugin rather than using the version
                    // stored in the repository's key.
                    assayProfilePluginKey = pluginManager.GetCurrentVersionOfPlugin(key);
                }
            }

            Assay assay = new Assay
            {
                ProfileName = worklistAssay.AssayProfileName,
                ProfileVersion = worklistAssay.AssayProfileVersion,
                AssayKit = worklistAssay.AssayKit,
                AssayKitExpired = worklistAssay.AssayKit.ExpiryDate < DateTime.Now,
                HasStripTubePattern = worklistAssay.HasStripTubePattern,
                ApplicationMode = worklistAssay.ApplicationMode
            };
            if (assayProfilePluginKey != null)
            {
                assay.RunOnPluginVersion = assayProfilePluginKey.Version;
            }
            assay.Samples.Clear();
            foreach (WorklistSample worklistSample in worklistAssay.WorklistSamples)
            {
                assay.Samples.Add(TransformWorklistSample(worklistSample));
            }
            return assay;
        }

        /// <summary>
        /// Creates a tube at the worklist position with one Acquisition per acquisition setup key
        /// of the merged run profile, each holding an empty Curve to be filled with measured data
        /// later.
        /// </summary>
        private static Tube TransformWorklistTube(WorklistTube worklistTube, Ident.ObjectModel.Profiles.Assay.Run.RunProfile mergedRunProfile)
        {
            Tube tube = new Tube { Position = worklistTube.Position };
            // If the merged profile yields no setup keys, the tube ends up with no acquisitions.
            foreach (var runProfileAcqSetupKey in mergedRunProfile.AllAcquisitionSetupKeys())
            {
                // Only take care about the calibration curve here. Melting curve is not derived form worklists, that's actual data whereas the mixtures/target names come from the profiles.
                Acquisition acquisition = new Acquisition
                {
                    AcquisitionSetupKey = runProfileAcqSetupKey,
                    RawData = new RawData { Curve = new Curve() }
                };

                tube.Acquisitions.Add(acquisition);
            }
            return tube;
        }
        #endregion
    }
}
