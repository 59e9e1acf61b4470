/*
 * Keeps track of the thermal cyclers attached to USB ports. For each serial number it keeps a
 * cycling engine, a state machine created on first use, and a stored instrument record, and holds
 * the three in step. Port-found and port-removed events create or drop engines. When an engine
 * raises InitDone, the class either configures it or parks it as pending or failed. Configuration
 * covers thermal rotors, the firmware check, calibrated shoots, optics, the instrument record,
 * state triggers and plugin OTV data. Run, release and verification events move the per-serial
 * state machine and may re-initialize, dispose or reconfigure engines. Public service calls start
 * and stop runs, query state, and edit, activate or deactivate instrument records in unit-of-work
 * transactions. m_lock guards the engine collections, while the state machine dictionary has its
 * own lock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ident.Infrastructure;
using Ident.Infrastructure.Events;
using Ident.Infrastructure.Events.Process;
using Ident.Infrastructure.Exceptions;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.Plugins;
using Ident.Infrastructure.Services;
using Ident.Infrastructure.TransferObjects;
using Ident.Infrastructure.Utility;
using Ident.ObjectModel;
using Ident.ObjectModel.AuditTrail;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Instrument;
using Ident.ObjectModel.Instrument.Rotor;
using Ident.Run.InternalEvents;
using Ident.Run.Resources;
using Microsoft.Practices.Composite.Events;
using Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Internationalization;
using RotorGene.RGQDeviceController.Common;
using RotorGene.RGQDeviceController.Device;
using RotorGene.RGQDeviceController.Device.ThermalModel;
using RotorGene.RGQDeviceController.Engine;
using Rotor = Ident.ObjectModel.Instrument.Rotor;
using RotorType = Ident.ObjectModel.Instrument.RotorType;
using TechnicalMessages = Ident.Run.Resources.TechnicalMessages;
using ThermalModelObservation = RotorGene.RGQDeviceController.Device.ThermalModel.Observation;
using ThermalModelObservationSet = RotorGene.RGQDeviceController.Device.ThermalModel.ObservationSet;
using ThermalModelRotor = RotorGene.RGQDeviceController.Device.ThermalModel.Rotor;

namespace Ident.Run.Services.HWStatusController
{
    /// <summary>
    /// Implements four interfaces, so one instance serves engine lookup, run start and stop, cycler
    /// information queries and disposal.
    /// </summary>
    public class ConnectedCyclerManagement : IConnectedCyclerManagement, IDisposable, IRunCyclingEngine, IRunCyclerInfoService
    {
        #region private fields
        /// <summary>
        /// Guards m_connectedCyclingEngines, m_pendingConfigurationList, m_failedCyclingEngines,
        /// m_disabledPortNames and m_recentlyEjectedInstruments wherever the methods below take it.
        /// It is a Monitor lock, so a method that already holds it can call GetCyclingEngine, which
        /// takes it again on the same thread without blocking.
        /// </summary>
        private readonly object m_lock = new object();

        private readonly IEventAggregator m_eventAggregator;
        private readonly IRalsatraLoggerFacade m_logger;
        private readonly IDeviceFactory m_deviceFactory;
        private readonly IUnitOfWorkFactory m_unitOfWorkFactory;
        private readonly IInstrumentRepository m_instrumentRepository;
        private readonly ISystemConstantsService m_systemConstantsService;
        private readonly IOpticalConfigurationRepository m_opticalConfigurationRepository;
        private readonly StateMachineDictionary m_stateMachines;

        /// <summary>
        /// Configured engines, keyed by device serial number. Each serial has at most one entry:
        /// ConfigureEngine uses Add, and a second engine for a serial that is already connected is
        /// queued in m_pendingConfigurationList instead.
        /// </summary>
        internal readonly Dictionary<string, ICyclingEngine> m_connectedCyclingEngines = new Dictionary<string, ICyclingEngine>();
        /// <summary>
        /// Holds engines that finished initialization while an engine with the same serial was
        /// still registered here. RefreshInstrumentIfNeeded configures the waiting engine once the
        /// old one is dropped, and a newer engine for the same serial replaces and disposes the
        /// older one.
        /// </summary>
        private readonly Dictionary<string, ICyclingEngine> m_pendingConfigurationList = new Dictionary<string, ICyclingEngine>();
        /// <summary>
        /// Engines whose State was not Idle when InitDone fired. They are never configured and are
        /// kept only so that RemoveFailedCyclingEngines or DisposeManagedResources can dispose them
        /// later.
        /// </summary>
        private readonly IList<ICyclingEngine> m_failedCyclingEngines = new List<ICyclingEngine>();

        /// <summary>
        /// Ports for which a removal arrived while no engine for that port was known anywhere.
        /// AddDevice ignores such ports, and IsEngineValid clears the entry and discards the engine
        /// if an engine on that port reports InitDone.
        /// </summary>
        private readonly ISet<string> m_disabledPortNames = new HashSet<string>();
        /// <summary>
        /// Serial numbers checked by the release, run-complete and error-flag paths. An entry makes
        /// those paths dispose and drop or reconfigure the engine instead of resetting it in place.
        /// </summary>
        private readonly IList<string> m_recentlyEjectedInstruments = new List<string>();
        /// <summary>
        /// Serial numbers whose optics key had no optical configuration in the repository during
        /// configuration. IsConnectedWithFalseOpticalConfiguration reads this list, and this class
        /// only adds entries to it.
        /// </summary>
        private readonly List<string> m_cyclerWithFalseOpticalConfiguration = new List<string>();

        private readonly IUsbComScanner m_usbComScanner;
        private readonly IUnityContainer m_container;

        private readonly IIdentAuditTrailLogger m_auditTrailLogger;
        private readonly IMasterDataService m_masterDataService;
        private readonly IFirmwareVersionRepository m_firmwareVersionRepository;

        /// <summary>
        /// Assigned only in ScanAllPorts, so it is null until the first port scan.
        /// </summary>
        private ICyclerVerificationService m_cyclerVerificationService;

        /// <summary>
        /// Set by Dispose(bool) so that a second Dispose call does nothing; also exposed through
        /// IsDisposed.
        /// </summary>
        private bool m_disposed;
        #endregion

        #region constructor
        public ConnectedCyclerManagement(IEventAggregator eventAggregator, IRalsatraLoggerFacade logger, IDeviceFactory deviceFactory,
            IUnitOfWorkFactory unitOfWorkFactory, IInstrumentRepository instrumentRepository, ISystemConstantsService systemConstantsService,
            IOpticalConfigurationRepository opticalConfigurationRepository, IUsbComScanner usbComScanner, IUnityContainer container,
            IIdentAuditTrailLogger auditTrailLogger, IMasterDataService masterDataService, IFirmwareVersionRepository firmwareVersionRepository)
        {
            m_eventAggregator = eventAggregator;
            m_logger = logger;
            m_deviceFactory = deviceFactory;
            m_unitOfWorkFactory = unitOfWorkFactory;
            m_instrumentRepository = instrumentRepository;
            m_systemConstantsService = systemConstantsService;
            m_opticalConfigurationRepository = opticalConfigurationRepository;
            m_usbComScanner = usbComScanner;
            m_container = container;
            m_auditTrailLogger = auditTrailLogger;
            m_masterDataService = masterDataService;
            m_firmwareVersionRepository = firmwareVersionRepository;

            // One state machine per serial number, created on first use; the verification service
            // is not injected, since it needs this class itself (see ScanAllPorts).
            m_stateMachines = new StateMachineDictionary(container);
            // Handlers are registered in the constructor, so USB, run, release and state events
            // reach this instance as soon as it is built.
            SubscribeToEvents();
        }
        #endregion

        #region private methods
        /// <summary>
        /// Subscribe for new USB device found events
        /// </summary>
        private void SubscribeToEvents()
        {
            m_eventAggregator.GetEvent<NewUsbDeviceFoundEvent>().Subscribe(OnNewUsbDeviceFoundEvent);
            m_eventAggregator.GetEvent<UsbDeviceRemovedEvent>().Subscribe(OnUsbDeviceRemovedEvent);
            m_eventAggregator.GetEvent<InstrumentStateChangedEvent>().Subscribe(OnInstrumentStateChangedEvent);
            // ProcessCompletedEvent covers successful, canceled, disconnected and failed runs;
            // OnRunCompleteEvent branches on the flags of its arguments.
            m_eventAggregator.GetEvent<ProcessCompletedEvent>().Subscribe(OnRunCompleteEvent);
            m_eventAggregator.GetEvent<InstrumentReleasedEvent>().Subscribe(OnInstrumentReleasedEvent);
            m_eventAggregator.GetEvent<RunCheckStartRunNotifyEvent>().Subscribe(OnRunStartedEvent);
        }

        private void OnRunStartedEvent(string serialNumber)
        {
            // GetBySerialNumber creates a state machine for a serial it has not seen yet, so a
            // run-start notice always has a machine to fire RunStarted on.
            m_stateMachines.GetBySerialNumber(serialNumber).FireTrigger(InstrumentStateTrigger.RunStarted);
        }

        private void OnRunCompleteEvent(ProcessCompletedArguments args)
        {
            // A successful run returns at once. Only canceled and failed runs fall through to the
            // error log and DisposeInstrumentIfNeeded.
            if (args.HasProcessFinishedSuccessfully)
            {
                m_stateMachines.GetBySerialNumber(args.InstrumentSerialNumber).FireTrigger(InstrumentStateTrigger.RunCompleted);
                return;
            }
            else if (args.Canceled)
            {
                m_stateMachines.GetBySerialNumber(args.InstrumentSerialNumber).FireTrigger(InstrumentStateTrigger.RunCanceled);
            }
            else if (args.DeviceDisconnected)
            {
                // A disconnect during a run becomes an ordinary port removal. The engine's port is
                // published as UsbDeviceRemovedEvent, which reaches RemovePhysicalDevice. No state
                // trigger fires on this path and DisposeInstrumentIfNeeded is skipped. A serial
                // with no connected engine is ignored.
                if (!m_connectedCyclingEngines.TryGetValue(args.InstrumentSerialNumber, out var engine)) return;

                string portName = engine.UsedPortName;
                m_eventAggregator.GetEvent<UsbDeviceRemovedEvent>().Publish(new UsbDeviceRemovedArgs(portName));
                return;
            }
            else
            {
                m_stateMachines.GetBySerialNumber(args.InstrumentSerialNumber).FireTrigger(InstrumentStateTrigger.RunFailed);
            }

            // Reached only for canceled and failed runs, since the other two branches return. The
            // process error is logged when there is one.
            if (args.Error != null)
            {
                m_logger.Log(RalsatraLogLevel.Error, RalsatraLogCategory.Error, args.Error.MessageWrapper);
            }

            // Has an effect only for a serial listed in m_recentlyEjectedInstruments. Any other
            // engine stays connected and is reset later by ClearErrorFlagsIfNeeded on release.
            DisposeInstrumentIfNeeded(args.InstrumentSerialNumber);
        }

        private void OnInstrumentReleasedEvent(InstrumentReleasedArguments args)
        {
            // Runs before InstrumentReleased fires, so ClearErrorFlagsIfNeeded still sees the
            // error or cancel state the run ended in and can re-initialize the engine.
            // RefreshInstrumentIfNeeded runs last, so an ejected instrument is dropped only after
            // the release trigger has fired.
            ClearErrorFlagsIfNeeded(args.SerialNumber);
            m_stateMachines.GetBySerialNumber(args.SerialNumber).FireTrigger(InstrumentStateTrigger.InstrumentReleased);
            RefreshInstrumentIfNeeded(args.SerialNumber);
        }

        private void OnNewUsbDeviceFoundEvent(NewUsbDeviceFoundArgs args)
        {
            m_logger.Log(RalsatraLogLevel.Debug, RalsatraLogCategory.Debug, new RalsatraMessage(LogMessages.MessageKeys.HWStatusController_RegisterNewDevice, args.PortName));
            // AddDevice creates and initializes an engine unless the port is marked disabled.
            AddDevice(args.PortName);
        }

        private void OnUsbDeviceRemovedEvent(UsbDeviceRemovedArgs args)
        {
            m_logger.Log(RalsatraLogLevel.Debug, RalsatraLogCategory.Debug, new RalsatraMessage(LogMessages.MessageKeys.HWStatusController_RegisterRemovedDevice, args.PortName));
            // RemovePhysicalDevice disposes whichever engine uses this port, whether connected,
            // pending or failed.
            RemovePhysicalDevice(args.PortName);
        }

        private void OnInstrumentStateChangedEvent(InstrumentStateChangedEventArgs args)
        {
            // Only logs the new state; the transitions themselves are driven by FireTrigger calls
            // in this class.
            m_logger.Log(RalsatraLogLevel.Info, RalsatraLogCategory.Error, new RalsatraMessage(Messages.MessageKeys.InstrumentStateChanged, args.State, args.SerialNumber));
        }

        private void OnCyclerVerificationException(Exception ex)
        {
            // Rethrows the verification exception wrapped in a PersistenceException, with the
            // original kept as inner exception and its message inserted into the log message.
            throw new PersistenceException(new RalsatraMessage(LogMessages.MessageKeys.ConnectedCyclerManagement_CyclerVerificationExceptionOccure_msg, ex.Message), ex);
        }

        /// <summary>
        /// Event that gets thrown when the engine is initialized. 
        /// </summary>
        /// <param name="engine">The associated engine</param>
        private void OnEngineInitDone(ICyclingEngine engine)
        {
            // The whole decision runs under m_lock. RemovePhysicalDevice takes the same lock, so a
            // removal of this port is handled either fully before or fully after this engine is
            // checked and registered.
            lock (m_lock)
            {
                engine.InitDone -= OnEngineInitDone; // Needed to avoid engine configuration every time engine.Initialize() is called in this class
                // IsEngineValid may dispose the engine, because its port was removed meanwhile, or
                // park it in m_failedCyclingEngines, because it is not Idle. In both cases nothing
                // more happens here.
                if (!IsEngineValid(engine)) return;

                // A serial that is already connected means the same cycler reported again while
                // its old engine is still registered. The new engine waits in the pending list
                // until RefreshInstrumentIfNeeded configures it.
                if (m_connectedCyclingEngines.ContainsKey(engine.SerialNumber))
                {
                    QueueEngineConfiguration(engine);
                }
                else
                {
                    ConfigureEngine(engine);
                }
            }
        }

        /// <summary>
        /// Registers the engine under its serial first. It then loads the thermal rotors, checks
        /// the firmware, enables calibrated shoots, applies the optics, creates or updates the
        /// instrument record and fires the attach triggers. Plugins get the OTV points last, after
        /// the unit of work is closed. Both callers, OnEngineInitDone and
        /// RefreshInstrumentIfNeeded, hold m_lock.
        /// </summary>
        private void ConfigureEngine(ICyclingEngine engine)
        {
            var serialNumber = engine.SerialNumber;
            // Add throws if the serial is already present, so both callers check the dictionary
            // first. The engine is registered before the firmware and optics checks, so an engine
            // rejected further down still counts as online.
            m_connectedCyclingEngines.Add(serialNumber, engine);
            engine.Log.InstrumentScopeIdentifier = serialNumber;

            using (var unitOfWork = m_unitOfWorkFactory.Create())
            {
                // Every rotor type from master data is converted with GetRotorGeneRotorObject and
                // added to the device's rotor list.
                foreach (string rotorTypeName in m_masterDataService.AllRotorTypeNames)
                {
                    RotorType rotorType = m_masterDataService.GetRotorTypeByName(rotorTypeName);
                    engine.Device.Rotors.Add(GetRotorGeneRotorObject(rotorType));
                }

                var major = engine.Device.DeviceInfo.FirmwareVersionMajor;
                var minor = engine.Device.DeviceInfo.FirmwareVersionMinor;
                var build = engine.Device.DeviceInfo.FirmwareVersionBuild;

                // Each read of GetSupportedFirmwareVersions opens its own unit of work and loads
                // all repository entries into a new list.
                var supportedFirmwareVersions = GetSupportedFirmwareVersions;
                var foundFittingFirmwareVersions = supportedFirmwareVersions.Any(v => v.Major == major && v.Minor == minor && v.Build == build);

                // Firmware 2.6 with build 75 or higher is accepted even without an exact entry,
                // if a lower 2.6 build is supported. The highest of those is used instead, and
                // only for the shoot location lookup. Example: a device on 2.6.80 with 2.6.70 and
                // 2.6.75 supported is treated as 2.6.75.
                if (!foundFittingFirmwareVersions && major == 2 && minor == 6 && build >= 75)
                {
                    // Ordering by build and taking the last entry picks the highest supported 2.6
                    // build below the device's build. With no such build the result is null,
                    // foundFittingFirmwareVersions stays false and build keeps the device value
                    // for the warning text.
                    var bestCandidate = supportedFirmwareVersions.Where(v => v.Build < build && v.Minor == minor && v.Major == major).OrderBy(b => b.Build).LastOrDefault();
                    foundFittingFirmwareVersions = bestCandidate != null;
                    build = bestCandidate?.Build ?? build;
                }

                // Unsupported firmware publishes a background error and returns. The engine stays
                // in m_connectedCyclingEngines, but no shoot locations, optics, instrument record,
                // state trigger or OTV update are applied.
                if (!foundFittingFirmwareVersions)
                {
                    RalsatraMessageBase firmwareVersionNotSupportedWarning = new RalsatraMessage(ErrorMessages.MessageKeys.ConnectedCyclerManagement_FirmwareVersionNotSupported, major, minor, build);
                    m_eventAggregator.GetEvent<BackgroundErrorEvent>().Publish(new BackgroundErrorArguments(new InstrumentManagementException(firmwareVersionNotSupportedWarning), Labels.ConnectedCyclerManagement_InstrumentInitializationFailed_ErrorDlg_Caption));
                    return;
                }

                // Uses build as possibly replaced above, so the shoot locations come from the
                // supported build, while the device info still reports its own version.
                foreach (ShootLocation shootLocationToEnable in m_masterDataService.GetShootLocationByFirmware(major, minor, build))
                {
                    engine.Device.AddCalibratedShoot(shootLocationToEnable.Name, shootLocationToEnable.Position);
                }

                using (IGenericTransaction transaction = unitOfWork.StartTransaction())
                {
                    // An unknown optics key does not stop configuration.
                    // OpticalConfigurationDetails records the serial and the key is still stored
                    // on the record.
                    var opticalConfigurationKey = engine.Device.DeviceInfo.OpticsConfigurationKey;
                    OpticalConfigurationDetails(engine, serialNumber, opticalConfigurationKey);

                    var instrument = m_instrumentRepository.GetBySerialNumber(serialNumber);

                    // The legacy MDx record is used only by GetCyclerType when a new record is
                    // created; an existing record keeps its stored cycler type.
                    var mdxCycler = Container.Resolve<ILegacyMDxCyclerRepository>().GetBySerialNumber(serialNumber);
                    if (instrument == null)
                    {
                        // A cycler seen for the first time is stored deactivated at position 0,
                        // with the device's optics key and distribution channel. It is activated
                        // later by ActivateInstrument or UpdateAndPersistInstrument.
                        instrument = new Cycler
                        {
                            SerialNumber = serialNumber,
                            Port = engine.UsedPortName,
                            IsActivated = false,
                            ApplicationId = Container.Resolve<IApplicationIdService>().GetApplicationId(),
                            OpticalConfigurationId = opticalConfigurationKey,
                            CyclerType = GetCyclerType(serialNumber, mdxCycler),
                            DistributionChannel = engine.Device.DeviceInfo.DistributionChannel,
                            Position = 0
                        };
                        m_instrumentRepository.SaveOrUpdate(instrument);
                    }
                    else
                    {
                        // A stored positive optics id that differs from the device's key publishes
                        // an error and returns, so Commit is never reached. A stored id of 0 or
                        // below is overwritten. Example: stored 3 with device key 5 aborts; stored
                        // 0 with device key 5 becomes 5.
                        if (instrument.OpticalConfigurationId != opticalConfigurationKey && instrument.OpticalConfigurationId > 0)
                        {
                            RalsatraMessageBase error = new RalsatraMessage(ErrorMessages.MessageKeys.ConnectedCyclerManagement_OpticalConfigurationIdDoesntMatch);
                            m_eventAggregator.GetEvent<BackgroundErrorEvent>().Publish(new BackgroundErrorArguments(new InstrumentManagementException(error), Labels.ConnectedCyclerManagement_InstrumentInitializationFailed_ErrorDlg_Caption));
                            return;
                        }

                        instrument.OpticalConfigurationId = opticalConfigurationKey;
                        // Fills in the distribution channel only when the stored Cycler still has
                        // 0.
                        CheckInstrumentCycler(engine, instrument);
                        m_instrumentRepository.SaveOrUpdate(instrument);
                    }

                    transaction.Commit();
                    // The triggers fire only after Commit, so a failing save throws before any
                    // state change.
                    FireAttachedTriggers(serialNumber, instrument);
                }
            }

            // Runs after the outer unit of work is disposed, because AddOTVPoint opens its own
            // unit of work and transaction for each plugin. The new list passed here is filled
            // from the device's OTV calibration.
            AddOTVPoint(engine, serialNumber, Container.Resolve<IPluginManager>(), new List<OTVPoint>());
        }

        private void OpticalConfigurationDetails(ICyclingEngine engine, string serialNumber, int opticalConfigurationKey)
        {
            try
            {
                // RetrieveOpticalConfiguration throws InstrumentManagementException for an unknown
                // key. Only that exception type is caught here; any other exception leaves
                // ConfigureEngine.
                engine.Device.SetOpticalConfiguration(RetrieveOpticalConfiguration(opticalConfigurationKey));
            }
            catch (InstrumentManagementException)
            {
                m_cyclerWithFalseOpticalConfiguration.Add(serialNumber);
            }
        }

        /// <summary>
        /// InstrumentAttached always fires. InstrumentActivated follows only for a record that is
        /// already activated, so a newly created record (IsActivated false) gets just the attach
        /// trigger.
        /// </summary>
        private void FireAttachedTriggers(string serialNumber, InstrumentBase instrument)
        {
            var stateMachine = m_stateMachines.GetBySerialNumber(serialNumber);
            stateMachine.FireTrigger(InstrumentStateTrigger.InstrumentAttached);

            if (instrument.IsActivated)
            {
                stateMachine.FireTrigger(InstrumentStateTrigger.InstrumentActivated);
            }
        }

        /// <summary>
        /// Each OTV tuple becomes an OTVPoint, with Item1 as Required and Item2 as Applied. The
        /// same filled list then goes to every plugin's reusable-data service, each call in its own
        /// committed transaction. If one plugin throws, the commits of earlier plugins stay and the
        /// loop stops.
        /// </summary>
        private void AddOTVPoint(ICyclingEngine engine, string serialNumber, IPluginManager plugInManager, IList<OTVPoint> otvPoints)
        {
            foreach (var otvPoint in engine.Device.OTVCalibration)
            {
                otvPoints.Add(new OTVPoint {Required = otvPoint.Item1, Applied = otvPoint.Item2});
            }

            foreach (var plugin in plugInManager.AllPlugins)
            {
                using (var unitOfWork = m_unitOfWorkFactory.Create())
                {
                    using (var transaction = unitOfWork.StartTransaction())
                    {
                        var pluginDataService = plugInManager.Resolve<IPluginUpdateReusableDataService>(plugin.PluginKey);
                        pluginDataService.UpdateReusableData(serialNumber, otvPoints);

                        transaction.Commit();
                    }
                }
            }
        }

        private static void CheckInstrumentCycler(ICyclingEngine engine, InstrumentBase instrument) {
            // Only a Cycler whose stored distribution channel is 0 takes the device's channel; a
            // stored non-zero channel is kept as it is.
            if (instrument is Cycler cycler && cycler.DistributionChannel == 0)
            {
                cycler.DistributionChannel = engine.Device.DeviceInfo.DistributionChannel;
            }
        }

        /// <summary>
        /// An existing legacy MDx record decides the type on its own. Otherwise the device number
        /// parsed from the serial is compared with the MDx range from the system constants.
        /// </summary>
        private CyclerType GetCyclerType(string cyclerSerialNumber, LegacyMDxCycler legacyMDxCycler)
        {
            var currentCyclerType = CyclerType.Unknown;

            if (legacyMDxCycler != null)
            {
                currentCyclerType = CyclerType.MDx;
                return currentCyclerType;
            }

            const int positionOfStartOfDigits = 4;
            // Parses every character from index 4 onward as a decimal number. Example: "0150" from
            // index 4 gives 150, which is MDx if it lies within
            // LowerMDxDeviceNumber..UpperMDxDeviceNumber (both bounds included), otherwise Q.
            // Non-digit text, a serial of four characters or fewer, or a value above 32767 makes
            // Substring or Convert.ToInt16 throw.
            var deviceNumber = Convert.ToInt16(cyclerSerialNumber.Substring(positionOfStartOfDigits), CultureInfo.InvariantCulture);

            if (deviceNumber >= m_systemConstantsService.LowerMDxDeviceNumber && deviceNumber <= m_systemConstantsService.UpperMDxDeviceNumber)
            {
                currentCyclerType = CyclerType.MDx;
            }
            else
            {
                currentCyclerType = CyclerType.Q;
            }

            return currentCyclerType;
        }

        /// <summary>
        /// Copies the repository configuration into the device's OpticsConfiguration. The optical
        /// id becomes ModelId and the name becomes ModelDescription. Each emitter becomes a Source
        /// and each detector a Detector, with its position and name, in repository order.
        /// </summary>
        private OpticsConfiguration RetrieveOpticalConfiguration(int opticalId)
        {
            OpticalConfiguration opticalConfiguration = m_opticalConfigurationRepository.GetOpticalConfigurationByOpticalId(opticalId);
            if (opticalConfiguration == null)
            {
                RalsatraMessageBase error = new RalsatraMessage(ErrorMessages.MessageKeys.CyclerInitialization_OpticalConfigurationUnkown, opticalId);
                throw new InstrumentManagementException(error);
            }

            var tmpOpticsConfiguration = new OpticsConfiguration
            {
                ModelId = opticalId,
                ModelDescription = opticalConfiguration.Name
            };

            foreach (OpticalEmittor source in opticalConfiguration.Emittors)
            {
                tmpOpticsConfiguration.Sources.Add(new Source(source.Position, source.Name));
            }

            foreach (OpticalDetector detector in opticalConfiguration.Detectors)
            {
                tmpOpticsConfiguration.Detectors.Add(new Detector(detector.Position, detector.Name));
            }

            return tmpOpticsConfiguration;
        }

        /// <summary>
        /// Builds a thermal-model rotor from master data: name, well count and the two adjustments
        /// are copied directly. The coefficients are split into an air model and a sample model,
        /// and each observation set is converted.
        /// </summary>
        private static ThermalModelRotor GetRotorGeneRotorObject(RotorType rotorType)
        {
            var heatModelRotor = new ThermalModelRotor
            {
                Name = rotorType.Name,
                WellCount = rotorType.NumberOfTubes,
                RadiusAdjustment = rotorType.RotorRadiusAdjustment,
                CalibrationAdjustment = rotorType.RotorCalibrationAdjustment
            };

            var airCoeffModel = new SMatrix<double>();
            // HeatBalance coefficients form the air model here and HeatFlow coefficients form the
            // sample model below; coefficients of any other type are left out.
            foreach (var thermalCoefficientAir in rotorType.ThermalCoefficients.Where(tc => tc.CoefficientType == CoefficientType.HeatBalance))
            {
                var attributes = new Dictionary<string, string>();
                // Volume is written with the invariant culture, so the attribute text uses a
                // period as decimal separator whatever the current locale.
                attributes.Add(IdentString.ThermalModelAttributeKeyVolume, thermalCoefficientAir.Volume.ToString(CultureInfo.InvariantCulture));

                var tmpStateType = String.Empty;
                // Only Transition and OilFeedback map to a state value. Any other ThermalType
                // leaves the state as an empty string, and that empty attribute is still added.
                switch (thermalCoefficientAir.ThermalType)
                {
                    case ThermalType.Transition:
                        tmpStateType = IdentString.ThermalModelAttributeValueStateTransition;
                        break;
                    case ThermalType.OilFeedback:
                        tmpStateType = IdentString.ThermalModelAttributeValueStateOil;
                        break;
                    default:
                        break;
                }
                attributes.Add(IdentString.ThermalModelAttributeKeyState, tmpStateType);

                // Each element pairs the volume and state attributes with the coefficient value.
                airCoeffModel.Elements.Add(new SMatrixElement<double>(attributes, thermalCoefficientAir.Coefficient));
            }

            var sampleCoeffModel = new SMatrix<double>();
            // Same attribute building as the air loop, but for HeatFlow coefficients.
            foreach (var thermalCoefficientSample in rotorType.ThermalCoefficients.Where(tc => tc.CoefficientType == CoefficientType.HeatFlow))
            {
                var attributes = new Dictionary<string, string>();
                attributes.Add(IdentString.ThermalModelAttributeKeyVolume, thermalCoefficientSample.Volume.ToString(CultureInfo.InvariantCulture));

                var tmpStateType = String.Empty;
                switch (thermalCoefficientSample.ThermalType)
                {
                    case ThermalType.Transition:
                        tmpStateType = IdentString.ThermalModelAttributeValueStateTransition;
                        break;
                    case ThermalType.OilFeedback:
                        tmpStateType = IdentString.ThermalModelAttributeValueStateOil;
                        break;
                    default:
                        break;
                }
                attributes.Add(IdentString.ThermalModelAttributeKeyState, tmpStateType);

                sampleCoeffModel.Elements.Add(new SMatrixElement<double>(attributes, thermalCoefficientSample.Coefficient));
            }
            heatModelRotor.AirCoeffModel = airCoeffModel;
            heatModelRotor.SampleCoeffModel = sampleCoeffModel;

            // Each observation set is converted by GetRotorGeneObservationSet and stored as a
            // list.
            heatModelRotor.ObservationSets = rotorType.ObservationSets.Select(GetRotorGeneObservationSet).ToList();

            return heatModelRotor;
        }

        /// <summary>
        /// Copies the thermal model versions the set applies to, then converts each observation,
        /// keeping the source order.
        /// </summary>
        private static ThermalModelObservationSet GetRotorGeneObservationSet(Rotor.ObservationSet observationSet)
        {
            var tmpRotorGeneObservationSet = new ThermalModelObservationSet();

            foreach (var thermalVersion in observationSet.ThermalVersions)
            {
                tmpRotorGeneObservationSet.AddApplicableThermalModelVersion(thermalVersion);
            }

            foreach (var observation in observationSet.Observations)
            {
                tmpRotorGeneObservationSet.AddObservation(GetRotorGeneObservation(observation));
            }

            return tmpRotorGeneObservationSet;
        }

        private static ThermalModelObservation GetRotorGeneObservation(Rotor.Observation observation)
        {
            var attributes = new Dictionary<string, string>();
            var stateValue = string.Empty;
            // Same state mapping as for coefficients: any type other than Transition or
            // OilFeedback gives an empty state string.
            switch (observation.ThermalType)
            {
                case ThermalType.Transition:
                    stateValue = IdentString.ThermalModelAttributeValueStateTransition;
                    break;
                case ThermalType.OilFeedback:
                    stateValue = IdentString.ThermalModelAttributeValueStateOil;
                    break;
                default:
                    break;
            }
            attributes.Add(IdentString.ThermalModelAttributeKeyState, stateValue);
            // Volume, oil and transition values are formatted with the invariant culture, like the
            // coefficient attributes.
            attributes.Add(IdentString.ThermalModelAttributeKeyVolume, observation.Volume.ToString(CultureInfo.InvariantCulture));
            attributes.Add(IdentString.ThermalModelAttributeKeyOil, observation.Oil.ToString(CultureInfo.InvariantCulture));
            attributes.Add(IdentString.ThermalModelAttributeKeyTransition, observation.Transition.ToString(CultureInfo.InvariantCulture));

            // Input carries the observation's input name; the multiplier, compensation, overshoot
            // and min/max limits are copied unchanged.
            return new ThermalModelObservation(attributes)
            {
                Input = observation.Input.Name,
                Multiplier = observation.Multiplier,
                CompensationFactor = observation.CompensationFactor,
                OffsetOvershoot = observation.OffsetOvershoot,
                Min = observation.Minimum,
                Max = observation.Maximum
            };
        }

        /// <summary>
        /// Adds a device with the given port name
        /// </summary>
        /// <param name="portName">Device port name</param>
        private void AddDevice(string portName)
        {
            // Only the disabled-port check runs under m_lock. Engine creation and Initialize run
            // outside it, and the outcome is handled in OnEngineInitDone, which takes the lock
            // itself.
            lock (m_lock)
            {
                // A port still marked disabled is skipped, and the mark stays in place.
                if (m_disabledPortNames.Contains(portName)) return;
            }

            ICyclingEngine engine = m_deviceFactory.CreateEngine(portName);
            // The handler is attached before Initialize so the InitDone event cannot be missed.
            // OnEngineInitDone detaches it again.
            engine.InitDone += OnEngineInitDone;
            engine.Initialize();
        }

        /// <summary>
        /// Removes the selected device
        /// </summary>
        /// <param name="portName">Device port name</param>
        private void RemovePhysicalDevice(string portName)
        {
            lock (m_lock)
            {
                // Stays empty unless a connected engine uses the port; string.IsNullOrWhiteSpace
                // below tells the two cases apart.
                string serialNumberToBeDeleted = string.Empty;
                foreach (var engineEntry in m_connectedCyclingEngines)
                {
                    var engine = engineEntry.Value;
                    if (portName == engine.UsedPortName)
                    {
                        serialNumberToBeDeleted = engineEntry.Key;
                        // The engine is flagged as disconnected before it is disposed below.
                        engine.DeviceDisconnected = true;
                        break;
                    }
                }

                // Both cleanups run whether or not a connected engine was found, so pending and
                // failed engines on the port are disposed as well.
                var removedFromPendingList = RemovePendingConfigurationList(portName);
                var removedFailedEngine = RemoveFailedCyclingEngines(portName);

                if (!string.IsNullOrWhiteSpace(serialNumberToBeDeleted))
                {
                    m_connectedCyclingEngines[serialNumberToBeDeleted].Dispose();
                    m_connectedCyclingEngines.Remove(serialNumberToBeDeleted);
                    m_stateMachines.GetBySerialNumber(serialNumberToBeDeleted).FireTrigger(InstrumentStateTrigger.InstrumentRemoved);
                }
                else if (!removedFromPendingList && !removedFailedEngine && !m_disabledPortNames.Contains(portName))
                {
                    m_disabledPortNames.Add(portName);
                }
            }
        }

        /// <summary>
        /// Finds the first pending engine on the port, removes it by its serial, disposes it, and
        /// reports whether one was found.
        /// </summary>
        private bool RemovePendingConfigurationList(string portName)
        {
            ICyclingEngine cyclingEngine = null;
            foreach (KeyValuePair<string, ICyclingEngine> engineEntry in m_pendingConfigurationList)
            {
                if (engineEntry.Value.UsedPortName == portName)
                {
                    cyclingEngine = engineEntry.Value;
                    break;
                }
            }

            if (cyclingEngine != null)
            {
                m_pendingConfigurationList.Remove(cyclingEngine.SerialNumber);
                cyclingEngine.Dispose();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Same as above for the failed list: the first failed engine on the port is removed and
        /// disposed.
        /// </summary>
        private bool RemoveFailedCyclingEngines(string portName)
        {
            var failedCyclingEngine = m_failedCyclingEngines.FirstOrDefault(engineEntry => engineEntry.UsedPortName == portName);
            if (failedCyclingEngine != null)
            {
                m_failedCyclingEngines.Remove(failedCyclingEngine);
                failedCyclingEngine.Dispose();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Skips serials that are ejected or not connected. Otherwise it calls Cleanup on the
        /// engine and re-initializes it if the state machine is in one of the four error or cancel
        /// states.
        /// </summary>
        private void ClearErrorFlagsIfNeeded(string serialNumber)
        {
            lock (m_lock)
            {
                if (m_recentlyEjectedInstruments.Contains(serialNumber)) return;
                if (!m_connectedCyclingEngines.ContainsKey(serialNumber)) return;

                var engine = m_connectedCyclingEngines[serialNumber];
                engine.Cleanup();

                var currentState = m_stateMachines.GetBySerialNumber(serialNumber).CurrentState;
                if (currentState == InstrumentState.InstrumentStateRunError
                    || currentState == InstrumentState.InstrumentStateCalibrationError
                    || currentState == InstrumentState.RunFailed
                    || currentState == InstrumentState.RunCanceled)
                {
                    // InitDone was detached in OnEngineInitDone, so this re-initialization does
                    // not run ConfigureEngine again.
                    engine.Initialize();
                }
            }
        }

        /// <summary>
        /// Called from OnEngineInitDone with m_lock held. It returns false after disposing or
        /// parking the engine, and true for an Idle engine on a port that is not disabled.
        /// </summary>
        private bool IsEngineValid(ICyclingEngine engine)
        {
            if (m_disabledPortNames.Contains(engine.UsedPortName))
            {
                // Clears the disabled mark so the next device found on this port is accepted
                // again.
                m_disabledPortNames.Remove(engine.UsedPortName);
                engine.Dispose();
                return false;
            }

            // A State other than Idle after initialization keeps the engine out of configuration.
            // It is held without a serial key so that a port removal or Dispose can still release
            // it.
            if (engine.State != Status.Idle)
            {
                m_failedCyclingEngines.Add(engine);
                return false;
            }

            return true;
        }

        private void QueueEngineConfiguration(ICyclingEngine engine)
        {
            // Keeps at most one pending engine per serial: an existing one is disposed and
            // replaced by the newer engine.
            if (m_pendingConfigurationList.ContainsKey(engine.SerialNumber))
            {
                m_pendingConfigurationList[engine.SerialNumber].Dispose();
                m_pendingConfigurationList[engine.SerialNumber] = engine;
            }
            else
            {
                m_pendingConfigurationList.Add(engine.SerialNumber, engine);
            }
        }

        /// <summary>
        /// Used after a canceled or failed run. Only an ejected serial loses its engine, which is
        /// disposed and removed from the connected dictionary. The serial stays in the ejected list
        /// and no state trigger fires.
        /// </summary>
        private void DisposeInstrumentIfNeeded(string serialNumber)
        {
            if (!m_recentlyEjectedInstruments.Contains(serialNumber)) return;

            lock (m_lock)
            {
                m_connectedCyclingEngines[serialNumber].Dispose();
                m_connectedCyclingEngines.Remove(serialNumber);
            }
        }

        /// <summary>
        /// Runs on release, after the release trigger. For an ejected serial it removes the serial
        /// from the ejected list, disposes any connected engine and fires InstrumentRemoved. It
        /// then either announces the update or configures a waiting engine.
        /// </summary>
        private void RefreshInstrumentIfNeeded(string serialNumber)
        {
            lock (m_lock)
            {
                if (!m_recentlyEjectedInstruments.Contains(serialNumber)) return;
                m_recentlyEjectedInstruments.Remove(serialNumber);

                // Remove engine from connected engines list if needed
                if (m_connectedCyclingEngines.TryGetValue(serialNumber, out var engine))
                {
                    engine.Dispose();
                    m_connectedCyclingEngines.Remove(serialNumber);                    
                }
                   

                // Fires even when no engine is registered any more, for example after
                // DisposeInstrumentIfNeeded has already dropped it.
                m_stateMachines.GetBySerialNumber(serialNumber).FireTrigger(InstrumentStateTrigger.InstrumentRemoved);
                // Without a pending engine, only InstrumentUpdatedEvent is published. With one,
                // that engine leaves the pending list and goes straight to ConfigureEngine, which
                // fires the attach triggers again.
                if (!m_pendingConfigurationList.ContainsKey(serialNumber))
                {
                    m_eventAggregator.GetEvent<InstrumentUpdatedEvent>().Publish(new InstrumentUpdatedEventArgs {SerialNumber = serialNumber});
                    return;
                }

                var pendingEngine = m_pendingConfigurationList[serialNumber];
                m_pendingConfigurationList.Remove(pendingEngine.SerialNumber);
                ConfigureEngine(pendingEngine);
            }
        }

        /// <summary>
        /// Returns the serial of the first connected engine on the port, or an empty string.
        /// Pending and failed engines are not considered, so ScanAllPorts publishes their ports as
        /// new.
        /// </summary>
        private string GetSerialNumberForPortName(string portName)
        {
            foreach (var engine in m_connectedCyclingEngines.Values.Where(engine => portName == engine.UsedPortName))
            {
                return engine.SerialNumber;
            }

            return string.Empty;
        }

        private IUnityContainer Container
        {
            get { return m_container; }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Throws ArgumentException for a null or empty serial and returns null for a serial
        /// without a connected engine; pending and failed engines are never returned.
        /// </summary>
        [Tag("ServiceCall")]
        public ICyclingEngine GetCyclingEngine(string instrumentSerialNumber)
        {
            if (string.IsNullOrEmpty(instrumentSerialNumber))
            {
                throw new ArgumentException(TechnicalMessages.ConnectedCyclerManagement_InstrumentSerialNumberNullOrEmpty_ArgumentException, "instrumentSerialNumber");
            }

            ICyclingEngine engine;
            lock (m_lock)
            {
                if (m_connectedCyclingEngines.TryGetValue(instrumentSerialNumber, out engine))
                {
                    return engine;
                }
            }

            return null;
        }

        [Tag("ServiceCall")]
        public void StartRun(string instrumentSerialNumber, IRunStructure runStructure)
        {
            lock (m_lock)
            {
                // GetCyclingEngine takes m_lock again; Monitor locks are re-entrant, so this
                // nested call does not block.
                ICyclingEngine engine = GetCyclingEngine(instrumentSerialNumber);
                engine.Execute(runStructure);
            }
        }

        public void StopRun(string instrumentSerialNumber)
        {
            lock (m_lock)
            {
                ICyclingEngine cyclingEngine = GetCyclingEngine(instrumentSerialNumber);

                // Stopping a serial without a connected engine does nothing.
                if (cyclingEngine != null)
                {
                    cyclingEngine.Abort();
                }
            }
        }

        [Tag("ServiceCall")]
        public bool HasValidCalibrationData(string serialNumber)
        {
            // An empty serial, or one longer than 10 characters, returns true without any lookup.
            if (string.IsNullOrWhiteSpace(serialNumber) || serialNumber.Length > 10)
            {
                return true;
            }

            using (Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                bool disableUncalibratedCyclers = Container.Resolve<ISystemSettingsRepository>().GetSystemSettingsByCalibrationSettingsPrefetched().CalibrationSystemSettings.DisableUncalibratedCyclers;

                // The order decides the answer: Calibrating always gives true and Unverified
                // always gives false, before the system setting is read. In any other state the
                // answer is true when the setting is off. When it is on, only a stored
                // ValidCalibration status gives true.
                InstrumentState instrumentState = GetStateBySerialNumber(serialNumber);
                if (instrumentState == InstrumentState.Calibrating) return true;
                if (instrumentState == InstrumentState.Unverified) return false;

                if (!disableUncalibratedCyclers)
                {
                    return true;
                }

                return m_instrumentRepository.GetBySerialNumber(serialNumber).CalibrationInformation.CalibrationStatus == CalibrationStatus.ValidCalibration;
            }
        }
        #endregion

        #region public methods
        [Tag("ServiceCall")]
        public void ScanAllPorts()
        {
            // Copies the scanner list before scanning, because removed ports are found by
            // comparing the old list with the list after the scan.
            List<string> previousConnectedCyclerList = new List<string>(m_usbComScanner.ConnectedCycler);

            m_usbComScanner.ActivateSimulators();
            m_usbComScanner.ScanAllPorts();

            // A port counts as new when no connected engine uses it. The query is lazy and is
            // evaluated in the foreach, after the scan.
            var newCyclerList = m_usbComScanner.ConnectedCycler.Where(portName => string.IsNullOrEmpty(GetSerialNumberForPortName(portName)));
            foreach (var newConnectedCyclerPortName in newCyclerList)
            {
                m_eventAggregator.GetEvent<NewUsbDeviceFoundEvent>().Publish(new NewUsbDeviceFoundArgs(newConnectedCyclerPortName));
            }

            // Ports present before the scan but missing afterwards are published as removals,
            // which RemovePhysicalDevice handles.
            var removedCyclerList = previousConnectedCyclerList.Where(portName => !m_usbComScanner.ConnectedCycler.Contains(portName));
            foreach (var removedConnectedCyclerPortName in removedCyclerList)
            {
                m_eventAggregator.GetEvent<UsbDeviceRemovedEvent>().Publish(new UsbDeviceRemovedArgs(removedConnectedCyclerPortName));
            }

            // Verification events are subscribed here rather than in SubscribeToEvents, so
            // verification handling starts only after a port scan.
            m_cyclerVerificationService = Container.Resolve<ICyclerVerificationService>();
            m_eventAggregator.GetEvent<CyclerVerificationChangedEvent>().Subscribe(OnCyclerVerificationStateChanged);
            m_eventAggregator.GetEvent<CyclerVerificationExceptionEvent>().Subscribe(OnCyclerVerificationException);
            // The heartbeat starts only after the verification events are subscribed, so
            // CyclerVerificationChangedEvent and CyclerVerificationExceptionEvent reach this
            // instance from the start.
            m_cyclerVerificationService.StartHeartbeat();
        }

        [Tag("ServiceCall")]
        public bool IsInstrumentOnline(string serialNumber)
        {
            // Online means a configured engine is registered for the serial; pending or failed
            // engines do not count.
            return m_connectedCyclingEngines.ContainsKey(serialNumber);
        }

        [Tag("ServiceCall")]
        public bool IsRegistered(string serialNumber)
        {
            using (Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                // Reads only the repository, so a registered cycler may be offline and a connected
                // one may have no record yet.
                return (m_instrumentRepository.GetBySerialNumber(serialNumber) != null);
            }
        }

        [Tag("ServiceCall")]
        public bool IsActivated(string serialNumber)
        {
            using (Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                var instrument = m_instrumentRepository.GetBySerialNumber(serialNumber);
                // A serial without a record counts as not activated.
                return instrument != null && instrument.IsActivated;
            }
        }

        [Tag("ServiceCall")]
        public void ActivateInstrument(string serialNumber)
        {
            using (IUnitOfWork unitOfWork = Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                using (IGenericTransaction transaction = unitOfWork.StartTransaction())
                {
                    var instrument = m_instrumentRepository.GetBySerialNumber(serialNumber);
                    instrument.IsActivated = true;
                    m_instrumentRepository.SaveOrUpdate(instrument);

                    transaction.Commit();
                }
            }

            // The trigger fires only after the flag is committed.
            m_stateMachines.GetBySerialNumber(serialNumber).FireTrigger(InstrumentStateTrigger.InstrumentActivated);
        }

        [Tag("ServiceCall")]
        public void DeactivateInstrument(string serialNumber)
        {
            using (IUnitOfWork unitOfWork = Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                using (IGenericTransaction transaction = unitOfWork.StartTransaction())
                {
                    var instrument = m_instrumentRepository.GetBySerialNumber(serialNumber);

                    // Position and name are saved before they are cleared, so the audit entry
                    // records where the cycler stood and what it was called.
                    int position = instrument.Position;
                    string name = instrument.Name;

                    instrument.IsActivated = false;
                    instrument.Position = 0;
                    instrument.Name = String.Empty;
                    m_instrumentRepository.SaveOrUpdate(instrument);

                    m_auditTrailLogger.Log(AuditTrailContext.Device, new RalsatraMessage(LogMessages.MessageKeys.CyclerManagement_RemovedCycler_adt, name, instrument.SerialNumber, position));
                    transaction.Commit();
                }
            }

            // State trigger and update event follow the committed transaction.
            m_stateMachines.GetBySerialNumber(serialNumber).FireTrigger(InstrumentStateTrigger.InstrumentDeactivated);
            m_eventAggregator.GetEvent<InstrumentUpdatedEvent>().Publish(new InstrumentUpdatedEventArgs {SerialNumber = serialNumber});
        }

        [Tag("ServiceCall")]
        public InstrumentState GetStateBySerialNumber(string serialNumber)
        {
            // Creates a state machine for an unseen serial as a side effect.
            return m_stateMachines.GetBySerialNumber(serialNumber).CurrentState;
        }

        /// <summary>
        /// Builds one transfer object per stored instrument. Each gets its live state (machine
        /// created on demand), its optics name, and the cycler type and distribution channel from a
        /// separate cycler lookup.
        /// </summary>
        [Tag("ServiceCall")]
        public List<CyclerTO> GetAllSystemWideRegisteredInstruments()
        {
            using (Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                List<CyclerTO> instruments = new List<CyclerTO>();
                foreach (var instrument in m_instrumentRepository.GetAll())
                {
                    var dbInstrument = CyclerTO.Create(instrument);
                    dbInstrument.CyclerState = m_stateMachines.GetBySerialNumber(instrument.SerialNumber).CurrentState;
                    dbInstrument.OpticalConfiguration = m_opticalConfigurationRepository.GetOpticalConfigurationNameByOpticalId(instrument.OpticalConfigurationId);
                    dbInstrument.CyclerType = m_instrumentRepository.GetCyclerBySerialNumber(instrument.SerialNumber).CyclerType;
                    dbInstrument.DistributionChannel = m_instrumentRepository.GetCyclerBySerialNumber(instrument.SerialNumber).DistributionChannel;
                    instruments.Add(dbInstrument);
                }
                return instruments;
            }
        }

        /// <summary>
        /// An iterator: the unit of work opens when enumeration starts and stays open until
        /// enumeration ends or the enumerator is disposed.
        /// </summary>
        [Tag("ServiceCall")]
        public IEnumerable<CyclerTO> GetAllActivatedInstruments()
        {
            using (Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                foreach (var instrument in m_instrumentRepository.GetAllActivated())
                {
                    var dbInstrument = CyclerTO.Create(instrument);
                    dbInstrument.CyclerState = m_stateMachines.GetBySerialNumber(instrument.SerialNumber).CurrentState;
                    dbInstrument.OpticalConfiguration = m_opticalConfigurationRepository.GetOpticalConfigurationNameByOpticalId(instrument.OpticalConfigurationId);
                    dbInstrument.CyclerType = m_instrumentRepository.GetCyclerBySerialNumber(instrument.SerialNumber).CyclerType;
                    dbInstrument.DistributionChannel = m_instrumentRepository.GetCyclerBySerialNumber(instrument.SerialNumber).DistributionChannel;

                    yield return dbInstrument;
                }
            }
        }

        [Tag("ServiceCall")]
        public List<CyclerTO> GetAllCyclerPositions()
        {
            // Keyed by position, so the result has one entry per position.
            Dictionary<int, CyclerTO> positionList = new Dictionary<int, CyclerTO>();
            foreach (var instrument in GetAllActivatedInstruments())
            {
                // If two activated instruments share a position, the one enumerated later
                // overwrites the earlier one.
                positionList[instrument.Position] = instrument;
            }
            // Fills the gaps from 1 up to the maximum with empty slots. Example: maximum 4 and
            // instruments at 2 and 4 give empty 1, cycler 2, empty 3, cycler 4. An instrument at
            // position 0 or above the maximum is kept as well.
            for (int i = 1; i <= m_systemConstantsService.MaximumNumberOfActivatedInstruments; i++)
            {
                if (!positionList.ContainsKey(i))
                {
                    positionList.Add(i, CyclerTO.CreateEmpty(i));
                }
            }
            // AllCachedCyclers is replaced by a new sorted list on each call.
            AllCachedCyclers = new List<CyclerTO>();
            AllCachedCyclers.AddRange(positionList.Values.OrderBy(m => m.Position).ToList());
            return positionList.Values.OrderBy(m => m.Position).ToList();
        }

        [Tag("ServiceCall")]
        public CyclerTO GetSingleInstrumentBySerialNumber(string serialNumber)
        {
            using (Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                var instrument = m_instrumentRepository.GetBySerialNumber(serialNumber);
                var cycler = CyclerTO.Create(instrument);
                // Throws if no record exists for the serial, since instrument is dereferenced
                // here.
                cycler.CyclerState = m_stateMachines.GetBySerialNumber(instrument.SerialNumber).CurrentState;
                cycler.OpticalConfiguration = m_opticalConfigurationRepository.GetOpticalConfigurationNameByOpticalId(instrument.OpticalConfigurationId);
                cycler.CyclerType = m_instrumentRepository.GetCyclerBySerialNumber(instrument.SerialNumber).CyclerType;
                cycler.DistributionChannel = m_instrumentRepository.GetCyclerBySerialNumber(instrument.SerialNumber).DistributionChannel;
                return cycler;
            }
        }

        [Tag("ServiceCall")]
        public string GetCyclerNameBySerialNumber(string instrumentSerialNumber)
        {
            using (Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                return m_instrumentRepository.GetBySerialNumber(instrumentSerialNumber).Name;
            }
        }

        [Tag("ServiceCall")]
        public void UpdateAndPersistInstrument(CyclerTO instrumentToUpdate)
        {
            // Rejects an empty serial and an instrument whose state machine is in Run, before any
            // transaction starts.
            CheckInstrumentCanBeUpdated(instrumentToUpdate);

            string instrumentSerialNumber;
            string existingInstrumentSerialNumber = null;

            InstrumentStateTrigger existingInstrumentTrigger = InstrumentStateTrigger.None;
            InstrumentStateTrigger updatedInstrumentTrigger = InstrumentStateTrigger.None;

            using (IUnitOfWork unitOfWork = Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                using (IGenericTransaction transaction = unitOfWork.StartTransaction())
                {
                    var instrument = m_instrumentRepository.GetBySerialNumber(instrumentToUpdate.SerialNumber);

                    // Another activated instrument at the requested position is moved out. It must
                    // itself be modifiable, then it is set to position 0 and deactivated, and its
                    // InstrumentDeactivated trigger is held back until after commit.
                    var existingInstrument = m_instrumentRepository.GetAllActivated().FirstOrDefault(w => w.Position == instrumentToUpdate.Position);
                    if (existingInstrument != null && existingInstrument.SerialNumber != instrument.SerialNumber)
                    {
                        CheckExistingInstrumentCanBeUpdated(instrumentToUpdate, existingInstrument);

                        existingInstrument.Position = 0;
                        existingInstrumentTrigger = InstrumentStateTrigger.InstrumentDeactivated;

                        existingInstrument.IsActivated = false;
                        existingInstrumentSerialNumber = existingInstrument.SerialNumber;

                        m_instrumentRepository.SaveOrUpdate(existingInstrument);
                    }

                    instrumentSerialNumber = instrumentToUpdate.SerialNumber;
                    instrument.SerialNumber = instrumentToUpdate.SerialNumber;
                    instrument.Position = instrumentToUpdate.Position;

                    // A trigger is chosen only when the activation flag actually changes;
                    // otherwise updatedInstrumentTrigger stays None.
                    if (instrument.IsActivated != instrumentToUpdate.IsActivated)
                    {
                        updatedInstrumentTrigger = instrumentToUpdate.IsActivated ? InstrumentStateTrigger.InstrumentActivated : InstrumentStateTrigger.InstrumentDeactivated;
                    }

                    instrument.IsActivated = instrumentToUpdate.IsActivated;
                    instrument.Name = instrumentToUpdate.CyclerName;

                    instrument.CalibrationInformation.CalibrationComment = instrumentToUpdate.VerificationComment;
                    instrument.CalibrationInformation.NextCalibration = instrumentToUpdate.NextVerification;

                    m_instrumentRepository.SaveOrUpdate(instrument);

                    // The audit entry is written inside the transaction, before Commit.
                    AddAuditTrailLog(instrumentToUpdate);
                    transaction.Commit();

                    // Published after Commit but before the unit of work is disposed.
                    m_eventAggregator.GetEvent<InstrumentUpdatedEvent>().Publish(new InstrumentUpdatedEventArgs {SerialNumber = instrumentSerialNumber});
                }
            }

            // State triggers run after the unit of work is closed, so a failed save leaves both
            // state machines untouched.
            MaintainStateMachineTrigger(instrumentSerialNumber, existingInstrumentSerialNumber, existingInstrumentTrigger, updatedInstrumentTrigger);
        }

        /// <summary>
        /// Blocks displacing an instrument that is in Run. The error message names the serial being
        /// edited together with the translated state of the displaced instrument.
        /// </summary>
        private void CheckExistingInstrumentCanBeUpdated(CyclerTO instrumentToUpdate, InstrumentBase existingInstrument)
        {
            if (!CanSafelyModifyInstrument(existingInstrument.SerialNumber))
            {
                var state = new EnumTranslator<InstrumentState>().Translate(GetStateBySerialNumber(existingInstrument.SerialNumber)).Translation;

                throw new InstrumentManagementException(new RalsatraMessage(ErrorMessages.MessageKeys.ConnectedCyclerManagement_InstrumentUpdatedNotAllowed_Exception, instrumentToUpdate.SerialNumber, state));
            }
        }

        /// <summary>
        /// The displaced instrument's trigger fires without a CanFire check, and its update is
        /// published. The edited instrument's trigger fires only if its state machine accepts it in
        /// its current state.
        /// </summary>
        private void MaintainStateMachineTrigger(string updatedInstrumentSerialNumber, string existingInstrumentSerialNumber,
            InstrumentStateTrigger existingInstrumentTrigger, InstrumentStateTrigger updatedInstrumentTrigger)
        {
            if (existingInstrumentTrigger != InstrumentStateTrigger.None)
            {
                m_stateMachines.GetBySerialNumber(existingInstrumentSerialNumber).FireTrigger(existingInstrumentTrigger);
                m_eventAggregator.GetEvent<InstrumentUpdatedEvent>().Publish(new InstrumentUpdatedEventArgs {SerialNumber = existingInstrumentSerialNumber});
            }

            if (updatedInstrumentTrigger != InstrumentStateTrigger.None && m_stateMachines.GetBySerialNumber(updatedInstrumentSerialNumber).CanFire(updatedInstrumentTrigger))
            {
                m_stateMachines.GetBySerialNumber(updatedInstrumentSerialNumber).FireTrigger(updatedInstrumentTrigger);
            }
        }

        private void AddAuditTrailLog(CyclerTO instrumentToUpdate)
        {
            // A missing next verification date becomes an empty string; a present one is formatted
            // with ToShortDateString.
            var msg = new RalsatraMessage(LogMessages.MessageKeys.CyclerManagement_RegisteredCycler_adt,
                instrumentToUpdate.Position, instrumentToUpdate.CyclerName, instrumentToUpdate.SerialNumber, instrumentToUpdate.OpticalConfiguration,
                !instrumentToUpdate.NextVerification.HasValue ? string.Empty : instrumentToUpdate.NextVerification.Value.ToShortDateString(),
                instrumentToUpdate.VerificationComment, CultureInfo.CurrentUICulture);
            m_auditTrailLogger.Log(AuditTrailContext.Device, msg);
        }

        /// <summary>
        /// Throws ArgumentException for an empty serial and InstrumentManagementException with the
        /// translated state while the instrument is in Run.
        /// </summary>
        private void CheckInstrumentCanBeUpdated(CyclerTO instrumentToUpdate)
        {
            if (string.IsNullOrEmpty(instrumentToUpdate.SerialNumber)) throw new ArgumentException(TechnicalMessages.ConnectedCyclerManagement_InvalidSerialNumber_ArgumentException, "instrumentToUpdate");

            if (!CanSafelyModifyInstrument(instrumentToUpdate.SerialNumber))
            {
                var state = new EnumTranslator<InstrumentState>().Translate(GetStateBySerialNumber(instrumentToUpdate.SerialNumber)).Translation;

                throw new InstrumentManagementException(new RalsatraMessage(ErrorMessages.MessageKeys.ConnectedCyclerManagement_InstrumentUpdatedNotAllowed_Exception, instrumentToUpdate.SerialNumber, state));
            }
        }

        [Tag("ServiceCall")]
        public void ConfirmInstrumentLoading(string serialNumber)
        {
            // Does nothing unless the instrument is waiting for loading confirmation.
            if (GetStateBySerialNumber(serialNumber) == InstrumentState.WaitForUserConfirmationOfLoadingScreen)
            {
                m_stateMachines.GetBySerialNumber(serialNumber).FireTrigger(InstrumentStateTrigger.InstrumentLoadingConfirmed);
            }
        }

        [Tag("ServiceCall")]
        public void RevokeInstrumentLoading(string serialNumber)
        {
            // Does nothing unless the instrument is waiting for revocation of the loading screen.
            if (GetStateBySerialNumber(serialNumber) == InstrumentState.WaitForUserRevocationOfLoadingScreen)
            {
                m_stateMachines.GetBySerialNumber(serialNumber).FireTrigger(InstrumentStateTrigger.InstrumentLoadingRevoked);
            }
        }

        [Tag("ServiceCall")]
        public bool CanSafelyModifyInstrument(string serialNumber)
        {
            // Only the Run state, as judged by IsState, blocks changes.
            return !m_stateMachines.GetBySerialNumber(serialNumber).IsState(InstrumentState.Run);
        }

        [Tag("ServiceCall")]
        public bool IsConnectedWithFalseOpticalConfiguration(string serialNumber)
        {
            // True only for serials recorded during configuration with an unknown optics key.
            return m_cyclerWithFalseOpticalConfiguration.Contains(serialNumber);
        }

        [Tag("ServiceCall")]
        public FirmwareVersion GetFirmwareVersion(string instrumentSerialNumber)
        {
            // Reads the version from the live engine, not from the repository; GetCyclingEngine
            // returns null for a serial that is not connected.
            var engine = GetCyclingEngine(instrumentSerialNumber);
            return new FirmwareVersion()
            {
                Major = engine.Device.DeviceInfo.FirmwareVersionMajor,
                Minor = engine.Device.DeviceInfo.FirmwareVersionMinor,
                Build = engine.Device.DeviceInfo.FirmwareVersionBuild
            };
        }

        [Tag("ServiceCall")]
        public List<FirmwareVersion> GetSupportedFirmwareVersions
        {
            get
            {
                using (Container.Resolve<IUnitOfWorkFactory>().Create())
                {
                    // Resolves the repository from the container and copies all entries into a new
                    // list on each read.
                    return Container.Resolve<IFirmwareVersionRepository>().GetAll().ToList();
                }
            }
        }

        private void OnCyclerVerificationStateChanged(CyclerVerificationChangedArgs args)
        {
            // Only ValidCalibration and Unverified are acted on; any other new status is ignored.
            if (args.NewStatus == CalibrationStatus.ValidCalibration)
            {
                SetValidInstrumentVerification(args.SerialNumber);
            }
            if (args.NewStatus == CalibrationStatus.Unverified)
            {
                SetInvalidInstrumentVerification(args.SerialNumber);
            }
        }

        /// <summary>
        /// Persists ValidCalibration only if the stored status differs. If the state machine is
        /// Unverified, it fires InstrumentVerificationEnabled and writes an audit entry in a second
        /// transaction of the same unit of work.
        /// </summary>
        private void SetValidInstrumentVerification(string serialNumber)
        {
            using (IUnitOfWork unitOfWork = Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                var cycler = m_instrumentRepository.GetBySerialNumber(serialNumber);
                if (cycler.CalibrationInformation.CalibrationStatus != CalibrationStatus.ValidCalibration)
                {
                    using (IGenericTransaction transaction = unitOfWork.StartTransaction())
                    {
                        cycler.CalibrationInformation.CalibrationStatus = CalibrationStatus.ValidCalibration;
                        m_instrumentRepository.SaveOrUpdate(cycler);
                        transaction.Commit();
                    }
                }

                var state = GetStateBySerialNumber(serialNumber);
                if (state == InstrumentState.Unverified)
                {
                    m_stateMachines.GetBySerialNumber(serialNumber).FireTrigger(InstrumentStateTrigger.InstrumentVerificationEnabled);
                    using (var transaction = unitOfWork.StartTransaction())
                    {
                        m_auditTrailLogger.Log(AuditTrailContext.Device, new RalsatraMessage(LogMessages.MessageKeys.CyclerManagement_VerificationEnabled_adt, cycler.Name, cycler.SerialNumber, cycler.Position));
                        transaction.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Persists Unverified only if the stored status differs. The disable trigger and audit
        /// entry follow only while the state machine waits in either loading-screen state.
        /// </summary>
        private void SetInvalidInstrumentVerification(string serialNumber)
        {
            using (IUnitOfWork unitOfWork = Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                var cycler = m_instrumentRepository.GetBySerialNumber(serialNumber);
                if (cycler.CalibrationInformation.CalibrationStatus != CalibrationStatus.Unverified)
                {
                    using (IGenericTransaction transaction = unitOfWork.StartTransaction())
                    {
                        cycler.CalibrationInformation.CalibrationStatus = CalibrationStatus.Unverified;
                        m_instrumentRepository.SaveOrUpdate(cycler);
                        transaction.Commit();
                    }
                }

                var state = GetStateBySerialNumber(serialNumber);
                if (state == InstrumentState.WaitForUserConfirmationOfLoadingScreen || state == InstrumentState.WaitForUserRevocationOfLoadingScreen)
                {
                    m_stateMachines.GetBySerialNumber(serialNumber).FireTrigger(InstrumentStateTrigger.InstrumentVerificationDisabled);
                    using (var transaction = unitOfWork.StartTransaction())
                    {
                        m_auditTrailLogger.Log(AuditTrailContext.Device, new RalsatraMessage(LogMessages.MessageKeys.CyclerManagement_VerificationDisabled_adt, cycler.Name, cycler.SerialNumber, cycler.Position));
                        transaction.Commit();
                    }
                }
            }
        }
        #endregion

        #region public properties
        /// <summary>
        /// Filled by GetAllCyclerPositions; it stays empty until that method has run.
        /// </summary>
        public List<CyclerTO> AllCachedCyclers { get; private set; } = new List<CyclerTO>();

        public bool IsDisposed
        {
            get { return m_disposed; }
        }
        #endregion

        #region Dispose
        public void Dispose()
        {
            // Finalization is suppressed, since the managed cleanup has already run.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The m_disposed check makes repeated calls do nothing.
            if (!m_disposed)
            {
                if (disposing)
                {
                    // Managed objects are released only on an explicit Dispose; the finalizer path
                    // (disposing false) skips them.
                    DisposeManagedResources();
                }

                DisposeUnmanagedResources();

                m_disposed = true;
            }
        }

        /// <summary>
        /// Disposes the USB scanner and every engine the class holds, whether connected, pending or
        /// failed. The collections themselves are not cleared.
        /// </summary>
        protected virtual void DisposeManagedResources()
        {
            if (m_usbComScanner != null)
            {
                m_usbComScanner.Dispose();
            }

            // Connected, pending and failed engines are all disposed here.
            foreach (ICyclingEngine engine in m_connectedCyclingEngines.Values.Concat(m_pendingConfigurationList.Values).Concat(m_failedCyclingEngines))
            {
                engine.Dispose();
            }
        }

        protected virtual void DisposeUnmanagedResources()
        {
            // There are no unmanaged resources to release, but 
            // if we add them, they need to be released here.
        }

        /// <summary>
        /// Finalizer
        /// </summary>
        ~ConnectedCyclerManagement()
        {
            // In case the client forgets to call Dispose().
            Dispose(false);
        }
        #endregion

        /// <summary>
        /// Converts the live engine's OTV calibration the same way AddOTVPoint does: Item1 becomes
        /// Required and Item2 becomes Applied.
        /// </summary>
        public List<OTVPoint> GetOTVPoints(string serialNumber)
        {
            var engine = GetCyclingEngine(serialNumber);
            List<OTVPoint> otvPoints = new List<OTVPoint>();
            foreach (var otvPoint in engine.Device.OTVCalibration)
            {
                otvPoints.Add(new OTVPoint { Required = otvPoint.Item1, Applied = otvPoint.Item2 });
            }

            return otvPoints;
        }

        /// <summary>
        /// Creates one state machine per serial on first request. Each machine is resolved from the
        /// container, given its serial and initialized before it is stored. This class removes no
        /// entries, so a serial keeps its machine across disconnects.
        /// </summary>
        private class StateMachineDictionary
        {
            private readonly IUnityContainer m_container;
            private readonly Dictionary<string, IInstrumentStateMachine> m_stateMachines;
            private readonly object m_lock;

            public StateMachineDictionary(IUnityContainer unityContainer)
            {
                m_container = unityContainer;
                m_stateMachines = new Dictionary<string, IInstrumentStateMachine>();
                m_lock = new object();
            }

            public IInstrumentStateMachine GetBySerialNumber(string serialNumber)
            {
                // Uses its own lock, separate from the outer m_lock, so it can be called from code
                // that holds m_lock as well as from code that does not.
                lock (m_lock)
                {
                    if (!m_stateMachines.ContainsKey(serialNumber))
                    {
                        var stateMachine = m_container.Resolve<IInstrumentStateMachine>();
                        stateMachine.SerialNumber = serialNumber;
                        stateMachine.Initialize();

                        m_stateMachines.Add(serialNumber, stateMachine);
                    }

                    return m_stateMachines[serialNumber];
                }
            }
        }
    }
}
