/*
 * Runs one thermal-cycler run for the instrument serial number taken from the experiment, from
 * start through result persistence and analysis. StartProcessExecution merges the worklist into a
 * persisted experiment, lets each assay's plugin fill run data, saves the experiment, configures
 * the device adapter and cycling engine, and starts the run. A one-second background wait then
 * decides whether the start succeeded. A device error or execution failure before that point flags
 * the start as failed and ends the wait early. During the run, engine step events append measured
 * values to each tube's raw curves and a timer publishes remaining-time progress. When the run
 * completes, the experiment status, results and audit entry are stored, ProcessCompletedEvent is
 * published and analysis starts on a task; RestoreRun repeats whichever of these steps a
 * persistence failure left undone.
 */
namespace Ident.Run.Services.RunPerformance
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Ident.Controls;
    using Ident.Infrastructure;
    using Ident.Infrastructure.Events;
    using Ident.Infrastructure.Events.Process;
    using Ident.Infrastructure.Interfaces;
    using Ident.Infrastructure.Interfaces.Plugins.ReusableResults;
    using Ident.Infrastructure.Services;
    using Ident.Infrastructure.TransferObjects;
    using Ident.ObjectModel.ApplicationSettings;
    using Ident.ObjectModel.AuditTrail;
    using Ident.ObjectModel.DataTypes;
    using Ident.ObjectModel.Experiments;
    using Ident.ObjectModel.Experiments.RunResult;
    using Ident.ObjectModel.Profiles;
    using Ident.ObjectModel.Profiles.Assay;
    using Ident.ObjectModel.Profiles.Assay.Run;
    using Ident.ObjectModel.Worklists;
    using Ident.Run.InternalEvents;
    using Ident.Run.Services.CyclerService.Acquisition.Events;
    using Ident.Run.Services.PatientDatabaseService.Events;
    using Microsoft.Practices.Composite.Events;
    using Microsoft.Practices.Composite.Presentation.Events;
    using Unity;
    using Ralsatra.ApplicationFramework.Foundation.Data;
    using Ralsatra.ApplicationFramework.Foundation.Events;
    using Ralsatra.ApplicationFramework.Foundation.Exceptions;
    using Ralsatra.ApplicationFramework.Foundation.Logging;
    using Ralsatra.ApplicationFramework.Foundation.Security;
    using Ralsatra.ApplicationFramework.Foundation.Services;
    using Ralsatra.ApplicationFramework.Foundation.Utility;
    using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
    using Ralsatra.ApplicationFramework.Internationalization;
    using RotorGene.RGQDeviceController.Common;
    using RotorGene.RGQDeviceController.Common.Types;
    using RotorGene.RGQDeviceController.Engine;
    using RotorGene.RGQDeviceController.Engine.Foundation;
    using RotorGene.RGQDeviceController.Engine.Run;
    using Ident.Run.Services;
    using Ident.Infrastructure.Interfaces.Plugins;
    using Microsoft.Practices.Unity.InterceptionExtension;
    using Qiagen.QiaAuth.Services;

    /// <summary>
    /// This class represents the interface for starting and executing the process.
    /// </summary>
    public class ProcessController : ServiceBase, IProcessController, IDisposable
    {
        /// <summary>
        /// Holds clones of assay profiles, without persistence information, keyed by profile key.
        /// InitializeAssayProfileCache fills it when a run starts. GetTubes,
        /// CalculateTotalNumberOfTubesAboveToAssay and PrepareTubePositions read it and need it
        /// filled first: GetTubes throws NoAssayProfileFound for a missing key, and the others
        /// index the dictionary directly. Entries are only added when their key is missing.
        /// </summary>
        private readonly Dictionary<AssayProfileKey, AssayProfile> assayProfileCache;
        private readonly IUnityContainer container;

        private readonly IDeviceAdapter deviceAdapter;

        private readonly Ident.Run.Services.HWStatusController.IRunCyclingEngine runCyclingEngine;
        private readonly IWorklistToExperimentTransformer worklistToExperimentTransformer;
        private readonly IExperimentRepository experimentRepository;
        private readonly IWorklistRepository worklistRepository;
        private readonly IAssayProfileRepository assayProfileRepository;
        private readonly IIdentAuditTrailLogger identAuditTrailLogger;
        private readonly IUnitOfWorkFactory unitOfWorkFactory;
        private readonly IMasterDataService masterdataService;
        private readonly ISessionController sessionController;
        private readonly ISystemConstantsService systemConstantsService;
        /// <summary>
        /// Tubes come in groups of this size on a strip rotor. GetTubes pads each assay's tube
        /// count up to a multiple of it before an assay that uses strip tubes.
        /// </summary>
        private const int NumberTubesPerStripTube = 4;

        private IPluginManager pluginManager;

        /// <summary>
        /// The timer for updating the actual curve data.
        /// </summary>
        private Timer curveUpdateTimer;

        /// <summary>
        /// A copy of the list last returned by GetTubes. GetCurrentTotalCurveData reads it by the
        /// same index as Experiment.Tubes, so GetTubes must have run before curve data is
        /// requested.
        /// </summary>
        private IList<TubeTO> tubesFromCurrentRun;
        /// <summary>
        /// A deep-clone snapshot of the experiment, taken by SetAndLogOverallExperimentStatus on
        /// its first attempt. A retry with IsRestoreRequired set rebuilds Experiment from this
        /// snapshot.
        /// </summary>
        private Experiment newExperiment;
        /// <summary>
        /// The total estimated run time. Together with estimatedTimeRemaining it gives the
        /// completion percentage. Both start from the run structure's estimate, and the timer later
        /// refreshes them from the engine.
        /// </summary>
        private TimeSpan amountOfAllTime;
        private TimeSpan estimatedTimeRemaining;
        /// <summary>
        /// The engine's TimeRemaining seen on the last timer tick. When the engine reports the same
        /// value again, the tick counts down locally instead of taking it.
        /// </summary>
        private TimeSpan oldTime;
        /// <summary>
        /// Set in AfterStartRunWait once the start wait ends without a failure. After that, device
        /// errors are only recorded rather than failing the start, an execution failure stops the
        /// run, and OnRunComplete persists the results.
        /// </summary>
        private bool startOfRunSuccessful;
        /// <summary>
        /// Set by CancelProcess and reset at each start. SetAndLogOverallExperimentStatus uses it
        /// to tell a user cancel from an abort after hibernation.
        /// </summary>
        private bool isCancelProcessFired;
        /// <summary>
        /// Set by the first device error or execution failure that arrives before the start has
        /// succeeded. Being already set keeps the early wait-over event from being published twice.
        /// AfterStartRunWait reads it to report the start as failed.
        /// </summary>
        private bool startRunFailed;
        /// <summary>
        /// Set when a device error reports a fan startup failure. It is passed into every
        /// ProcessCompletedArguments published by this instance.
        /// </summary>
        private bool fanHardwareError;
        /// <summary>
        /// Starts true and is set to false if any assay's plugin reports that it does not support
        /// curve visualization. No shown code sets it back to true, so once false it stays false
        /// for this instance.
        /// </summary>
        private bool isCurveVisualizationSupported;
        /// <summary>
        /// Set once the final status has been persisted and the completion event sent. RestoreRun
        /// then skips those two steps so they are not logged and published again.
        /// </summary>
        private bool doNotLogTwice;
        /// <summary>
        /// Set only after analysis has committed without an exception. RestoreRun starts analysis
        /// only while this flag is still false.
        /// </summary>
        private bool isAnalysisDone;
        private IAnalysisService analysisService;
        /// <summary>
        /// An instrument-scoped log. The InstrumentSerialNumber setter and OnCleanUpDone set its
        /// scope to the current serial number.
        /// </summary>
        private ILog log;
        private IDispatcher dispatcher;
        private IRalsatraLoggerFacade loggerFacade;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessController"/> class.
        /// </summary>
        public ProcessController(IEventAggregator eventAggregator, IRalsatraLoggerFacade loggerFacade, IUnityContainer container, IDeviceAdapter deviceAdapter,
            Ident.Run.Services.HWStatusController.IRunCyclingEngine runCyclingEngine, IWorklistToExperimentTransformer worklistToExperimentTransformer,
            IExperimentRepository experimentRepository, IWorklistRepository worklistRepository, IAssayProfileRepository assayProfileRepository,
            IIdentAuditTrailLogger identAuditTrailLogger, IUnitOfWorkFactory unitOfWorkFactory, IMasterDataService masterdataService,
            ISessionController sessionController, ISystemConstantsService systemConstantsService, IDispatcher dispatcher, IPluginManager pluginManager)
            : base(eventAggregator, loggerFacade)
        {
            this.assayProfileCache = new Dictionary<AssayProfileKey, AssayProfile>();
            this.container = container;
            this.deviceAdapter = deviceAdapter;
            this.runCyclingEngine = runCyclingEngine;
            this.worklistToExperimentTransformer = worklistToExperimentTransformer;
            this.experimentRepository = experimentRepository;
            this.worklistRepository = worklistRepository;
            this.assayProfileRepository = assayProfileRepository;
            this.identAuditTrailLogger = identAuditTrailLogger;
            this.unitOfWorkFactory = unitOfWorkFactory;
            this.masterdataService = masterdataService;
            this.sessionController = sessionController;
            this.systemConstantsService = systemConstantsService;
            this.dispatcher = dispatcher;
            this.loggerFacade = loggerFacade;
            this.pluginManager = pluginManager;

            // The log is scoped by the InstrumentSerialNumber setter, so it exists before the
            // first run; curve visualization is supported until a plugin of the run says not.
            this.log = container.Resolve<ILog>();
            this.isCurveVisualizationSupported = true;

            // Both handlers run on the UI thread. The false argument keeps only a weak reference
            // to this subscriber. OnAnalysisFinishedEvent ignores events for other serial numbers,
            // while OnPersistenceException handles every published event.
            this.EventAggregator.GetEvent<AnalysisFinishedEvent>().Subscribe(this.OnAnalysisFinishedEvent, ThreadOption.UIThread, false, null);
            this.EventAggregator.GetEvent<PersistenceExceptionEvent>().Subscribe(this.OnPersistenceException, ThreadOption.UIThread, false, null);
        }

        /// <summary>
        /// Returns the instrument serial number the process controller is operating on.
        /// </summary>
        public string InstrumentSerialNumber
        {
            get
            {
                return this.instrumentSerialNumber;
            }

            // Only SetExperiment calls this setter. Besides storing the serial number, it rescopes
            // the log, so every later log line of this run carries the instrument's serial.
            private set
            {
                this.instrumentSerialNumber = value;
                this.log.InstrumentScopeIdentifier = value;
            }
        }

        private string instrumentSerialNumber;

        /// <summary>
        /// Returns the system settings for finishing a run.
        /// </summary>
        public FinishRunSystemSettings FinishRunSysSettings { get; private set; }

        /// <summary>
        /// Returns whether the curve visualization is supported by all plugins of the experiment.
        /// </summary>
        public bool IsCurveVisualizationSupported
        {
            get
            {
                return this.isCurveVisualizationSupported;
            }
        }

        /// <summary>
        /// Gets or sets the exception of a failed run.
        /// </summary>
        public RalsatraException RunFailedException { get; set; }

        /// <summary>
        /// Gets or sets whether a restore of the run is required.
        /// </summary>
        public bool IsRestoreRequired { get; set; }

        /// <summary>
        /// Gets or sets whether the analysis is running.
        /// </summary>
        public bool IsAnalysisRunning { get; set; }

        /// <summary>
        /// Returns the tube list that will be executed.
        /// </summary>
        [Tag("ServiceCall")]
        [SuppressMessage("Microsoft.Usage", "CA1024", Justification = "RK: Method is too complex to be a property.")]
        public IEnumerable<TubeTO> GetTubes()
        {
            // Builds one entry per rotor position, in position order. Each assay, taken in
            // experiment order, contributes its samples' tubes. On a 72-well rotor, empty tubes
            // are inserted when the next assay uses strip tubes. Any remaining positions up to the
            // experiment's tube count are then filled with empty tubes. Example: assay A has 6
            // tubes and assay B uses strip tubes. A fills positions 1 to 6, the padding adds empty
            // tubes at 7 and 8, and B starts at 9.
            var runTubes = new List<TubeTO>();
            var numberOfTubes = this.Experiment.Tubes.Count;
            var tubePosCounter = 0;
            var currentTubePos = 1;
            foreach (var assay in this.Experiment.Assays)
            {
                if (!this.assayProfileCache.ContainsKey(assay.AssayProfileKey))
                {
                    throw new RalsatraException(new RalsatraMessage(Ident.Run.Resources.ErrorMessages.MessageKeys.ProcessController_NoAssayProfileFound, currentTubePos));
                }

                var assayProfile = this.assayProfileCache[assay.AssayProfileKey];

                // Adds this assay's sample tubes and returns the first position after them. A
                // sample that does not fit its range throws before any padding is computed.
                currentTubePos = this.GetCurrentTubePosition(runTubes, numberOfTubes, currentTubePos, assay, assayProfile);

                var tubePosAfterAssay = 0;

                // For the last assay, or any rotor other than the 72-well type, this is false and
                // no padding is added.
                if (this.DoesNextAssayHaveNewStripTube(assay))
                {
                    // The last bunch of tube at the end of the assay must all be from the same tubePosCounter.
                    // This calculation ensures that the empty tube positions are added after the strip tube of the assay
                    // and so that the total of tubes is an integral multiple of NumberTubesPerStripTube.
                    // For example: 16 Tubes + 12 Tubes + 16 Tubes + 2 empty Tubes = 46 which is no integral multiple of 4 so
                    // 16 Tubes + 12 Tubes + 16 Tubes + 2 empty Tubes + 2 empty Tubes are needed before the next assay starts.
                    var numberOfTubesInLastBunch =
                        CalculateTotalNumberOfTubesAboveToAssay(this.Experiment.Assays.IndexOf(assay), tubePosCounter) % NumberTubesPerStripTube;
                    // A remainder of zero means the count already ends on a strip boundary.
                    // tubePosAfterAssay then stays 0 and currentTubePos is unchanged.
                    if (numberOfTubesInLastBunch != 0)
                    {
                        tubePosAfterAssay = NumberTubesPerStripTube - numberOfTubesInLastBunch;
                        tubePosCounter += tubePosAfterAssay;
                        // Fills positions currentTubePos up to currentTubePos + tubePosAfterAssay
                        // - 1. For 6 tubes, the remainder is 2, so 2 padding tubes go at positions
                        // 7 and 8. tubePosCounter also grows by 2, so later boundary checks count
                        // this padding too.
                        for (var i = currentTubePos; i < currentTubePos + tubePosAfterAssay; i++)
                        {
                            this.AddEmptyTube(runTubes, i);
                        }
                    }
                }

                // Moves past the padding, or by zero when none was added, so the next assay starts
                // at the first position after its strip boundary.
                currentTubePos += tubePosAfterAssay;
            }

            // Fills every position from currentTubePos through the experiment's tube count with an
            // empty tube. If the assays already reach that count, nothing is added.
            this.AddEmptyTubeTO(runTubes, numberOfTubes, currentTubePos);
            // Stores a separate list, so the caller can change the returned list without changing
            // the copy that curve data is matched against.
            this.tubesFromCurrentRun = new List<TubeTO>(runTubes);
            return runTubes;
        }

        /// <summary>
        /// For each sample in turn, finds its profile by name in the assay profile. A missing
        /// profile throws NoSampleProfileFound. The sample's range is the run of NumberOfTubes
        /// consecutive positions starting at currentTubePos, and each sample then advances
        /// currentTubePos by that count. Each exception carries the first position of the failing
        /// sample.
        /// </summary>
        private int GetCurrentTubePosition(IList<TubeTO> res, int numberOfTubes, int currentTubePos, Assay assay, AssayProfile assayProfile)
        {
            foreach (var sample in assay.Samples)
            {
                var sampleProfile = assayProfile.SampleProfiles.FirstOrDefault(sp => sp.Name == sample.SampleProfileName);

                if (sampleProfile == null)
                {
                    throw new RalsatraException(new RalsatraMessage(Ident.Run.Resources.ErrorMessages.MessageKeys.ProcessController_NoSampleProfileFound, currentTubePos));
                }

                // Example: currentTubePos 5 and NumberOfTubes 3 give the range 5, 6, 7. The next
                // sample then starts at 8.
                var assaysTubeRange = Enumerable.Range(currentTubePos, sampleProfile.NumberOfTubes.Value);

                // Every position the sample reports must lie inside its range. Example: a sample
                // whose range is 5 to 7 but which reports position 8 throws SampleTubesNotInRange.
                if (sample.GetTubePositionsOfSample().Any(p => !assaysTubeRange.Contains(p)))
                {
                    throw new RalsatraException(new RalsatraMessage(Ident.Run.Resources.ErrorMessages.MessageKeys.ProcessController_SampleTubesNotInRange, currentTubePos));
                }

                // Tube entries are created for the whole range, not only for the positions the
                // sample reports.
                this.AddTubeDetails(res, numberOfTubes, currentTubePos, assay, assayProfile, sample, assaysTubeRange);
                currentTubePos += sampleProfile.NumberOfTubes.Value;
            }

            return currentTubePos;
        }

        /// <summary>
        /// Adds one selected TubeTO for each position in the range. Each carries the assay profile
        /// names, the sample identity and type, the curve color and style, and the sample's
        /// upstream status.
        /// </summary>
        private void AddTubeDetails(IList<TubeTO> res, int numberOfTubes, int currentTubePos, Assay assay, AssayProfile assayProfile, Sample sample, IEnumerable<int> sampleTubeRange)
        {
            foreach (var tubePos in sampleTubeRange)
            {
                // Throws SampleTubesExceedsCapacity when a position lies past the experiment's
                // tube count. Tubes added for earlier positions stay in the list, but GetTubes
                // does not return it because the exception propagates.
                if (tubePos > numberOfTubes)
                {
                    throw new RalsatraException(new RalsatraMessage(Ident.Run.Resources.ErrorMessages.MessageKeys.ProcessController_SampleTubesExceedsCapacity, currentTubePos));
                }

                var tmpTubeTO = new TubeTO
                                {
                                    AssayProfileName = assay.ProfileName,
                                    AssayProfileNameShort = assayProfile.ShortName,
                                    SampleId = sample.SampleId,
                                    SampleType = sample.MapSampleOrControlTypeToString(),
                                    TubePosition = tubePos,
                                    IsSelected = true,
                                    TubeColor = sample.CurveVisualization.Color,
                                    TubeCurveStyle = sample.CurveVisualization.Style,
                                    CurrentStreamStatus = sample.UpstreamStatus
                                };

                // The tooltip for a control shows the translated control type. Any other sample
                // shows its translated sample type.
                tmpTubeTO.SampleTypeToolTip = sample.SampleType == SampleType.Control
                                                  ? new EnumTranslator<ControlType>().Translate(sample.ControlType).Translation.ToStringUI()
                                                  : new EnumTranslator<SampleType>().Translate(sample.SampleType).Translation.ToStringUI();
                res.Add(tmpTubeTO);
            }
        }

        /// <summary>
        /// Sums NumberOfTubes over every sample of the assays at indexes 0 through assayIndex, then
        /// adds the padding already inserted. Example: assays of 16 and 12 tubes, assayIndex 1 and
        /// 0 padding give 28. 28 mod 4 is 0, so no padding follows.
        /// </summary>
        private int CalculateTotalNumberOfTubesAboveToAssay(int assayIndex, int numberOfEmptyTubes = 0)
        {
            var numberOfTubes = 0;
            for (var i = 0; i <= assayIndex; i++)
            {
                // Returns null for an index past the end of the list, and that index is then
                // skipped.
                var assay = this.Experiment.Assays.ElementAtOrDefault(i);
                if (assay != null)
                {
                    var profile = this.assayProfileCache[assay.AssayProfileKey];
                    foreach (var sample in assay.Samples)
                    {
                        // Assumes each sample profile exists. In GetTubes, GetCurrentTubePosition
                        // has already thrown for a missing profile in this assay or any earlier
                        // one.
                        var sampleProfile = profile.SampleProfiles
                            .FirstOrDefault(sp => sp.Name == sample.SampleProfileName);

                        numberOfTubes += sampleProfile.NumberOfTubes.Value;
                    }
                }
            }

            numberOfTubes += numberOfEmptyTubes;
            return numberOfTubes;
        }

        /// <summary>
        /// Returns true only when a following assay exists, the experiment's rotor type is the
        /// 72-well rotor, and that next assay has a strip tube pattern.
        /// </summary>
        private bool DoesNextAssayHaveNewStripTube(Assay assay)
        {
            var hasStripTubePattern = false;
            var nextAssay = this.Experiment.Assays.ElementAtOrDefault(this.Experiment.Assays.IndexOf(assay) + 1);
            if (nextAssay != null)
            {
                // Strip padding applies only to the rotor whose name matches the system constant
                // for the 72-well type.
                if (this.Experiment.RotorTypeName == this.systemConstantsService.Rotor72WellTypeName)
                {
                    hasStripTubePattern = nextAssay.HasStripTubePattern;
                }
            }

            return hasStripTubePattern;
        }

        /// <summary>
        /// The upper bound is inclusive. Example: currentTubePosition 45 and numberOfTubes 46 add
        /// empty tubes at 45 and 46. A start past the count adds nothing.
        /// </summary>
        private void AddEmptyTubeTO(IList<TubeTO> res, int numberOfTubes, int currentTubePosition)
        {
            for (var tubePosition = currentTubePosition; tubePosition <= numberOfTubes; tubePosition++)
            {
                this.AddEmptyTube(res, tubePosition);
            }
        }

        /// <summary>
        /// Marks the entry empty with the translated empty-tube label at the given position and
        /// appends it.
        /// </summary>
        private void AddEmptyTube(IList<TubeTO> res, int tubePos)
        {
            var tmpEmpTubeTO = new TubeTO();
            tmpEmpTubeTO.SetEmpty(tubePos, Ident.Run.Resources.Labels.lbl_TubeListView_TubeEmpty);
            res.Add(tmpEmpTubeTO);
        }

        /// <summary>
        /// Return the associated experiment application mode, <see cref="ApplicationMode" />.
        /// </summary>
        public ApplicationMode ExperimentApplicationMode
        {
            get
            {
                // Returns null when no experiment has been set yet.
                return this.Experiment == null ? null : this.Experiment.ApplicationMode;
            }
        }

        /// <summary>
        /// Returns all the curve data.
        /// </summary>
        [Tag("ServiceCall")]
        public IEnumerable<CurveDataTO> GetCurrentTotalCurveData
        {
            get
            {
                // Builds one curve for each acquisition of each experiment tube. The tube at index
                // i is paired with tubesFromCurrentRun at index i, so both lists must be in the
                // same order and the copy must be at least as long.
                var totalCurveData = new List<CurveDataTO>();
                var tubeIndex = 0;
                foreach (var fullRunTube in this.Experiment.Tubes)
                {
                    var emptyRun = false;
                    var tmpTube = this.tubesFromCurrentRun[tubeIndex];
                    // A tube with no sample id still produces curves, but without color, style or
                    // sample details, and with the default range of 1 to 55.
                    if (string.IsNullOrEmpty(tmpTube.SampleId))
                    {
                        emptyRun = true;
                    }

                    // Advances in step with the foreach over Experiment.Tubes so that the two
                    // lists stay aligned.
                    tubeIndex++;

                    foreach (var acquisition in fullRunTube.Acquisitions)
                    {
                        var tmpData = new List<Point>();
                        for (var j = 0; j < acquisition.RawData.Curve.Data.Count; j++)
                        {
                            // In a cycling acquisition, x is the 1-based cycle number. The third
                            // raw value therefore plots at x = 3.
                            if (acquisition.AcquisitionSetupKey.RunProfileEntryType == RunProfileEntryType.Cycling)
                            {
                                tmpData.Add(new Point(j + 1, acquisition.RawData.Curve.Data[j]));
                            }
                            else
                            {
                                // In a melt acquisition, x is the temperature recorded at the same
                                // index for the acquisition's run entry. RunProfileEntryIndex is
                                // 1-based, hence the -1. OnMeltAcquireStepCompleted fills these
                                // temperature curves.
                                tmpData.Add(new Point(this.Experiment.RunResult.MeltTemperatures[acquisition.AcquisitionSetupKey.RunProfileEntryIndex - 1].Data[j], acquisition.RawData.Curve.Data[j]));
                            }
                        }

                        // These values are the range sent for empty tubes. Non-empty tubes replace
                        // them below, except that a cycling curve keeps the start value 1.
                        var startTemperature = 1;
                        var endTemperature = 55;
                        if (emptyRun)
                        {
                            totalCurveData.Add(new CurveDataTO(fullRunTube.Position, acquisition.AcquisitionSetupKey, startTemperature, endTemperature, tmpData));
                        }
                        else
                        {
                            var col = tmpTube.TubeColor;

                            // Converts the tube's color components into a media Color for drawing.
                            var tmpMediaColor = new Color { A = col.Alpha, R = col.Red, G = col.Green, B = col.Blue };
                            if (acquisition.AcquisitionSetupKey.RunProfileEntryType == RunProfileEntryType.Cycling)
                            {
                                // For cycling, the end of the range is the repetition count of the
                                // first cycling entry in which some step lists this acquisition
                                // key. For example, 40 repetitions give a range of 1 to 40.
                                endTemperature = this.Experiment.MergedRunProfile.RunProfileEntries.Where(cyclingEntry => cyclingEntry is CyclingRunProfileEntry)
                                                     .Select(cyclingEntry => cyclingEntry as CyclingRunProfileEntry)
                                                     .FirstOrDefault(cyclingRunProf => cyclingRunProf.CyclingSteps.Count(steps => steps.AcquisitionSetupKeys.Contains(acquisition.AcquisitionSetupKey)) != 0)
                                                     .NumberOfRepetitions;
                            }
                            else
                            {
                                // Selects the melt entries that list this acquisition key. The
                                // first of them supplies both ends of the range.
                                var meltRunProfileEntries = this.Experiment.MergedRunProfile.RunProfileEntries.Where(meltEntry => meltEntry is MeltRunProfileEntry)
                                  .Select(meltEntry => meltEntry as MeltRunProfileEntry)
                                  .Where(meltRunProf => meltRunProf.AcquisitionSetupKeys.Contains(acquisition.AcquisitionSetupKey));

                                // The start is floored and the end ceilinged, so the range covers
                                // the whole melt. Example: 65.5 to 94.2 becomes 65 to 95.
                                startTemperature = (int)Math.Floor(meltRunProfileEntries.FirstOrDefault().StartTemperature);
                                endTemperature = (int)Math.Ceiling(meltRunProfileEntries.FirstOrDefault().EndTemperature);
                            }

                            totalCurveData.Add(new CurveDataTO(fullRunTube.Position, acquisition.AcquisitionSetupKey, startTemperature, endTemperature, tmpData, tmpMediaColor, tmpTube.TubeCurveStyle, tmpTube.SampleId, tmpTube.SampleType, tmpTube.AssayProfileName));
                        }
                    }
                }

                return totalCurveData;
            }
        }

        /// <summary>
        /// Returns the start time of the whole run profile.
        /// </summary>
        [Tag("ServiceCall")]
        public DateTime ProcessStartTime
        {
            get
            {
                return this.Experiment.CreationDate;
            }
        }

        /// <summary>
        /// Returns the percentage of completion.
        /// </summary>
        [Tag("ServiceCall")]
        public int GetProcessCompletedPercentage
        {
            get
            {
                // 100 minus the remaining share, truncated to an int. Example: 15 minutes
                // remaining of 60 gives 0.25 × 100 = 25, so 75 is returned.
                return 100 - (int)((this.EstimatedTimeRemaining.Ticks / (double)this.amountOfAllTime.Ticks) * 100);
            }
        }

        /// <summary>
        /// Returns the estimated remaining time.
        /// </summary>
        [Tag("ServiceCall")]
        public TimeSpan EstimatedTimeRemaining
        {
            get
            {
                return this.estimatedTimeRemaining;
            }

            private set
            {
                // An unchanged value publishes nothing, so repeated ticks with the same remaining
                // time do not flood subscribers.
                if (this.estimatedTimeRemaining == value)
                {
                    return;
                }

                this.estimatedTimeRemaining = value;
                // The progress event carries the serial number, the new remaining time, and the
                // percentage computed from it against the current total.
                var args = new ProcessProgressArguments(this.InstrumentSerialNumber, this.estimatedTimeRemaining, this.GetProcessCompletedPercentage);
                this.EventAggregator.GetEvent<ProcessProgressEvent>().Publish(args);
            }
        }

        /// <summary>
        /// Write-only. A change publishes progress using the current remaining time.
        /// CreateAndExecuteRunStructure sets the backing field directly, so the run's start
        /// publishes no progress event from here.
        /// </summary>
        private TimeSpan AmountOfAllTime
        {
            set
            {
                if (this.amountOfAllTime == value)
                {
                    return;
                }

                this.amountOfAllTime = value;
                var args = new ProcessProgressArguments(this.InstrumentSerialNumber, this.estimatedTimeRemaining, this.GetProcessCompletedPercentage);
                this.EventAggregator.GetEvent<ProcessProgressEvent>().Publish(args);
            }
        }

        /// <summary>
        /// Returns the acquisition setup keys.
        /// </summary>
        [Tag("ServiceCall")]
        public IEnumerable<AcquisitionSetupKey> AcquisitionSetupKeys
        {
            get
            {
                return this.Experiment.MergedRunProfile.AllAcquisitionSetupKeys();
            }
        }

        /// <summary>
        /// Adds the temperature lists, as well as the device information, to the experiment result.
        /// </summary>
        /// <param name="runStructure">
        /// The run structure.
        /// </param>
        private void AddTemperatureValueToExperiment(IRunStructure runStructure)
        {
            // Copies the run's temperature log into the run result. RunResult must already exist.
            // In this class it is created when the run starts or in OnRunComplete.
            ExperimentRunResult runResult = this.Experiment.RunResult;

            var temperatureInside = new Curve();
            var temperatureOutside = new Curve();
            var referenceTemperature = new Curve();
            var timestamp = new Curve();

            // Fills four parallel curves, one value per log entry at the same index. Timestamps
            // are stored as DateTime ticks.
            foreach (var entry in runStructure.TemperatureLog)
            {
                temperatureInside.Data.Add(entry.ChamberSensorTemperature);
                temperatureOutside.Data.Add(entry.AmbientTemperature);
                referenceTemperature.Data.Add(entry.ReferenceTemperature);
                timestamp.Data.Add(entry.Timestamp.Ticks);
            }

            runResult.TemperatureInside = temperatureInside;
            runResult.TemperatureOutside = temperatureOutside;
            runResult.ReferenceTemperature = referenceTemperature;
            runResult.Timestamp = timestamp;
            // The start time is the experiment's creation date, not a time taken from the device.
            runResult.StartTime = this.Experiment.CreationDate;
            // The end time becomes the current UTC time, replacing the value OnRunComplete set
            // moments earlier.
            runResult.EndTime = DateTime.Now.ToUniversalTime();
            runResult.UserStartingRun = this.Experiment.OperatorName;
        }

        /// <summary>
        /// Adds the device information gathered from the cycling engine.
        /// </summary>
        /// <param name="engine">
        /// The engine.
        /// </param>
        private void AddDeviceInformationToExperiment(ICyclingEngine engine)
        {
            // Creates the run result when it is missing. StartProcessExecution calls this from its
            // finally block, so a run result exists from the start onwards whenever an engine was
            // found.
            if (this.Experiment.RunResult == null)
            {
                this.Experiment.RunResult = new ExperimentRunResult();
            }

            ExperimentRunResult resultContainer = this.Experiment.RunResult;

            // HeatingCooling is rebuilt from scratch on each call. This method runs at the start
            // and again at the end, and rebuilding keeps entries from repeating.
            resultContainer.HeatingCooling.Clear();
            // The first line is the start time in local time: the short date, two spaces, the
            // short time, a dot, the seconds, and two trailing spaces. One formatted line per
            // calibrated shoot value follows.
            resultContainer.HeatingCooling.Add(string.Concat(
                this.Experiment.RunResult.StartTime.ToLocalTime().ToShortDateString(),
                "  ",
                this.Experiment.RunResult.StartTime.ToLocalTime().ToShortTimeString(),
                ".",
                this.Experiment.RunResult.StartTime.ToLocalTime().Second,
                "  "));

            foreach (KeyValuePair<string, double> calibratedShootVal in engine.Device.CalibratedShoots)
            {
                string value =
                    new RalsatraMessage(Ident.Run.Resources.TechnicalMessages.MessageKeys.ProcessController_ExperimentRunResult_CalibratedShoot, calibratedShootVal.Key, calibratedShootVal.Value).ToString();

                resultContainer.HeatingCooling.Add(value);
            }

            resultContainer.RotorCalibratingValueGlobal = engine.Device.RotorCalibrationPosition;

            // The device run count is read only while the stored count is zero, so the count
            // captured at the start is kept at the end.
            if (resultContainer.MachineRunCount == 0)
            {
                resultContainer.MachineRunCount = engine.Device.GetRunCount();
            }

            // The following strings are deliberately not translated since they represent REAL technical details that will otherwise barely be recognizable by technical support.
            resultContainer.ProgramVersion = new RalsatraMessage(Ident.Run.Resources.TechnicalMessages.MessageKeys.ProcessController_ExperimentRunResult_ProgramVersion, this.container.Resolve<ISecurityConfiguration>().ApplicationName, this.container.Resolve<ISecurityConfiguration>().ApplicationVersion).ToString();

            resultContainer.MachineVersion = new RalsatraMessage(Ident.Run.Resources.TechnicalMessages.MessageKeys.ProcessController_ExperimentRunResult_MachineVersion, engine.Device.DeviceInfo.FirmwareVersionMajor, engine.Device.DeviceInfo.FirmwareVersionMinor, engine.Device.DeviceInfo.FirmwareVersionBuild).ToString();

            // Rebuilt from the second value of each OTV calibration pair. The first value of each
            // pair is not stored.
            resultContainer.CalibratedTemperatures.Clear();

            foreach (Tuple<double, double> entry in engine.Device.OTVCalibration)
            {
                resultContainer.CalibratedTemperatures.Add(entry.Item2);
            }

            resultContainer.DistributionChannel = engine.Device.DeviceInfo.DistributionChannel;
            resultContainer.OpticValue = engine.Device.DeviceInfo.OpticsConfigurationKey;
        }

        /// <summary>
        /// Aborts the current process.
        /// </summary>
        [Tag("ServiceCall")]
        public void CancelProcess()
        {
            // The flag is set before stopping, so that SetAndLogOverallExperimentStatus records
            // the resulting abort as Aborted even if a hibernation error was also recorded.
            this.isCancelProcessFired = true;
            this.runCyclingEngine.StopRun(this.InstrumentSerialNumber);
        }

        /// <summary>
        /// Releases the cycler.
        /// </summary>
        [Tag("ServiceCall")]
        public void ReleaseCycler()
        {
            // Writes an audit entry naming the cycler in its own transaction, then tells
            // subscribers the instrument is free. The experiment itself is not changed.
            var devicename = this.runCyclingEngine.GetCyclerNameBySerialNumber(this.InstrumentSerialNumber);

            using (var unitOfWork = this.unitOfWorkFactory.Create())
            {
                using (var transaction = unitOfWork.StartTransaction())
                {
                    this.identAuditTrailLogger.Log(AuditTrailContext.HardwareStatus, new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_CyclerReleased_adt, devicename));
                    transaction.Commit();
                }
            }

            this.EventAggregator.GetEvent<InstrumentReleasedEvent>().Publish(new InstrumentReleasedArguments() { SerialNumber = this.InstrumentSerialNumber });
        }

        public void StopErrorBeep()
        {
            // Forwards to the notification service for this instrument.
            this.container.Resolve<IRunStatusNotificationService>().StopErrorBeep(this.InstrumentSerialNumber);
        }

        /// <summary>
        /// Executes an OTV calibration run, with the given instrument
        /// and the given OTV temperature data array.
        /// </summary>
        /// <param name="instrumentSerialNumberParameter">
        /// The serial number of the instrument to execute
        /// the optical test run on.
        /// </param>
        /// <param name="data">
        /// The OTV calibration data.
        /// </param>
        [Tag("ServiceCall")]
        public void ExecuteOTVRun(string instrumentSerialNumberParameter, double[] data)
        {
            // Uses the serial number passed in, not this controller's. No engine events are
            // registered for this run, so only the engine's own handling applies.
            this.runCyclingEngine.GetCyclingEngine(instrumentSerialNumberParameter).ExecuteOTVRun(data);
        }

        #region error handling

        /// <summary>
        /// Called on power mode changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void OnPowerModeChanged(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
        {
            // A suspend and a resume both record the hibernation error text, at most once, because
            // of the Contains checks. Only a resume stops the run.
            // SetAndLogOverallExperimentStatus later finds this text and turns an abort not caused
            // by a user cancel into Error.
            var hiberErrorText = new RalsatraMessage(Ident.Run.Resources.ErrorMessages.MessageKeys.ProcessController_WindowsHibernateError).ToStringUI();

            if (e != null)
            {
                if (e.Mode == Microsoft.Win32.PowerModes.Suspend)
                {
                    var logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_SuspendDuringRun);
                    this.Logger.Log(RalsatraLogLevel.Info, RalsatraLogCategory.Application, logMessage);

                    // No experiment means no run is being tracked, so only the log line is
                    // written.
                    if (this.Experiment != null && !this.Experiment.Errors.Contains(hiberErrorText))
                    {
                        this.Experiment.Errors.Add(hiberErrorText);
                    }
                }
                else if (e.Mode == Microsoft.Win32.PowerModes.Resume)
                {
                    var logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_ResumeDuringRun);
                    this.Logger.Log(RalsatraLogLevel.Info, RalsatraLogCategory.Application, logMessage);

                    if (this.Experiment != null && !this.Experiment.Errors.Contains(hiberErrorText))
                    {
                        this.Experiment.Errors.Add(hiberErrorText);
                    }

                    // Stops the run on the instrument this controller tracks. The engine's later
                    // status then reaches SetAndLogOverallExperimentStatus as Aborted.
                    this.runCyclingEngine.StopRun(this.InstrumentSerialNumber);
                }
            }
        }

        #endregion

        /// <summary>
        /// a destructor to clean up.
        /// </summary>
        ~ProcessController()
        {
            // Removes this instance's handler from the static SystemEvents.PowerModeChanged event.
            this.DeregisterHibernateEvent();
        }

        /// <summary>
        /// Starts the process execution.
        /// If a experiment is loaded from repository, pass experiment as parameter.
        /// In that case pass the loaded worklist also in order to transfer worklist changes to the experiment.
        /// </summary>
        /// <param name="prePersistedExperiment">
        /// An existing and persisted experiment to run.
        /// </param>
        /// <param name="worklist">
        /// The preapred worklist to run as an experiment.
        /// </param>
        [Tag("ServiceCall")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "MP: All exceptions are handled the same way.")]
        public void StartProcessExecution(Experiment prePersistedExperiment, Worklist worklist)
        {
            // Initialize
            this.startOfRunSuccessful = false;
            // Resets the per-run flags, so nothing from a previous run on this instance affects
            // this one.
            this.isCancelProcessFired = false;
            this.fanHardwareError = false;
            this.startRunFailed = false;
            // The finish-run settings are read at start and used at the end to decide whether the
            // user must release the run.
            this.FinishRunSysSettings = this.container.Resolve<ISettingsManager>().GetFinishRunSystemSettings();
            this.analysisService = this.container.Resolve<IAnalysisService>();

            try
            {
                // Create new experiment
                using (var unitOfWork = this.unitOfWorkFactory.Create())
                {
                    using (var transaction = unitOfWork.StartTransaction())
                    {
                        // Must come first: it sets Experiment and InstrumentSerialNumber, which
                        // every later step uses.
                        this.SetExperiment(prePersistedExperiment, worklist);

                        foreach (var assay in this.Experiment.Assays)
                        {
                            var assayProfile = this.assayProfileRepository.GetByNameVersionAndMode(assay.AssayProfileKey);

                            // Each assay's profile is loaded by key, and the plugin named by its
                            // PluginKey fills that assay's run data for this instrument.
                            this.pluginManager.Resolve<IPluginRunDataSetupService>(assayProfile.PluginKey).FillAssayRunData(assay, this.Experiment.InstrumentSerialNumber);

                            this.AddLogMessage();
                        }

                        // The experiment, worklist changes and plugin data are committed together,
                        // before any hardware is touched.
                        this.experimentRepository.Update(this.Experiment);
                        transaction.Commit();
                    }

                    // Configures the engine and starts the run after the commit. A failure here
                    // still reaches the catch below.
                    this.SetEngineDetails(worklist);
                }

                // Begins the one-second wait that decides whether the start counts as successful.
                this.WaitAsynchronousDeviceDriver();
            }
            catch (Exception ex)
            {
                // Any exception deletes the stored experiment and publishes StartRunFailedEvent
                // with a user-facing message.
                this.HandleStartRunException(ex);
            }
            finally
            {
                // Runs on success and on failure alike. It copies device details into the run
                // result whenever an engine exists for the serial number.
                this.GetCyclingEngineDetails();
            }
        }

        private void SetExperiment(Experiment prePersistedExperiment, Worklist worklist)
        {
            // The passed experiment becomes the current one, and its serial number becomes this
            // controller's.
            this.Experiment = prePersistedExperiment;
            this.InstrumentSerialNumber = this.Experiment.InstrumentSerialNumber;

            // The worklist is persisted before its contents are transformed into the experiment.
            this.worklistRepository.Update(worklist);

            this.worklistToExperimentTransformer.TransformWorklistToExperiment(this.Experiment, worklist);

            // Gives the merged run profile's acquisitions their short names.
            this.Experiment.MergedRunProfile.FillShortAcquisitionNames();
        }

        private void AddLogMessage()
        {
            this.Logger.Log(RalsatraLogLevel.Info, RalsatraLogCategory.Application, new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_RunDataSetup));
        }

        private void GetCyclingEngineDetails()
        {
            // Nothing is copied when no engine is registered for the serial number.
            var engine = this.runCyclingEngine.GetCyclingEngine(this.InstrumentSerialNumber);
            if (engine != null)
            {
                this.AddDeviceInformationToExperiment(engine);
            }
        }

        private void WaitAsynchronousDeviceDriver()
        {
            // AfterStartRunWait is subscribed with default options, so it runs on whichever thread
            // publishes. The task's AutoResetEvent is never signalled, so WaitOne returns after
            // 1000 ms and the task then publishes. OnDeviceError or OnProfileExecFailure may
            // publish sooner. AfterStartRunWait unsubscribes on its first call, so only the first
            // publish is acted on.
            this.EventAggregator.GetEvent<StartRunWaitOverEvent>().Subscribe(this.AfterStartRunWait);
            Task.Factory.StartNew(
                    () =>
                    {
                        new AutoResetEvent(false).WaitOne(1000);
                        this.EventAggregator.GetEvent<StartRunWaitOverEvent>().Publish(null);
                    });
        }

        private void SetEngineDetails(Worklist worklist)
        {
            // Order matters here. The adapter gets the engine, and engine and power handlers are
            // attached before the run starts, so errors during start are seen. The profile cache
            // is filled before the run structure is built, because PrepareTubePositions reads it.
            var engine = this.runCyclingEngine.GetCyclingEngine(this.InstrumentSerialNumber);
            this.deviceAdapter.Initialize(engine);
            this.RegisterEngineEvents();
            this.RegisterHibernateEvent();
            // Rotor type and reaction volume go to the engine before the run structure is created.
            engine.RotorType = worklist.RotorTypeName;
            engine.ReactionVolume = this.Experiment.ReactionVolume;

            this.InitializeAssayProfileCache();
            this.CreateAndExecuteRunStructure(worklist.RotorTypeName);
        }

        private void CreateAndExecuteRunStructure(string rotorTypeName)
        {
            // Builds the run structure from the experiment's merged profile. Auto gain tube
            // positions and melt tube positions are then added for each assay.
            this.deviceAdapter.InitRunStructure(this.Experiment.MergedRunProfile);

            foreach (var assay in this.Experiment.Assays)
            {
                var tubePositions = this.PrepareTubePositions(assay);
                this.deviceAdapter.AddTubePositionsPerChannel(tubePositions);

                // When the profile has any melt entry, every tube position of the rotor type is
                // added for melt. This call sits inside the assay loop, so it repeats once per
                // assay.
                if (this.Experiment.MergedRunProfile.RunProfileEntries.Count(r => r is MeltRunProfileEntry) > 0)
                {
                    this.deviceAdapter.AddTubePositionsForMelt(this.masterdataService.GetRotorTypeByName(rotorTypeName).NumberOfTubes);
                }
            }

            // Auto gain is requested here only when it is enabled and not configured to run
            // before.
            if (this.Experiment.MergedRunProfile.SetAutoGainTemperature && !this.Experiment.MergedRunProfile.AutoGainBefore)
            {
                this.deviceAdapter.PerformAutoGainIfNecessary(null);
            }

            // The run structure's estimate seeds both time fields directly, without publishing
            // progress. The timer refreshes them once the start has succeeded.
            var runStructure = this.deviceAdapter.CreateRunStructureFromRunProfile();

            this.estimatedTimeRemaining = runStructure.EstimatedTime;
            this.amountOfAllTime = runStructure.EstimatedTime;

            // Starting the run is the last step. Errors the engine raises from here on arrive at
            // the handlers registered above.
            this.runCyclingEngine.StartRun(this.InstrumentSerialNumber, runStructure);
        }

        /// <summary>
        /// Maps each channel name to the tube positions used for auto gain. Channels without an
        /// auto gain setup get no entry.
        /// </summary>
        private IDictionary<string, List<int>> PrepareTubePositions(Assay assay)
        {
            var assayProfile = this.assayProfileCache[assay.AssayProfileKey];
            // The worklist settings decide whether overfilled samples take part in auto gain.
            var worklistSystemSettings = this.container.Resolve<ISettingsManager>().GetWorklistSystemSettings();
            IDictionary<string, List<int>> tubePositionsPerChannel = new Dictionary<string, List<int>>();
            var emptyTargetedTubePositions = new List<int>();

            foreach (var sample in assay.Samples)
            {
                var sampleProfile = assayProfile.GetSampleProfileByName(sample.SampleProfileName);
                // Collects positions that samples mark as empty for their profile. These are
                // excluded from all-tube auto gain.
                emptyTargetedTubePositions.AddRange(sample.GetEmptyTubePositionsOfSample(sampleProfile));
            }

            // When the profile's auto gain covers all tubes of the assay, every eligible tube of
            // the assay is listed. Otherwise only the channel's configured auto gain tube is
            // listed.
            foreach (var channelSetup in assayProfile.RunProfile.ChannelSetups)
            {
                if (channelSetup.AutoGain != null)
                {
                    if (assayProfile.RunProfile.IsAutoGainForAllTubesOfAssay)
                    {
                        // Calls GetTubes, which rebuilds the whole tube list and replaces
                        // tubesFromCurrentRun. A tube qualifies when its assay profile name
                        // matches, its upstream status qualifies, and its position is not in the
                        // empty list.
                        var filteredTubeListContainsChannelProp = this.GetTubes().Where(t =>
                                                                                            {
                                                                                                if (t.AssayProfileName == assayProfile.Name)
                                                                                                {
                                                                                                    // && binds tighter than ||, so the setting only
                                                                                                    // gates OverfilledSample. Ok and UnderfilledSample
                                                                                                    // tubes always qualify.
                                                                                                    if (t.CurrentStreamStatus == UpstreamStatus.Ok || t.CurrentStreamStatus == UpstreamStatus.UnderfilledSample || t.CurrentStreamStatus == UpstreamStatus.OverfilledSample && worklistSystemSettings.IsProcessingOfUnclearSampleAllowed)
                                                                                                    {
                                                                                                        return !emptyTargetedTubePositions.Contains(t.TubePosition);
                                                                                                    }
                                                                                                }

                                                                                                return false;
                                                                                            });
                        var tubePositions = filteredTubeListContainsChannelProp.Select(t => t.TubePosition).ToList();
                        // Several setups with the same channel name append to one list rather than
                        // replacing it.
                        if (tubePositionsPerChannel.ContainsKey(channelSetup.Name))
                        {
                            tubePositionsPerChannel[channelSetup.Name].AddRange(tubePositions);
                        }
                        else
                        {
                            tubePositionsPerChannel.Add(channelSetup.Name, tubePositions);
                        }
                    }
                    else
                    {
                        // Adds the channel's single configured auto gain position, appending it
                        // when the channel already has a list.
                        if (tubePositionsPerChannel.ContainsKey(channelSetup.Name))
                        {
                            tubePositionsPerChannel[channelSetup.Name].Add(channelSetup.AutoGain.TubePosition);
                        }
                        else
                        {
                            tubePositionsPerChannel.Add(channelSetup.Name, new List<int> { channelSetup.AutoGain.TubePosition });
                        }
                    }
                }
            }

            return tubePositionsPerChannel;
        }

        /// <summary>
        /// Waits until analysis has completed. The experiment is reloaded from the data base and analysis config
        /// and analysis result sections are updated.
        /// </summary>
        [Tag("ServiceCall")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "MP: All other exceptions are handled the same way.")]
        public void StartExperimentAnalysis()
        {
            // Runs analysis on a new task. AnalysisStartedEvent is published after Start, so it
            // may be handled before or after the task's work runs. IsAnalysisRunning is true for
            // the task's duration.
            var taskAnalysis = new Task(() =>
            {
                RalsatraException thrownException = null;

                this.IsAnalysisRunning = true;
                try
                {
                    using (var unitOfWork = this.unitOfWorkFactory.Create())
                    {
                        using (var transaction = unitOfWork.StartTransaction())
                        {
                            // The analysis service is resolved again for each analysis.
                            this.analysisService = this.container.Resolve<IAnalysisService>();

                            this.ReloadExperiment();
                            transaction.Commit();
                        }
                    }

                    // Reached only when the reload and analysis committed, so a failed analysis
                    // can be retried by RestoreRun.
                    this.isAnalysisDone = true;
                }
                catch (Exception ex)
                {
                    // Any failure is wrapped with a message naming the experiment. For persistence
                    // failures, building that message also sets IsRestoreRequired.
                    thrownException = new RalsatraException(this.AnalysisFailedExceptionMessage(ex), ex);
                }
                finally
                {
                    this.IsAnalysisRunning = false;
                    // The finished event is always published, with null when analysis succeeded.
                    // OnAnalysisFinishedEvent then handles it on the UI thread.
                    this.EventAggregator.GetEvent<AnalysisFinishedEvent>()
                        .Publish(new AnalysisFinishedArgs(thrownException, this.InstrumentSerialNumber));
                }
            });

            // Start is called before the started event is published.
            taskAnalysis.Start();
            this.EventAggregator.GetEvent<AnalysisStartedEvent>()
                .Publish(new AnalysisStartedArgs(this.InstrumentSerialNumber));
        }

        private RalsatraMessage AnalysisFailedExceptionMessage(Exception e)
        {
            // For a persistence failure, the error is logged to the database category and
            // IsRestoreRequired is set. The next ReloadExperiment then reloads from the repository
            // instead of using the in-memory experiment.
            if (e.IsOrContainsExceptionOfType<PersistenceException>())
            {
                this.Logger.Log(RalsatraLogCategory.Database, e);
                this.IsRestoreRequired = true;
            }

            // Logs the failure and returns a user message, both naming the experiment.
            var logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_AnalysisFailed, this.Experiment.Name);
            this.Logger.Log(RalsatraLogLevel.Error, RalsatraLogCategory.Application, logMessage);

            return
                new RalsatraMessage(Ident.Run.Resources.ErrorMessages.MessageKeys.ProcessControllerException_AnalysisFailed, this.Experiment.Name);
        }

        private void ReloadExperiment()
        {
            // With a restore required, the stored experiment is loaded by id, saved and analyzed,
            // and the in-memory Experiment is not analyzed. Otherwise the in-memory experiment is
            // saved and then analyzed, assay by assay.
            if (this.IsRestoreRequired)
            {
                var experimentFromDB = this.experimentRepository.GetById(this.Experiment.Id);
                this.experimentRepository.SaveOrUpdate(experimentFromDB);

                foreach (var assay in experimentFromDB.Assays)
                {
                    this.analysisService.Analyze(assay, experimentFromDB);
                }
            }
            else
            {
                // Saves before analyzing, so analysis works on the persisted state of this run.
                this.experimentRepository.SaveOrUpdate(this.Experiment);

                foreach (var assay in this.Experiment.Assays)
                {
                    this.analysisService.Analyze(assay, this.Experiment);
                }
            }
        }

        private void OnAnalysisFinishedEvent(AnalysisFinishedArgs args)
        {
            // Every controller receives this event, so events for other instruments are ignored.
            if (args.InstrumentSerialNumber != this.InstrumentSerialNumber)
            {
                return;
            }

            if (args.AnalysisException != null)
            {
                // A persistence failure is rethrown as a new PersistenceException wrapping the
                // original. It is thrown from this UI-thread handler rather than from the task.
                if (args.AnalysisException.IsOrContainsExceptionOfType<PersistenceException>())
                {
                    // This new Exception is created to katch exception of type PersistenceException in start run task so that it is not thrown twice.
                    throw new PersistenceException(
                        new FixedValueRalsatraMessage(Ident.Run.Resources.ErrorMessages.PersistenceException_msg), args.AnalysisException);
                }
                else
                {
                    // Any other failure is rethrown unchanged.
                    throw args.AnalysisException;
                }
            }
            else
            {
                // Success is announced with UpdateAnalysisFinishedStatusEvent for this instrument.
                this.EventAggregator.GetEvent<UpdateAnalysisFinishedStatusEvent>().Publish(new UpdateAnalysisFinishedStatusArgs(this.InstrumentSerialNumber));
            }
        }

        /// <summary>
        /// Updates the already stored experiment comment and status.
        /// This method is to be called after the experiment is stored internally by Process Controller.
        /// </summary>
        /// <param name="newComment">The new comment for the stored experiment</param>
        /// <param name="runReleaseStatus">The new status which the stored experiment is to get.</param>
        [Tag("ServiceCall")]
        public void UpdateStoredExperimentCommentAndStatus(string newComment, RunReleaseStatus runReleaseStatus)
        {
            // Both manual commit statuses, with or without a signature, count as a release by the
            // user.
            var isReleasedByUser = runReleaseStatus == RunReleaseStatus.ManuallyCommittedWithSignature || runReleaseStatus == RunReleaseStatus.ManuallyCommittedWithoutSignature;
            using (var unitOfWork = this.unitOfWorkFactory.Create())
            {
                using (var transaction = unitOfWork.StartTransaction())
                {
                    // Loads the stored experiment and changes it inside the transaction. No
                    // repository save call follows before the commit.
                    var experimentFromDB = this.experimentRepository.GetById(this.Experiment.Id);

                    experimentFromDB.Comment = newComment;
                    // The stored status is copied from the in-memory experiment, not from
                    // runReleaseStatus.
                    experimentFromDB.ExperimentStatus = this.Experiment.ExperimentStatus;

                    // Only Cancelled and a release by the user, signed or not, change the stored
                    // release data. For these, the stored user and date are written.
                    if (runReleaseStatus == RunReleaseStatus.Cancelled || isReleasedByUser)
                    {
                        experimentFromDB.RunRelease.RunReleaseStatus = runReleaseStatus;
                        experimentFromDB.RunRelease.UserId = this.sessionController.CurrentSession.CurrentUser.UserName;
                        experimentFromDB.RunRelease.DateofRelease = DateTime.Now.ToUniversalTime();
                    }

                    transaction.Commit();
                }
            }

            // The audit entry is written in a second unit of work, after the experiment changes
            // have committed.
            using (var unitOfWork = this.unitOfWorkFactory.Create())
            {
                using (var transaction = unitOfWork.StartTransaction())
                {
                    // write audit trail
                    var userName = this.sessionController.CurrentSession.CurrentUser.UserName;
                    var cyclerName = this.runCyclingEngine.GetCyclerNameBySerialNumber(this.InstrumentSerialNumber);
                    var auditTrailMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_ExperimentRunReleased_adt, this.Experiment.Name,
                        this.Experiment.WorklistName, cyclerName, userName);

                    // Only a release by the user asks the audit logger for a notification.
                    if (isReleasedByUser)
                    {
                        this.container.Resolve<IIdentAuditTrailLogger>().Log(
                            AuditTrailContext.RunPerformance,
                            auditTrailMessage,
                            this.Experiment,
                            isNotificationRequired: true);
                    }
                    else
                    {
                        this.container.Resolve<IIdentAuditTrailLogger>().Log(
                            AuditTrailContext.RunPerformance,
                            auditTrailMessage,
                            this.Experiment);
                    }

                    transaction.Commit();
                }
            }

            // update local experiment
            this.Experiment.Comment = newComment;
            // The local copy takes the new release status, date and user for every status. The
            // stored copy changes them only for Cancelled and user releases.
            this.Experiment.RunRelease.RunReleaseStatus = runReleaseStatus;
            this.Experiment.RunRelease.DateofRelease = DateTime.Now.ToUniversalTime();
            this.Experiment.RunRelease.UserId = this.sessionController.CurrentSession.CurrentUser.UserName;
        }

        #region Experiment

        /// <summary>
        /// Returns experiment summary information.
        /// </summary>
        /// <returns>
        ///     <see cref="ExperimentSummaryTO">ExperimentSummaryTO</see>
        /// </returns>
        [Tag("ServiceCall")]
        public ExperimentSummaryTO GetExperimentSummary
        {
            get
            {
                // Built on each read from the current experiment and the cycler name for this
                // serial number.
                var cyclerName = this.runCyclingEngine.GetCyclerNameBySerialNumber(this.InstrumentSerialNumber);
                var experimentSummaryTO = new ExperimentSummaryTO
                {
                    InstrumentName = cyclerName,
                    OperatorName = this.Experiment.OperatorName,
                    ExperimentName = this.Experiment.Name,
                };

                // Copies the assay references into the summary list.
                experimentSummaryTO.ExperimentAssays.AddRange(this.Experiment.Assays.ToList());

                return experimentSummaryTO;
            }
        }

        [Tag("ServiceCall")]
        public void SetExperimentComment(string comment)
        {
            // Changes only the in-memory experiment. UpdateStoredExperimentCommentAndStatus writes
            // a comment to the database.
            this.Experiment.Comment = comment;
        }

        /// <summary>
        /// Returns the experiment comment.
        /// </summary>
        [Tag("ServiceCall")]
        public string GetExperimentComment
        {
            get
            {
                // Returns null when no experiment has been set yet.
                return this.Experiment == null ? null : this.Experiment.Comment;
            }
        }

        #endregion

        /// <summary>
        /// Returns the experiment information.
        /// </summary>
        [Tag("ServiceCall")]
        public Experiment Experiment { get; private set; }

        /// <summary>
        /// Returns run summary information.
        /// </summary>
        /// <returns>
        ///     <see cref="RunSummaryTO">RunSummaryTO</see>
        /// </returns>
        [Tag("ServiceCall")]
        [SuppressMessage("Microsoft.Usage", "CA1024", Justification = "RK: Method is too complex to be a property.")]
        public RunSummaryTO GetRunSummary()
        {
            // Returns null until a run result exists. AddDeviceInformationToExperiment creates one
            // when the run starts and an engine exists.
            if (this.Experiment.RunResult == null)
            {
                return null;
            }

            // The status is shown as its translated text.
            var translatedStatus = new EnumTranslator<ExperimentStatus>().Translate(this.Experiment.ExperimentStatus).Translation.ToStringUI();
            var  cyclerName = this.runCyclingEngine.GetCyclerNameBySerialNumber(this.InstrumentSerialNumber);

            var runSummaryTO = new RunSummaryTO
            {
                ExperimentId = this.Experiment.Id,
                ExperimentName = this.Experiment.Name,
                OperatorName = this.Experiment.OperatorName,
                StartTime = this.Experiment.RunResult.StartTime,
                FinishTime = this.Experiment.RunResult.EndTime,
                ExperimentComment = this.Experiment.Comment,
                CyclerName = cyclerName,
                CyclerSerialNumber = this.InstrumentSerialNumber,
                RunStatus = translatedStatus,
            };

            runSummaryTO.ExperimentWarnings.Clear();
            runSummaryTO.ExperimentWarnings.AddRange(this.Experiment.Warnings);

            runSummaryTO.ExperimentErrors.Clear();

            if (this.Experiment.Errors != null)
            {
                // Errors are deduplicated, because the same error can be recorded more than once.
                // Warnings are copied as they are.
                runSummaryTO.ExperimentErrors.AddRange(this.Experiment.Errors.Distinct());
            }

            // Lists each assay as its profile name, version and application mode, separated by
            // single spaces.
            foreach (var assay in this.Experiment.Assays)
            {
                var sb = new StringBuilder();
                sb.Append(assay.ProfileName);
                sb.Append(" ");
                sb.Append(assay.ProfileVersion);
                sb.Append(" ");
                sb.Append(assay.ApplicationMode);
                runSummaryTO.UsedPlugins.Add(sb.ToString());
            }

            return runSummaryTO;
        }

        /// <summary>
        /// Called from Process Controller managed internal event
        /// to retrieve a signal in case of start wait has completed.
        /// </summary>
        /// <param name="arg">
        /// The arg.
        /// </param>
        private void AfterStartRunWait(EmptyEventArgument arg)
        {
            // Unsubscribes first, so a second signal for this wait is ignored. That second signal
            // can be the timed publish after an early failure.
            this.EventAggregator.GetEvent<StartRunWaitOverEvent>().Unsubscribe(this.AfterStartRunWait);
            // The start counts as failed. The stored experiment is deleted and StartRunFailedEvent
            // is published, and neither the timer nor the audit entry is created.
            if (this.startRunFailed)
            {
                var message = new RalsatraMessage(Ident.Run.Resources.ErrorMessages.MessageKeys.ProcessControllerException_StartRunFailed, this.InstrumentSerialNumber);
                this.HandleStartRunException(new RalsatraException(message));
                return;
            }

            // Set before the audit entry. From here on, device errors are only recorded, and
            // OnRunComplete will persist the results.
            this.startOfRunSuccessful = true;

            // Reads the cycler name through the summary property.
            string cyclerName = this.GetExperimentSummary.InstrumentName;
            using (var unitOfWork = this.unitOfWorkFactory.Create())
            {
                using (var transaction = unitOfWork.StartTransaction())
                {
                    this.identAuditTrailLogger.Log(this.Experiment.OperatorName, AuditTrailContext.RunPerformance, new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_RunStarted_adt, this.Experiment.Name, this.Experiment.WorklistName, cyclerName), this.Experiment);
                    transaction.Commit();
                }
            }

            // Ticks every second, with the first tick after one second, on a thread-pool thread.
            // OnRunComplete and Dispose dispose it.
            this.curveUpdateTimer = new Timer(this.OnCurveUpdateTimerTick, null, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));
            // Tells subscribers the run has really started on this instrument.
            this.EventAggregator.GetEvent<ProcessStartedEvent>().Publish(new ProcessStartedArguments(this.Experiment.InstrumentSerialNumber));
        }

        private void RegisterHibernateEvent()
        {
            // Removing before adding keeps at most one subscription, even when several runs start
            // on this instance.
            Microsoft.Win32.SystemEvents.PowerModeChanged -= this.OnPowerModeChanged;
            Microsoft.Win32.SystemEvents.PowerModeChanged += this.OnPowerModeChanged;
        }

        private void DeregisterHibernateEvent()
        {
            Microsoft.Win32.SystemEvents.PowerModeChanged -= this.OnPowerModeChanged;
        }

        private void RegisterEngineEvents()
        {
            // Attaches every engine lifecycle handler and the device's warning and error handlers.
            // DeregisterEngineEvents removes the same set.
            var engine = this.runCyclingEngine.GetCyclingEngine(this.InstrumentSerialNumber);
            engine.Aborted += this.OnAborted;
            engine.AcquisitionDone += this.OnAcquisitionDone;
            engine.CleanupDone += this.OnCleanUpDone;
            engine.InitDone += this.OnInitDone;
            engine.OTVCommitted += this.OnOTVCommitted;
            engine.OTVRunComplete += this.OnOTVRunCompleted;
            engine.ProfileComplete += this.OnProfileComplete;
            engine.RunComplete += this.OnRunComplete;
            engine.RunExecFailure += this.OnProfileExecFailure;
            engine.ProfileStarted += this.OnProfileStarted;
            engine.StepComplete += this.OnStepComplete;
            engine.StepStarted += this.OnStepStarted;
            engine.SubprofileComplete += this.OnSubprofileComplete;
            engine.SubprofileStarted += this.OnSubprofileStarted;
            engine.TargetTemperatureHit += this.OnTargetTemperatureHit;
            engine.Device.MachineWarningEvent += this.OnDeviceWarning;
            engine.Device.MachineErrorEvent += this.OnDeviceError;
        }

        private void DeregisterEngineEvents()
        {
            // A missing engine is tolerated here, unlike in RegisterEngineEvents, so the handlers
            // can be removed after the engine is gone.
            var engine = this.runCyclingEngine.GetCyclingEngine(this.InstrumentSerialNumber);
            if (engine != null)
            {
                engine.Aborted -= this.OnAborted;
                engine.AcquisitionDone -= this.OnAcquisitionDone;
                engine.CleanupDone -= this.OnCleanUpDone;
                engine.InitDone -= this.OnInitDone;
                engine.OTVCommitted -= this.OnOTVCommitted;
                engine.OTVRunComplete -= this.OnOTVRunCompleted;
                engine.ProfileComplete -= this.OnProfileComplete;
                engine.RunComplete -= this.OnRunComplete;
                engine.RunExecFailure -= this.OnProfileExecFailure;
                engine.ProfileStarted -= this.OnProfileStarted;
                engine.StepComplete -= this.OnStepComplete;
                engine.StepStarted -= this.OnStepStarted;
                engine.SubprofileComplete -= this.OnSubprofileComplete;
                engine.SubprofileStarted -= this.OnSubprofileStarted;
                engine.TargetTemperatureHit -= this.OnTargetTemperatureHit;
                engine.Device.MachineWarningEvent -= this.OnDeviceWarning;
                engine.Device.MachineErrorEvent -= this.OnDeviceError;
            }
        }

        private void OnDeviceWarning(object sender, MachineErrorEventArgs args)
        {
            var translator = new EnumTranslator<ErrorType>();
            // Appends the translated warning. Warnings never affect the run status.
            this.Experiment.Warnings.Add(translator.Translate(args.Error).Translation.ToStringUI());
        }

        private void OnDeviceError(object sender, MachineErrorEventArgs args)
        {
            var translator = new EnumTranslator<ErrorType>();
            // Appends the translated error text. GetRunSummary later removes duplicates.
            this.Experiment.Errors.Add(translator.Translate(args.Error).Translation.ToStringUI());

            // A fan startup failure is remembered and reported in the completion arguments.
            if (args.Error == ErrorType.FanStartupFailure)
            {
                this.fanHardwareError = true;
            }

            // After a successful start, errors are only recorded. The run status comes from the
            // engine at the end.
            if (this.startOfRunSuccessful)
            {
                return;
            }

            // The first error before the start has succeeded ends the wait early.
            // AfterStartRunWait then reports the start as failed without waiting the full second.
            if (!this.startRunFailed)
            {
                this.startRunFailed = true;
                this.EventAggregator.GetEvent<StartRunWaitOverEvent>().Publish(null);
            }
        }

        private void CleanupAfterRun()
        {
            // Goes through the property setter, so a final progress event with zero time remaining
            // is published unless the value was already zero.
            this.EstimatedTimeRemaining = TimeSpan.Zero;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "MP: All other exceptions are handled the same way.")]
        private void OnRunComplete()
        {
            // Handlers are removed first, so no further engine or power events arrive while the
            // results are being stored.
            this.DeregisterEngineEvents();
            this.DeregisterHibernateEvent();
            var logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_RunComplete);
            this.log.Info(logMessage);

            // Ensures a run result exists before the start and end times are written.
            if (this.Experiment.RunResult == null)
            {
                this.Experiment.RunResult = new ExperimentRunResult();
            }

            // The end time here is replaced again when SetAndLogOverallExperimentStatus adds the
            // temperature values.
            this.Experiment.RunResult.StartTime = this.Experiment.CreationDate;
            this.Experiment.RunResult.EndTime = DateTime.Now.ToUniversalTime();

            if (this.curveUpdateTimer != null)
            {
                // The wait handle is signalled once timer callbacks have finished. The code waits
                // at most one second, so a tick in progress can finish before the remaining time
                // is zeroed.
                var waitHandle = new AutoResetEvent(false);
                this.curveUpdateTimer.Dispose(waitHandle);
                WaitHandle.WaitAll(new WaitHandle[] { waitHandle }, TimeSpan.FromSeconds(1));
                this.curveUpdateTimer = null;
            }

            // Publishes zero remaining time after the timer has stopped.
            this.CleanupAfterRun();

            // Results are persisted only when the start succeeded. A failed start was already
            // handled by HandleStartRunException.
            if (this.startOfRunSuccessful)
            {
                try
                {
                    using (var unitOfWork = this.unitOfWorkFactory.Create())
                    {
                        this.SetAndLogOverallExperimentStatus(unitOfWork);
                    }

                    this.SendProcessCompletedEvent();
                    // Set only after the status was stored and the event sent, so RestoreRun
                    // repeats both after a failure here.
                    this.doNotLogTwice = true;
                    // Analysis starts only after the completion event.
                    this.StartExperimentAnalysis();
                }
                catch (Exception exp)
                {
                    // A persistence failure marks a restore as required and publishes
                    // PersistenceExceptionEvent. Its UI-thread handler rethrows the failure there.
                    if (exp.IsOrContainsExceptionOfType<PersistenceException>())
                    {
                        this.IsRestoreRequired = true;
                        this.Logger.Log(RalsatraLogCategory.Database, exp);

                        this.EventAggregator.GetEvent<PersistenceExceptionEvent>().Publish(new PersistenceExceptionEventArgs(exp));
                    }
                    else
                    {
                        // For any other failure, RunFailedException keeps the original exception
                        // when it is the framework type, or a wrapper holding its message
                        // otherwise. The published completion event carries the wrapper in both
                        // cases.
                        this.IsRestoreRequired = false;
                        this.Logger.Log(RalsatraLogCategory.System, exp);
                        var qiagenException = new RalsatraException(new FixedValueRalsatraMessage(exp.Message), exp);

                        var exception = exp as RalsatraException;
                        if (exception != null)
                        {
                            this.RunFailedException = exception;
                        }
                        else
                        {
                            this.RunFailedException = qiagenException;
                        }

                        this.EventAggregator.GetEvent<ProcessCompletedEvent>().Publish(new ProcessCompletedArguments(qiagenException, false, this.fanHardwareError, this.InstrumentSerialNumber));
                    }
                }
            }
        }

        /// <summary>
        /// Retriggers analysis and process competed if no error has occurred during first starting analysis.
        /// Analysis must be complete.
        /// This method expects that the following sections of the stored experiment is up to date:
        /// run result, analysis configurations, analysis results.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "MP: All other exceptions are handled the same way.")]
        public void RestoreRun()
        {
            // Tracks whether this attempt failed on persistence, so analysis is not started on top
            // of that failure.
            var persistenceExceptionExists = false;

            // will only be retriggered if it has not yet been triggered and invoked
            try
            {
                // Skipped when OnRunComplete or an earlier RestoreRun already stored the status
                // and sent the event.
                if (!this.doNotLogTwice)
                {
                    using (var unitOfWork = this.unitOfWorkFactory.Create())
                    {
                        this.SetAndLogOverallExperimentStatus(unitOfWork);
                    }

                    this.SendProcessCompletedEvent();
                    this.doNotLogTwice = true;
                }
            }
            catch (Exception ex)
            {
                // Handled exactly as in OnRunComplete: a persistence failure requires a restore
                // and publishes PersistenceExceptionEvent.
                if (ex.IsOrContainsExceptionOfType<PersistenceException>())
                {
                    this.IsRestoreRequired = true;
                    persistenceExceptionExists = true;
                    this.Logger.Log(RalsatraLogCategory.Database, ex);

                    this.EventAggregator.GetEvent<PersistenceExceptionEvent>().Publish(new PersistenceExceptionEventArgs(ex));
                }
                else
                {
                    // A failure of any other kind clears the restore flag and is reported through
                    // a completion event carrying an error.
                    this.IsRestoreRequired = false;
                    this.Logger.Log(RalsatraLogCategory.System, ex);
                    var qiagenException = new RalsatraException(new FixedValueRalsatraMessage(ex.Message), ex);

                    var exception = ex as RalsatraException;
                    if (exception != null)
                    {
                        this.RunFailedException = exception;
                    }
                    else
                    {
                        this.RunFailedException = qiagenException;
                    }

                    this.EventAggregator.GetEvent<ProcessCompletedEvent>().Publish(new ProcessCompletedArguments(qiagenException, false, this.fanHardwareError, this.InstrumentSerialNumber));
                }
            }

            // if no error occurred during the first log and the analysis has not been conducted yet (i.e. it has not been started yet)
            if (!this.isAnalysisDone && !persistenceExceptionExists)
            {
                this.StartExperimentAnalysis();
            }

            // Handlers are removed even when this retry did not complete.
            this.DeregisterEngineEvents();
            this.DeregisterHibernateEvent();
        }

        /// <summary>
        /// Handles the case of PersistenceExeption being received into the main thread.
        /// </summary>
        /// <param name="args">The container for the PersistenceException, which shall be properly captured and handled.</param>
        private void OnPersistenceException(PersistenceExceptionEventArgs args)
        {
            // Runs on the UI thread and rethrows the failure there, wrapped in a new
            // PersistenceException. Events for every instrument reach it, and a null argument is
            // ignored.
            if (args != null)
            {
                // This new Exception is created to katch exception of type PersistenceException in start run task so that it is not thrown twice.
                throw new PersistenceException(
                    new FixedValueRalsatraMessage
                    (
                        Ident.Run.Resources.ErrorMessages.PersistenceException_msg
                    ),
                    args.Exception
                );
            }
        }

        private void SetAndLogOverallExperimentStatus(IUnitOfWork unitOfWork)
        {
            // True for Complete and Error outcomes, and false for Aborted. It selects the audit
            // overload that passes the operator name.
            var wasLogged = false;

            // On a retry, Experiment is rebuilt from the snapshot taken by the first attempt.
            // Otherwise a fresh snapshot is taken now for any later retry.
            if (this.IsRestoreRequired)
            {
                this.Experiment = this.newExperiment.DeepClone();
            }
            else
            {
                this.newExperiment = this.Experiment.DeepClone();
            }

            // The cycler name is looked up before the engine, because it is needed for every audit
            // message.
            var cyclerName = this.runCyclingEngine.GetCyclerNameBySerialNumber(this.InstrumentSerialNumber);
            var engine = this.runCyclingEngine.GetCyclingEngine(this.InstrumentSerialNumber);

            RalsatraMessage logMessage;

            // With no engine for the serial number, the run is recorded as Error.
            if (engine == null)
            {
                this.Experiment.ExperimentStatus = ExperimentStatus.Error;
                wasLogged = true;
                logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_RunFailed_adt, this.Experiment.Name, this.Experiment.WorklistName, cyclerName);
            }
            else
            {
                // Maps the engine's run outcome to the experiment status and its audit message.
                switch (engine.ExecutingRun.ExecutionStatus)
                {
                    case RunExecutionStatus.SuccessfullyCompleted:
                        this.Experiment.ExperimentStatus = ExperimentStatus.Complete;
                        wasLogged = true;
                        logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_RunFinished_adt, this.Experiment.Name, this.Experiment.WorklistName, cyclerName);
                        break;
                    case RunExecutionStatus.ExecutionFailure:
                        this.Experiment.ExperimentStatus = ExperimentStatus.Error;
                        wasLogged = true;
                        logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_RunFailed_adt, this.Experiment.Name, this.Experiment.WorklistName, cyclerName);
                        break;
                    // An abort with the hibernation error recorded and no user cancel becomes
                    // Error. Example: the system suspends and resumes, and OnPowerModeChanged
                    // stops the run, so the status is Error. After CancelProcess, the status is
                    // Aborted.
                    case RunExecutionStatus.Aborted:
                        var hiberErrorText = new RalsatraMessage(Ident.Run.Resources.ErrorMessages.MessageKeys.ProcessController_WindowsHibernateError).ToStringUI();
                        if (this.Experiment.Errors.Contains(hiberErrorText) && !this.isCancelProcessFired)
                        {
                            this.Experiment.ExperimentStatus = ExperimentStatus.Error;
                            wasLogged = true;
                            logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_RunFailed_adt, this.Experiment.Name, this.Experiment.WorklistName, cyclerName);
                        }
                        else
                        {
                            this.Experiment.ExperimentStatus = ExperimentStatus.Aborted;
                            logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_RunAborted_adt, this.Experiment.Name, this.Experiment.WorklistName, cyclerName);
                        }

                        break;
                    // Any other execution status throws here, before any persistence. The caller
                    // treats it as a failure that is not a persistence failure.
                    default:
                        throw new InvalidOperationException();
                }
            }

            // A missing release record is created before the release status is set.
            if (this.Experiment.RunRelease == null)
            {
                this.Experiment.RunRelease = new RunRelease();
            }

            this.Experiment.RunRelease.RunReleaseStatus = RunReleaseStatus.AwaitingRelease;

            // When the settings do not require a user release, the run is released at once with
            // the current UTC date. Otherwise it awaits release.
            if (!this.FinishRunSysSettings.UserMustReleaseRun)
            {
                this.Experiment.RunRelease.RunReleaseStatus = RunReleaseStatus.Released;
                this.Experiment.RunRelease.DateofRelease = DateTime.Now.ToUniversalTime();
            }

            // Any failure while storing is rethrown as a PersistenceException, so callers take
            // their persistence branch and set IsRestoreRequired.
            try
            {
                using (var transaction = unitOfWork.StartTransaction())
                {
                    // Temperatures and device details are added only when an engine exists.
                    if (engine != null)
                    {
                        this.AddTemperatureValueToExperiment(engine.ExecutingRun);
                        this.AddDeviceInformationToExperiment(engine);
                    }

                    this.Experiment.RunResult.UserStartingRun = this.Experiment.OperatorName;
                    this.experimentRepository.SaveOrUpdate(this.Experiment);

                    // Complete and Error outcomes are logged with the operator name; Aborted
                    // outcomes use the overload without it.
                    if (wasLogged)
                    {
                        this.identAuditTrailLogger.Log(this.Experiment.OperatorName, AuditTrailContext.RunPerformance, logMessage, this.Experiment);
                    }
                    else
                    {
                        this.identAuditTrailLogger.Log(AuditTrailContext.RunPerformance, logMessage, this.Experiment);
                    }

                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                // Wraps the original exception with a message that contains its text.
                throw new PersistenceException(new RalsatraMessage(Ident.Run.Resources.TechnicalMessages.MessageKeys.ProcessController_DatabaseError_msg, ex.Message), ex);
            }
        }

        private void SendProcessCompletedEvent()
        {
            // Chooses the completion event from the stored status. Any status other than Complete,
            // Aborted or Error throws.
            switch (this.Experiment.ExperimentStatus)
            {
                // Complete carries no exception and no abort flag, and plays the completion sound.
                case ExperimentStatus.Complete:
                    this.EventAggregator.GetEvent<ProcessCompletedEvent>().Publish(new ProcessCompletedArguments(null, false, this.fanHardwareError, this.InstrumentSerialNumber));
                    this.container.Resolve<IRunStatusNotificationService>().PlayNotificationSound(this.InstrumentSerialNumber, ExperimentStatus.Complete);
                    break;
                // Aborted sets the aborted flag and plays no sound.
                case ExperimentStatus.Aborted:
                    this.EventAggregator.GetEvent<ProcessCompletedEvent>().Publish(new ProcessCompletedArguments(null, true, this.fanHardwareError, this.InstrumentSerialNumber));
                    break;
                // Error plays the error sound, stores a run-failed exception in
                // RunFailedException, and sends that same exception with the event.
                case ExperimentStatus.Error:
                    this.container.Resolve<IRunStatusNotificationService>().PlayNotificationSound(this.InstrumentSerialNumber, ExperimentStatus.Error);
                    var runFailedException = new RalsatraException(new RalsatraMessage(Ident.Run.Resources.ErrorMessages.MessageKeys.ProcessControllerException_RunFailed));
                    this.RunFailedException = runFailedException;
                    var args = new ProcessCompletedArguments(runFailedException, false, this.fanHardwareError, this.InstrumentSerialNumber);
                    this.EventAggregator.GetEvent<ProcessCompletedEvent>().Publish(args);
                    break;
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Gain steps store their channel's gain, and acquire steps route to the PCR or melt
        /// handler. The three type checks are independent of one another.
        /// </summary>
        private void OnStepComplete(object sender, RunStepExecEventArgs args)
        {
            var logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_StepComplete);
            this.log.Info(logMessage);

            // A gain step's channel gain is kept through StoreGainValues.
            var autoGainStep = args.CurrentStep as AutoGain;
            if (autoGainStep != null)
            {
                this.StoreGainValues(autoGainStep.Channel);
            }

            var gainOptimizationStep = args.CurrentStep as GainOptimization;
            if (gainOptimizationStep != null)
            {
                this.StoreGainValues(gainOptimizationStep.Channel);
            }

            // A step is handled as either a PCR acquire step or a melt acquire step, never both.
            var pcrStep = args.CurrentStep as PCRAcquireStep;
            var meltStep = args.CurrentStep as MeltAcquireStep;
            if (pcrStep != null)
            {
                this.OnPcrAcquireStepCompleted(pcrStep);
            }
            else if (meltStep != null)
            {
                this.OnMeltAcquireStepCompleted(meltStep);
            }
        }

        /// <summary>
        /// Keeps only the first gain stored for each channel name. Later gain steps for the same
        /// channel leave it unchanged.
        /// </summary>
        private void StoreGainValues(Channel channel)
        {
            if (this.Experiment.RunResult == null)
            {
                this.Experiment.RunResult = new ExperimentRunResult();
            }

            // Compares channel names only. Example: if channel A already has a gain, another gain
            // for A is ignored.
            if (this.Experiment.RunResult.ResultChannelGains.FirstOrDefault(s => s.ChannelName == channel.Name) == null)
            {
                var gain = new ResultChannelGain
                {
                    ChannelName = channel.Name,
                    CalculatedGain = channel.Gain
                };
                this.Experiment.RunResult.ResultChannelGains.Add(gain);
            }
        }

        /// <summary>
        /// Loads and clones each profile key not yet cached. A plugin that does not support curve
        /// visualization clears support for the whole controller.
        /// </summary>
        private void InitializeAssayProfileCache()
        {
            foreach (var assay in this.Experiment.Assays)
            {
                // A profile already cached, including one from an earlier run on this instance, is
                // neither reloaded nor checked again.
                if (!this.assayProfileCache.ContainsKey(assay.AssayProfileKey))
                {
                    var assayProfile = this.assayProfileRepository.GetByNameVersionAndMode(assay.AssayProfileKey);
                    this.assayProfileCache.Add(assay.AssayProfileKey, assayProfile.DeepCloneWithoutPersistenceInformation());

                    // The plugin is looked up by the profile's PluginKey through the container's
                    // plugin manager.
                    if (!this.container.Resolve<IPluginManager>().Resolve<IPluginBehaviorService>(assayProfile.PluginKey).IsCurveVisualizationSupported)
                    {
                        this.isCurveVisualizationSupported = false;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the tube's acquisition for the key and returns its position in the tube's
        /// acquisition list.
        /// </summary>
        private static int GetAcquisitionIndex(Tube tube, AcquisitionSetupKey key)
        {
            var acquisition = tube.GetAcquisitionBySetupKey(key);
            return tube.Acquisitions.IndexOf(acquisition);
        }

        /// <summary>
        /// Each PCR step adds one point to every measured tube's raw curve for that acquisition.
        /// The curve's length is therefore the cycle count so far, which GetCurrentTotalCurveData
        /// uses as x.
        /// </summary>
        private void OnPcrAcquireStepCompleted(PCRAcquireStep pcrAcquireStep)
        {
            // Ensures a run result exists before the values are added. The acquisition key comes
            // from the step's channel name, acquisition number and run entry number. Each value's
            // 1-based TubePosition selects Experiment.Tubes at TubePosition - 1.
            if (this.Experiment.RunResult == null)
            {
                this.Experiment.RunResult = new ExperimentRunResult();
            }

            // First get the acquisition setup key of the step
            var acquisitionSetupKey = this.Experiment.MergedRunProfile.AcquisitionSetupKeyByChannelNameAndIndex(pcrAcquireStep.ChannelName, pcrAcquireStep.AcquisitionNumberInfo.AcquisitionNumber, pcrAcquireStep.AcquisitionNumberInfo.RunEntryNumber);

            // Second get the curve values of the step
            var curveValues = this.deviceAdapter.GetCurveDataPerStep(this.Experiment.Tubes.Count, pcrAcquireStep);

            // Third add each value to the raw data of its tube
            foreach (var value in curveValues)
            {
                // Get the index of the current acquistion
                var acquisitionIndex = GetAcquisitionIndex(this.Experiment.Tubes[value.TubePosition - 1], acquisitionSetupKey);

                // Add the value to the raw data curve
                this.Experiment.Tubes[value.TubePosition - 1].Acquisitions[acquisitionIndex].RawData.Curve.Data.Add(value.MeasurementPoint.Y);
            }

            // Publish Acquisition Event
            var eventArgs = new AcquisitionEventArgs(this.InstrumentSerialNumber, curveValues);
            // Passes the step's values on to subscribers, such as live curve views.
            this.EventAggregator.GetEvent<AcquisitionEvent>().Publish(eventArgs);
        }

        /// <summary>
        /// Records the melt temperature of this step for its run entry, then appends each tube's
        /// value to the melt acquisition's raw curve and publishes the values.
        /// </summary>
        private void OnMeltAcquireStepCompleted(MeltAcquireStep meltAcquireStep)
        {
            if (this.Experiment.RunResult == null)
            {
                this.Experiment.RunResult = new ExperimentRunResult();
            }

            // Adds at most one temperature curve per call, when the run entry number is larger
            // than the count. Example: the count is 0 and entry 1 arrives, so one curve is added
            // and the step uses index 0.
            if (this.Experiment.RunResult.MeltTemperatures.Count < meltAcquireStep.AcquisitionNumberInfo.RunEntryNumber)
            {
                this.Experiment.RunResult.MeltTemperatures.Add(new Curve());
            }

            // A temperature is stored only once per run entry, so steps on several channels at the
            // same temperature share one x value.
            if (!this.Experiment.RunResult.MeltTemperatures[meltAcquireStep.AcquisitionNumberInfo.RunEntryNumber - 1].Data.Contains(meltAcquireStep.Temperature))
            {
                this.Experiment.RunResult.MeltTemperatures[meltAcquireStep.AcquisitionNumberInfo.RunEntryNumber - 1].Data.Add(meltAcquireStep.Temperature);
            }

            // The adapter returns the step's values, sized by the experiment's tube count.
            var curveValues = this.deviceAdapter.GetCurveDataPerStep(this.Experiment.Tubes.Count, meltAcquireStep);
            foreach (var value in curveValues)
            {
                // Passes -1 as the acquisition number, unlike the PCR path, and selects the key by
                // channel name and run entry number.
                var acquisitionSetupKey = this.Experiment.MergedRunProfile.AcquisitionSetupKeyByChannelNameAndIndex(meltAcquireStep.ChannelName, -1, meltAcquireStep.AcquisitionNumberInfo.RunEntryNumber);
                var acquisitionIndex = GetAcquisitionIndex(this.Experiment.Tubes[value.TubePosition - 1], acquisitionSetupKey);
                this.Experiment.Tubes[value.TubePosition - 1].Acquisitions[acquisitionIndex].RawData.Curve.Data.Add(value.MeasurementPoint.Y);
            }

            var eventArgs = new AcquisitionEventArgs(this.InstrumentSerialNumber, curveValues);
            this.EventAggregator.GetEvent<AcquisitionEvent>().Publish(eventArgs);
        }

        /// <summary>
        /// Called during the run to measure the elapsed and remaining run time.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        private void OnCurveUpdateTimerTick(object sender)
        {
            // Runs every second on a thread-pool thread. It does nothing while no engine or no
            // executing run exists.
            var engine = this.runCyclingEngine.GetCyclingEngine(this.InstrumentSerialNumber);

            if (engine == null)
            {
                return;
            }

            if (engine.ExecutingRun == null)
            {
                return;
            }

            // The total is refreshed each tick. A change publishes progress.
            this.AmountOfAllTime = engine.EstimatedRunTime;
            // A new engine value is taken as is.
            if (this.oldTime != engine.TimeRemaining)
            {
                this.oldTime = engine.TimeRemaining;
                this.EstimatedTimeRemaining = engine.TimeRemaining;
            }
            else
            {
                // When the engine repeats its value, the remaining time counts down locally by one
                // second. Example: the engine reports 10:00 on two ticks, so the second tick shows
                // 9:59.
                this.EstimatedTimeRemaining = this.EstimatedTimeRemaining.Subtract(TimeSpan.FromSeconds(1));
            }
        }

        /// <summary>
        /// Only logs. The abort outcome is read from the engine's executing run when the status is
        /// set.
        /// </summary>
        private void OnAborted()
        {
            var logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_Aborted);
            this.log.Info(logMessage);
        }

        private void OnProfileComplete(object sender, RunStructureExecEventArgs args)
        {
            var logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_ProfileComplete);
            this.log.Info(logMessage);
        }

        private void OnProfileExecFailure(object sender, RunStructureExecFailureEventArgs args)
        {
            var logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_ProcessExecFailure);
            this.log.Info(logMessage);
            if (this.startOfRunSuccessful)
            {
                this.runCyclingEngine.StopRun(this.InstrumentSerialNumber);
            }
            else if (!this.startRunFailed)
            {
                this.startRunFailed = true;
                this.EventAggregator.GetEvent<StartRunWaitOverEvent>().Publish(null);
            }
        }

        private void OnProfileStarted(object sender, RunStructureExecEventArgs args)
        {
            var logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_ProfileStarted);
            this.log.Info(logMessage);
        }

        private void OnAcquisitionDone(object sender, AcquisitionDoneEventArgs args)
        {
            var logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_AcquisitionDone);
            this.log.Info(logMessage);
        }

        private void OnCleanUpDone()
        {
            var logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_CleanUpDone);
            // Sets the log scope again before writing, so this entry carries the current serial
            // number.
            this.log.InstrumentScopeIdentifier = this.InstrumentSerialNumber;
            this.log.Info(logMessage);
        }

        private void OnInitDone(ICyclingEngine evtEngine)
        {
            var logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_InitDone);
            this.log.Info(logMessage);
        }

        private void OnOTVCommitted(bool succeeded)
        {
            var logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_OTVCommitted);
            this.log.Info(logMessage);
        }

        private void OnOTVRunCompleted(object sender, OTVCalibrationDoneEventArgs args)
        {
            var logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_OTVRunCompleted);
            this.log.Info(logMessage);
        }

        private void OnStepStarted(object sender, RunStepExecEventArgs args)
        {
            var logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_StepStarted);
            this.log.Info(logMessage);
        }

        private void OnSubprofileComplete(object sender, RunSubStructureExecEventArgs args)
        {
            var logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_SubProfileComplete);
            this.log.Info(logMessage);
        }

        private void OnSubprofileStarted(object sender, RunSubStructureExecEventArgs args)
        {
            var logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_SubProfileStarted);
            this.log.Info(logMessage);
        }

        private void OnTargetTemperatureHit(double temperature)
        {
            var logMessage = new RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.ProcessController_TemperatureHit, temperature);
            this.log.Info(logMessage);
        }

        /// <summary>
        /// Handles an exception that occurred while starting the run.
        /// </summary>
        /// <param name="ex">The exception that occurred when performing any of the steps required for start run.</param>
        /// <remarks>Publishes the StartRunFailedEvent to notify the application.</remarks>
        private void HandleStartRunException(Exception ex)
        {
            // Handlers are removed only when an engine exists for the serial number.
            var engine = this.runCyclingEngine.GetCyclingEngine(this.InstrumentSerialNumber);
            if (engine != null)
            {
                this.DeregisterEngineEvents();
                this.DeregisterHibernateEvent();
            }

            using (var unitOfWork = this.unitOfWorkFactory.Create())
            {
                using (var transaction = unitOfWork.StartTransaction())
                {
                    // Deletes the experiment that the start had already stored.
                    var storedExperiment = this.experimentRepository.GetById(this.Experiment.Id);
                    this.experimentRepository.Delete(storedExperiment);
                    transaction.Commit();
                }
            }

            var message = new CompositeRalsatraMessage();
            var qie = ex as RalsatraException;
            // A RalsatraException's message is shown as is. Any other exception is logged on the
            // dispatcher thread with an "[serial] " prefix and is shown as a generic device error.
            if (qie != null)
            {
                // The framework exception's own message is shown to the user.
                message.AppendMessage(new FixedValueRalsatraMessage(qie.Message));
            }
            else
            {
               var serialNumber = string.Empty;
               if (!string.IsNullOrEmpty(this.InstrumentSerialNumber))
               {
                  serialNumber = "[" + this.InstrumentSerialNumber + "] ";
               }

               var qiagenMessage = new FixedValueRalsatraMessage(
                  StringFormatter.Format(CultureInfo.InvariantCulture, Ident.Run.Resources.Messages.RGQLoggerAdapter_LogFormat, serialNumber, ex.Message));

               // Any other exception is logged on the dispatcher thread through BeginInvoke, which
               // does not wait for the log entry. The user is shown the generic device error
               // message.
               this.dispatcher.BeginInvoke(new Action(() => this.loggerFacade.Log(RalsatraLogLevel.Error, RalsatraLogCategory.DeviceEngine, qiagenMessage)));
                message.AppendMessage(new RalsatraMessage(Ident.Run.Resources.ErrorMessages.MessageKeys.ProcessControllerException_DeviceError));
            }

            // Publishes the serial number together with a new exception that carries the composite
            // message.
            this.EventAggregator.GetEvent<StartRunFailedEvent>().Publish(new Tuple<string, Exception>(this.InstrumentSerialNumber, new RalsatraException(message)));
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            // Releases the timer, then suppresses the finalizer, so the destructor's power-event
            // cleanup does not run for this instance.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Handles the dispose.
        /// </summary>
        /// <param name="disposing">A value indicating whether or not to dispose.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the curve update timer is released here. A timer already released in
            // OnRunComplete is null by then.
            if (disposing)
            {
                if (this.curveUpdateTimer != null)
                {
                    this.curveUpdateTimer.Dispose();
                }
            }
        }
    }
}
