/*
 * Registers the run and cycler services, views and view models with the Unity container when the
 * composite framework initializes this module. Initialize first loads the simulator entries from
 * the configuration file into the static IdentApplicationSettings.SimulatorSettings dictionary. It
 * then registers the hardware status, cycling engine and run performance services, the cycler
 * environment and experiment view and view model pairs, and the cycler verification service.
 * Registrations given a ContainerControlledLifetimeManager share one instance per container, while
 * those without one fall back to Unity's default of a new instance per resolve.
 */
#region Using directives
using System;
using System.Configuration;
using System.Globalization;

using Microsoft.Practices.Composite.Modularity;
using Unity;
using Unity.Lifetime;
using Ralsatra.ApplicationFramework.Foundation;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Presentation.Utility;

using Ident.Infrastructure.ApplicationConfiguration;
using Ident.Infrastructure.BaseClasses;
using Ident.Infrastructure.Interfaces;
using Ident.Run.Dialogs;

using Ident.Run.Utility;
using Ident.Run.Services;
using Ident.Run.Services.RunPerformance;
using Ident.Run.Services.HWStatusController;
#endregion

namespace Ident.Run
{
    /// <summary>
    /// Registers the run related services, views and view models for the rest of the application
    /// </summary>
    public class RunModule : ModuleBase, IModule
    {
        /// <summary>
        /// Kept as well as being handed to the base constructor, because this class registers types
        /// on it directly.
        /// </summary>
        private readonly IUnityContainer _container;
        /// <summary>
        /// Used only while reading the simulator configuration, to report a missing section or each
        /// simulator found.
        /// </summary>
        private readonly IRalsatraLoggerFacade _logger;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="container">the unity container</param>
        /// <param name="logger">the logger</param>
        public RunModule(IUnityContainer container, IRalsatraLoggerFacade logger) : base(container)
        {
            _container = container;
            _logger = logger;
        }

        /// <summary>
        /// The Initialize method is called by the Composite application framework during
        /// initialization of the modules.
        /// </summary>
        public void Initialize()
        {
            // read the application settings from the config file
            ReadApplicationSettings();

            // hardware status services registration
            // The driver's log: a new adapter per resolve, since each holder sets its own scope.
            _container.RegisterType<RotorGene.RGQDeviceController.Common.ILog, RGQLoggerAdapter>();
            // RegisterLoggableClass is the base class helper; with no lifetime manager argument it
            // is called the same way as the plain RegisterType lines.
            RegisterLoggableClass<IUsbComScanner, UsbComScanner>();
            RegisterLoggableClass<IDeviceFactory, RgqFactory>();
            // One notification service per container, so every resolver gets the same instance.
            _container.RegisterType<IRunStatusNotificationService, RunStatusNotificationService>(new ContainerControlledLifetimeManager());

            // cycling engine management services registration
            RegisterLoggableClass<IConnectedCyclerManagement, ConnectedCyclerManagement>(new ContainerControlledLifetimeManager());
            // No lifetime manager is passed for these two interfaces, so Unity builds
            // ConnectedCyclerManagement for them under its default per-resolve lifetime, apart
            // from the instance held for IConnectedCyclerManagement.
            _container.RegisterType<IRunCyclingEngine, ConnectedCyclerManagement>();
            _container.RegisterType<IRunCyclerInfoService, ConnectedCyclerManagement>();

            // runperformance management services registration
            RegisterLoggableClass<IWorklistToExperimentTransformer, WorklistToExperimentTransformer>(new ContainerControlledLifetimeManager());
            // The dispatcher is held once per container, while ProcessController on the next line
            // is registered without a lifetime manager.
            RegisterLoggableClass<IProcessDispatcher, ProcessDispatcher>(new ContainerControlledLifetimeManager());
            RegisterLoggableClass<IProcessController, ProcessController>();
            _container.RegisterType<IDeviceAdapter, DeviceAdapter>();

            // Registers all the cycler screens, including the experiment screens through
            // InitializeCyclerEnvironment's own call to InitializeExperiment.
            InitializeCyclerEnvironment();

            RegisterLoggableClass<ICyclerVerificationService, CyclerVerificationService>(new ContainerControlledLifetimeManager());
        }


        /// <summary>
        /// Registers each cycler screen as an interface mapping for the view and the view model,
        /// plus an association between the concrete view model and view types, all without a
        /// lifetime manager.
        /// </summary>
        private void InitializeCyclerEnvironment()
        {
            // Cycler environment views, presenters
            _container.RegisterType<ICyclerPreviewViewModel, CyclerPreviewViewModel>();
            _container.RegisterType<ICyclerPreviewView, CyclerPreviewView>();
            // Ties the concrete view model type to the view type the framework should create for
            // it.
            _container.InjectAssociatedViewType<CyclerPreviewViewModel, CyclerPreviewView>();

            _container.RegisterType<ICyclerStatusPreviewView, CyclerStatusPreviewView>();
            _container.RegisterType<ICyclerStatusPreviewViewModel, CyclerStatusPreviewViewModel>();
            _container.InjectAssociatedViewType<CyclerStatusPreviewViewModel, CyclerStatusPreviewView>();

            _container.RegisterType<ICyclerEnvironmentViewModel, CyclerEnvironmentViewModel>();
            _container.RegisterType<ICyclerEnvironmentView, CyclerEnvironmentView>();
            _container.InjectAssociatedViewType<CyclerEnvironmentViewModel, CyclerEnvironmentView>();
            // Besides its main view, the environment view model is also linked to
            // CyclerPreviewViewModel as its preview view model.
            _container.InjectAssociatedPreviewViewModelType<CyclerEnvironmentViewModel, CyclerPreviewViewModel>();

            // Actual experiment run specific views, presenters
            InitializeExperiment();

            // cycler standby views, presenters
            _container.RegisterType<IIdleCyclerView, IdleCyclerView>();
            _container.RegisterType<IIdleCyclerViewModel, IdleCyclerViewModel>();
            _container.InjectAssociatedViewType<IdleCyclerViewModel, IdleCyclerView>();

            // Finish run related views, presenters
            _container.RegisterType<IFinishRunView, FinishRunView>();
            _container.RegisterType<IFinishRunViewModel, FinishRunViewModel>();
            _container.InjectAssociatedViewType<FinishRunViewModel, FinishRunView>();

            // Cycling engine control
            _container.RegisterType<ICyclerEnvironmentController, CyclerEnvironmentController>();

            // Permission error dialog
            _container.RegisterType<IPermissionErrorDialogViewModel, PermissionErrorDialogViewModel>();
            // The permission error view model has no view of its own and is shown in the
            // framework's generic non-modal dialog view.
            _container.InjectAssociatedViewType<PermissionErrorDialogViewModel, Ralsatra.ApplicationFramework.Presentation.Dialogs.BasicNonModalDialogView>();
        }

        /// <summary>
        /// Registers four experiment screens (information, summary, tube list, curve progress),
        /// each as a view, a view model and their association.
        /// </summary>
        private void InitializeExperiment()
        {
            // Experiment information
            _container.RegisterType<IExperimentInformationViewModel, ExperimentInformationViewModel>();
            _container.RegisterType<IExperimentInformationView, ExperimentInformationView>();
            _container.InjectAssociatedViewType<ExperimentInformationViewModel, ExperimentInformationView>();

            // Experiment summary
            _container.RegisterType<IExperimentSummaryViewModel, ExperimentSummaryViewModel>();
            _container.RegisterType<IExperimentSummaryView, ExperimentSummaryView>();
            _container.InjectAssociatedViewType<ExperimentSummaryViewModel, ExperimentSummaryView>();

            // Tube List
            _container.RegisterType<ITubeListViewModel, TubeListViewModel>();
            _container.RegisterType<ITubeListView, TubeListView>();
            _container.InjectAssociatedViewType<TubeListViewModel, TubeListView>();

            // Curve progress
            _container.RegisterType<ICurveProgressViewModel, CurveProgressViewModel>();
            _container.RegisterType<ICurveProgressView, CurveProgressView>();
            _container.InjectAssociatedViewType<CurveProgressViewModel, CurveProgressView>();
        }

        /// <summary>
        /// Reads the application settings from the configuration file.
        /// </summary>
        private void ReadApplicationSettings()
        {
            // GetSection returns null when the section is not in the file; a section of another
            // type would make the cast throw instead.
            SimulatorConfigurationSection simulatorSection = (SimulatorConfigurationSection)ConfigurationManager.GetSection("simulatorConfigurationSection");
            // A missing section is logged as an error but does not stop initialization, so
            // SimulatorSettings simply stays empty.
            if (simulatorSection != null)
            {
                SimulatorPortDetails(simulatorSection);
            }
            else
            {
                _logger.Log(RalsatraLogLevel.Error, RalsatraLogCategory.Configuration, new Ralsatra.ApplicationFramework.Internationalization.RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.RunModule_NoSimulatorsConfigured));
            }
        }

        /// <summary>
        /// Copies each simulator element into a SimulatorSetting and stores it in the static
        /// settings dictionary under its port key.
        /// </summary>
        private void SimulatorPortDetails(SimulatorConfigurationSection section)
        {
            // Stores the settings of each configured simulator
            foreach (SimulatorElement element in section.Simulators)
            {
                // The numeric fields are converted with the invariant culture, so the result does
                // not depend on the machine's regional settings.
                SimulatorSetting newSetting = new SimulatorSetting
                {
                    SerialNumber = element.SerialNumber,
                    Timescale = Convert.ToInt32(element.Timescale, CultureInfo.InvariantCulture),
                    OpticsKey = Convert.ToInt32(element.OpticsKey, CultureInfo.InvariantCulture),
                    Comport = element.Comport,
                    DistributionChannel = Convert.ToInt32(element.DistributionChannel, CultureInfo.InvariantCulture)
                };
                string key;
                // With no Comport the key is built from the resource format and the serial number;
                // with Comport "COM3" the key is just "COM3".
                if (string.IsNullOrEmpty(newSetting.Comport))
                {
                    key = Ralsatra.ApplicationFramework.Internationalization.StringFormatter.Format(CultureInfo.InvariantCulture, Ident.Run.Resources.Messages.RunModule_SimulatorPort, element.SerialNumber);
                }
                else
                {
                    key = newSetting.Comport;
                }

                // Dictionary.Add throws on a key already present, so two simulators sharing a
                // port, or sharing a serial number with no port, stop the loop there; the
                // dictionary is static and not cleared here.
                IdentApplicationSettings.SimulatorSettings.Add(key, newSetting);

                // Logs one info entry per stored simulator, naming the key it was stored under.
                _logger.Log(RalsatraLogLevel.Info, RalsatraLogCategory.Configuration, new Ralsatra.ApplicationFramework.Internationalization.RalsatraMessage(Ident.Run.Resources.LogMessages.MessageKeys.RunModule_FoundSimulatorConfiguration, key));
            }
        }
    }
}
