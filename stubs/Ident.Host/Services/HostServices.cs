// Stand-in for the host application's start-up: it builds the host services the run module needs
// and registers them into the container, so that a test or the example assembles a host in one call
// and then adds its data through the returned services.
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.ApplicationSettings;
using Ident.Infrastructure.Services;
using Ident.ObjectModel.Plugin;
using Microsoft.Practices.Composite.Events;
using Qiagen.QiaAuth.Services;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Utility;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Unity;

namespace Ident.Host
{
    public class HostServices
    {
        private HostServices()
        {
        }

        public EventAggregator EventAggregator { get; } = new EventAggregator();

        public ConsoleLoggerFacade Logger { get; } = new ConsoleLoggerFacade();

        public InstrumentRepository Instruments { get; } = new InstrumentRepository();

        public OpticalConfigurationRepository OpticalConfigurations { get; } = new OpticalConfigurationRepository();

        public FirmwareVersionRepository FirmwareVersions { get; } = new FirmwareVersionRepository();

        public ExperimentRepository Experiments { get; } = new ExperimentRepository();

        public AssayProfileRepository AssayProfiles { get; } = new AssayProfileRepository();

        public MasterDataService MasterData { get; } = new MasterDataService();

        public SystemConstantsService SystemConstants { get; } = new SystemConstantsService();

        public SettingsManager Settings { get; } = new SettingsManager();

        public SessionController Session { get; } = new SessionController();

        public AuditTrailLogger AuditTrail { get; } = new AuditTrailLogger();

        /// <summary>The one installed plugin; assay profiles name it by its key.</summary>
        public Plugin Plugin { get; } = new Plugin(new PluginKey("AssayPlugin", "1.0"));

        public AnalysisService Analysis { get; } = new AnalysisService();

        public Clock Clock { get; } = new Clock();

        /// <summary>
        /// Registers the host services into the container: one instance each, except the instrument
        /// state machine, of which each resolve gets a new one.
        /// </summary>
        public static HostServices Register(IUnityContainer container)
        {
            var host = new HostServices();
            var unitOfWork = new InMemoryUnitOfWork();
            var dispatcher = new ImmediateDispatcher();
            var authentication = new AuthenticationService(host.Session);
            // As the host's handler for unhandled UI exceptions, the logger takes what a UI subscriber throws.
            host.EventAggregator.UnhandledUIThreadException = exception => host.Logger.Log(RalsatraLogCategory.System, exception);
            var plugins = new PluginManager();
            plugins.AddPlugin(host.Plugin);
            container.RegisterInstance<IEventAggregator>(host.EventAggregator);
            container.RegisterInstance<IRalsatraLoggerFacade>(host.Logger);
            container.RegisterInstance<IUnitOfWorkFactory>(unitOfWork);
            container.RegisterInstance<IInstrumentRepository>(host.Instruments);
            container.RegisterInstance<ILegacyMDxCyclerRepository>(new LegacyMDxCyclerRepository());
            container.RegisterInstance<IOpticalConfigurationRepository>(host.OpticalConfigurations);
            container.RegisterInstance<IFirmwareVersionRepository>(host.FirmwareVersions);
            container.RegisterInstance<IExperimentRepository>(host.Experiments);
            container.RegisterInstance<IWorklistRepository>(new WorklistRepository());
            container.RegisterInstance<IAssayProfileRepository>(host.AssayProfiles);
            container.RegisterInstance<IMasterDataService>(host.MasterData);
            container.RegisterInstance<ISystemConstantsService>(host.SystemConstants);
            container.RegisterInstance<ISettingsManager>(host.Settings);
            container.RegisterInstance<ISystemSettingsRepository>(host.Settings);
            container.RegisterInstance<IFinishRunSettingsService>(host.Settings);
            container.RegisterInstance<ISessionController>(host.Session);
            container.RegisterInstance<IAuthenticationService>(authentication);
            container.RegisterInstance<IServiceUserAuthenticationService>(authentication);
            container.RegisterInstance<IIdentAuditTrailLogger>(host.AuditTrail);
            container.RegisterInstance<IPluginManager>(plugins);
            container.RegisterInstance<IRunProfileCompatibilityCheckService>(new RunProfileCompatibilityCheckService(host.AssayProfiles));
            container.RegisterInstance<IAnalysisService>(host.Analysis);
            container.RegisterInstance<IApplicationIdService>(new ApplicationIdService());
            container.RegisterInstance<IDateTime>(host.Clock);
            container.RegisterInstance<IDispatcher>(dispatcher);
            container.RegisterInstance<IComponentDispatcher>(dispatcher);
            container.RegisterInstance<ISecurityConfiguration>(new SecurityConfiguration());
            container.RegisterType<IInstrumentStateMachine, InstrumentStateMachine>();
            return host;
        }
    }
}
