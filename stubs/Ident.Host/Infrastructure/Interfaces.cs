// Stand-in for the host's contracts: the services the run module offers the host (cycler
// management, cycler information, process control and dispatch, verification heartbeat), the
// instrument state machine and its states, the repositories, the plugin manager, and the permission
// keys the module checks.
using System;
using System.Collections.Generic;
using Ident.Infrastructure.Items;
using Ident.Infrastructure.TransferObjects;
using Ident.ObjectModel;
using Ident.ObjectModel.ApplicationSettings;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Experiments;
using Ident.ObjectModel.Instrument;
using Ident.ObjectModel.Plugin;
using Ident.ObjectModel.Profiles;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Worklists;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Security;

namespace Ident.Infrastructure.Interfaces
{
    /// <summary>Finds the connected cyclers and administers the registered ones.</summary>
    public interface IConnectedCyclerManagement
    {
        /// <summary>The positions list of the last GetAllCyclerPositions call.</summary>
        List<CyclerTO> AllCachedCyclers { get; }

        void ScanAllPorts();

        bool IsInstrumentOnline(string serialNumber);

        bool IsRegistered(string serialNumber);

        bool IsActivated(string serialNumber);

        void ActivateInstrument(string serialNumber);

        void DeactivateInstrument(string serialNumber);

        InstrumentState GetStateBySerialNumber(string serialNumber);

        List<CyclerTO> GetAllSystemWideRegisteredInstruments();

        IEnumerable<CyclerTO> GetAllActivatedInstruments();

        List<CyclerTO> GetAllCyclerPositions();

        CyclerTO GetSingleInstrumentBySerialNumber(string serialNumber);

        void UpdateAndPersistInstrument(CyclerTO instrumentToUpdate);

        void ConfirmInstrumentLoading(string serialNumber);

        void RevokeInstrumentLoading(string serialNumber);

        bool CanSafelyModifyInstrument(string serialNumber);

        bool IsConnectedWithFalseOpticalConfiguration(string serialNumber);

        bool HasValidCalibrationData(string serialNumber);
    }

    /// <summary>What other parts of the host read about a connected cycler.</summary>
    public interface IRunCyclerInfoService
    {
        FirmwareVersion GetFirmwareVersion(string instrumentSerialNumber);

        List<FirmwareVersion> GetSupportedFirmwareVersions { get; }

        List<OTVPoint> GetOTVPoints(string serialNumber);
    }

    /// <summary>Performs one run on one cycler, from start to release.</summary>
    public interface IProcessController
    {
        void StartProcessExecution(Experiment prePersistedExperiment, Worklist worklist);

        void CancelProcess();

        void ReleaseCycler();

        void StopErrorBeep();

        void RestoreRun();

        bool IsRestoreRequired { get; }

        bool IsAnalysisRunning { get; set; }

        bool IsCurveVisualizationSupported { get; }

        RalsatraException RunFailedException { get; set; }

        FinishRunSystemSettings FinishRunSysSettings { get; }

        ApplicationMode ExperimentApplicationMode { get; }

        IEnumerable<TubeTO> GetTubes();

        IEnumerable<CurveDataTO> GetCurrentTotalCurveData { get; }

        IEnumerable<AcquisitionSetupKey> AcquisitionSetupKeys { get; }

        DateTime ProcessStartTime { get; }

        int GetProcessCompletedPercentage { get; }

        TimeSpan EstimatedTimeRemaining { get; }

        RunSummaryTO GetRunSummary();

        ExperimentSummaryTO GetExperimentSummary { get; }

        string GetExperimentComment { get; }

        void SetExperimentComment(string comment);

        void UpdateStoredExperimentCommentAndStatus(string newComment, RunReleaseStatus runReleaseStatus);
    }

    /// <summary>Starts runs, one process controller per cycler, and restores them after a failed save.</summary>
    public interface IProcessDispatcher
    {
        IProcessController GetProcessController(string instrumentSerialNumber);

        void StartRun(Experiment experiment, Worklist worklist);

        bool CheckIfRestoreRunRequired();

        void RestoreRun();
    }

    /// <summary>Publishes the verification status of the activated cyclers periodically.</summary>
    public interface ICyclerVerificationService
    {
        void StartHeartbeat();

        void StopHeartbeat();
    }

    /// <summary>The state of one instrument, moved by triggers; the host resolves one per serial number.</summary>
    public interface IInstrumentStateMachine
    {
        string SerialNumber { get; set; }

        InstrumentState CurrentState { get; }

        void Initialize();

        bool CanFire(InstrumentStateTrigger trigger);

        void FireTrigger(InstrumentStateTrigger trigger);

        bool IsState(InstrumentState state);
    }

    /// <summary>The states of the host's instruments; a cycler uses some of them.</summary>
    public enum InstrumentState
    {
        NotAvailable,
        Blocked,
        Idle,
        Updated,
        Available,
        Calibrating,
        Unverified,
        WaitForUserConfirmationOfLoadingScreen,
        WaitForUserRevocationOfLoadingScreen,
        TemperatureProbeLidInUse,
        Run,
        Completed,
        RunFailed,
        RunCanceled,
        InstrumentStateRunError,
        InstrumentStateCalibrationError,
        InitialisationFinished,
        Locking,
        WaitingForStart,
        Running,
        RunRunning,
        RunPaused,
        RunAborted,
        RunReadyToPause,
        RunReadyToAbort,
        ChartView,
        ProcessCompletedSuccessfully,
        ProcessCompletedWithErrors,
        Stopping,
        Error,
        Faulted,
        ConnectionLost,
        TimedOut,
        Challenged,
        ExceptionThrown,
        QueueingFailed,
        Empty,
        PrintEjectError,
        PrintFetchError
    }

    public enum InstrumentStateTrigger
    {
        None,
        InstrumentAttached,
        InstrumentRemoved,
        InstrumentActivated,
        InstrumentDeactivated,
        InstrumentLoadingConfirmed,
        InstrumentLoadingRevoked,
        InstrumentVerificationEnabled,
        InstrumentVerificationDisabled,
        RunStarted,
        RunCompleted,
        RunFailed,
        RunCanceled,
        InstrumentReleased
    }

    public interface IInstrumentRepository
    {
        InstrumentBase GetBySerialNumber(string serialNumber);

        Cycler GetCyclerBySerialNumber(string serialNumber);

        IEnumerable<InstrumentBase> GetAll();

        IEnumerable<InstrumentBase> GetAllActivated();

        void SaveOrUpdate(InstrumentBase instrument);
    }

    public interface ILegacyMDxCyclerRepository
    {
        LegacyMDxCycler GetBySerialNumber(string serialNumber);
    }

    public interface IOpticalConfigurationRepository
    {
        OpticalConfiguration GetOpticalConfigurationByOpticalId(int opticalId);

        string GetOpticalConfigurationNameByOpticalId(int opticalId);
    }

    public interface IFirmwareVersionRepository
    {
        /// <summary>The firmware versions the application supports.</summary>
        IEnumerable<FirmwareVersion> GetAll();
    }

    public interface IExperimentRepository
    {
        Experiment GetById(int id);

        Experiment GetByName(string name);

        void SaveOrUpdate(Experiment experiment);

        void Update(Experiment experiment);

        void Delete(Experiment experiment);
    }

    public interface IWorklistRepository
    {
        void Update(Worklist worklist);
    }

    public interface IAssayProfileRepository
    {
        AssayProfile GetByNameVersionAndMode(AssayProfileKey key);

        /// <summary>As GetByNameVersionAndMode, with the profile's parts loaded at once.</summary>
        AssayProfile GetByNameVersionAndModePrefetched(AssayProfileKey key);

        PluginKey GetPluginKeyForAssayProfileKey(AssayProfileKey key);
    }

    public interface ISystemSettingsRepository
    {
        SystemSettings GetSystemSettingsByCalibrationSettingsPrefetched();
    }

    /// <summary>The installed analysis plugins and their services.</summary>
    public interface IPluginManager
    {
        IEnumerable<PluginItem> AllPlugins { get; }

        /// <summary>The plugin's service of type T; the plugin is found by its name, whatever the key's version.</summary>
        T Resolve<T>(PluginKey pluginKey);

        /// <summary>The key of the installed version of the plugin.</summary>
        PluginKey GetCurrentVersionOfPlugin(PluginKey pluginKey);
    }

    /// <summary>Permission keys of the user administration.</summary>
    public static class UserPermissions
    {
        public static class Identifier
        {
            /// <summary>Stop a run and release the cycler.</summary>
            public const string Command_Stop = "Command_Stop";
        }
    }

    public static class Security
    {
        /// <summary>Edit a run's comment.</summary>
        public const string KeyRunCommentView = "RunCommentView";
    }

    /// <summary>Permission keys of the data processing and release.</summary>
    public static class Dpl
    {
        public const string CommitRunWithoutApproval = "CommitRunWithoutApproval";

        public const string GoToApproval = "GoToApproval";
    }
}

namespace Ident.Infrastructure.Items
{
    using Ident.ObjectModel.Plugin;

    /// <summary>An installed analysis plugin.</summary>
    public class PluginItem
    {
        public PluginKey PluginKey { get; set; }
    }
}
