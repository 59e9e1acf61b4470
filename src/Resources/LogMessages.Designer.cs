namespace Ident.Run.Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "2.6.0.0")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    public class LogMessages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static object syncObject;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public LogMessages() {
        }
        
        /// <summary>
        ///   Returns a synchronization object.
        /// </summary>
        public static object InternalSyncObject {
            get {
                if ((syncObject == null)) {
                    global::System.Threading.Interlocked.CompareExchange(ref syncObject, new object(), null);
                }
                return syncObject;
            }
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ident.Run.Resources.LogMessages", typeof(LogMessages).Assembly);
                    global::System.Threading.Monitor.Enter(InternalSyncObject);
                    try {
                        if (object.ReferenceEquals(resourceMan, null)) {
                            global::System.Threading.Interlocked.Exchange(ref resourceMan, temp);
                        }
                    } finally {
                        global::System.Threading.Monitor.Exit(InternalSyncObject);
                    }
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ConnectedCyclerManagement_CyclerVerificationExceptionOccure_msg {
            get {
                return ResourceManager.GetString("ConnectedCyclerManagement_CyclerVerificationExceptionOccure_msg", resourceCulture);
            }
        }
        
        public static string CyclerManagement_RegisteredCycler_adt {
            get {
                return ResourceManager.GetString("CyclerManagement_RegisteredCycler_adt", resourceCulture);
            }
        }
        
        public static string CyclerManagement_RemovedCycler_adt {
            get {
                return ResourceManager.GetString("CyclerManagement_RemovedCycler_adt", resourceCulture);
            }
        }
        
        public static string CyclerManagement_VerificationDisabled_adt {
            get {
                return ResourceManager.GetString("CyclerManagement_VerificationDisabled_adt", resourceCulture);
            }
        }
        
        public static string CyclerManagement_VerificationEnabled_adt {
            get {
                return ResourceManager.GetString("CyclerManagement_VerificationEnabled_adt", resourceCulture);
            }
        }
        
        public static string FinishRunViewModel_AuditTrail_InvalidPassword {
            get {
                return ResourceManager.GetString("FinishRunViewModel_AuditTrail_InvalidPassword", resourceCulture);
            }
        }
        
        public static string FinishRunViewModel_AuditTrail_PasswordEnteredWrongTooManyTimes_msg {
            get {
                return ResourceManager.GetString("FinishRunViewModel_AuditTrail_PasswordEnteredWrongTooManyTimes_msg", resourceCulture);
            }
        }
        
        public static string FinishRunViewModel_AuditTrail_UserDeactivated {
            get {
                return ResourceManager.GetString("FinishRunViewModel_AuditTrail_UserDeactivated", resourceCulture);
            }
        }
        
        public static string HWStatusController_DeviceFactory_IncorrectSetup {
            get {
                return ResourceManager.GetString("HWStatusController_DeviceFactory_IncorrectSetup", resourceCulture);
            }
        }
        
        public static string HWStatusController_RegisterNewDevice {
            get {
                return ResourceManager.GetString("HWStatusController_RegisterNewDevice", resourceCulture);
            }
        }
        
        public static string HWStatusController_RegisterRemovedDevice {
            get {
                return ResourceManager.GetString("HWStatusController_RegisterRemovedDevice", resourceCulture);
            }
        }
        
        public static string HWStatusController_UsbComScanner_IncorrectSetup {
            get {
                return ResourceManager.GetString("HWStatusController_UsbComScanner_IncorrectSetup", resourceCulture);
            }
        }
        
        public static string ProcessController_Aborted {
            get {
                return ResourceManager.GetString("ProcessController_Aborted", resourceCulture);
            }
        }
        
        public static string ProcessController_AcquisitionDone {
            get {
                return ResourceManager.GetString("ProcessController_AcquisitionDone", resourceCulture);
            }
        }
        
        public static string ProcessController_AnalysisFailed {
            get {
                return ResourceManager.GetString("ProcessController_AnalysisFailed", resourceCulture);
            }
        }
        
        public static string ProcessController_CleanUpDone {
            get {
                return ResourceManager.GetString("ProcessController_CleanUpDone", resourceCulture);
            }
        }
        
        public static string ProcessController_CyclerReleased_adt {
            get {
                return ResourceManager.GetString("ProcessController_CyclerReleased_adt", resourceCulture);
            }
        }
        
        public static string ProcessController_ExperimentRunReleased_adt {
            get {
                return ResourceManager.GetString("ProcessController_ExperimentRunReleased_adt", resourceCulture);
            }
        }
        
        public static string ProcessController_InitDone {
            get {
                return ResourceManager.GetString("ProcessController_InitDone", resourceCulture);
            }
        }
        
        public static string ProcessController_MeltAcquireStepCompleted {
            get {
                return ResourceManager.GetString("ProcessController_MeltAcquireStepCompleted", resourceCulture);
            }
        }
        
        public static string ProcessController_OTVCommitted {
            get {
                return ResourceManager.GetString("ProcessController_OTVCommitted", resourceCulture);
            }
        }
        
        public static string ProcessController_OTVRunCompleted {
            get {
                return ResourceManager.GetString("ProcessController_OTVRunCompleted", resourceCulture);
            }
        }
        
        public static string ProcessController_PcrAcquireStepCompleted {
            get {
                return ResourceManager.GetString("ProcessController_PcrAcquireStepCompleted", resourceCulture);
            }
        }
        
        public static string ProcessController_ProcessExecFailure {
            get {
                return ResourceManager.GetString("ProcessController_ProcessExecFailure", resourceCulture);
            }
        }
        
        public static string ProcessController_ProfileComplete {
            get {
                return ResourceManager.GetString("ProcessController_ProfileComplete", resourceCulture);
            }
        }
        
        public static string ProcessController_ProfileStarted {
            get {
                return ResourceManager.GetString("ProcessController_ProfileStarted", resourceCulture);
            }
        }
        
        public static string ProcessController_ResumeDuringRun {
            get {
                return ResourceManager.GetString("ProcessController_ResumeDuringRun", resourceCulture);
            }
        }
        
        public static string ProcessController_RexFileExportCompleted {
            get {
                return ResourceManager.GetString("ProcessController_RexFileExportCompleted", resourceCulture);
            }
        }
        
        public static string ProcessController_RunAborted_adt {
            get {
                return ResourceManager.GetString("ProcessController_RunAborted_adt", resourceCulture);
            }
        }
        
        public static string ProcessController_RunComplete {
            get {
                return ResourceManager.GetString("ProcessController_RunComplete", resourceCulture);
            }
        }
        
        public static string ProcessController_RunDataSetup {
            get {
                return ResourceManager.GetString("ProcessController_RunDataSetup", resourceCulture);
            }
        }
        
        public static string ProcessController_RunFailed_adt {
            get {
                return ResourceManager.GetString("ProcessController_RunFailed_adt", resourceCulture);
            }
        }
        
        public static string ProcessController_RunFinished_adt {
            get {
                return ResourceManager.GetString("ProcessController_RunFinished_adt", resourceCulture);
            }
        }
        
        public static string ProcessController_RunStarted_adt {
            get {
                return ResourceManager.GetString("ProcessController_RunStarted_adt", resourceCulture);
            }
        }
        
        public static string ProcessController_StepComplete {
            get {
                return ResourceManager.GetString("ProcessController_StepComplete", resourceCulture);
            }
        }
        
        public static string ProcessController_StepStarted {
            get {
                return ResourceManager.GetString("ProcessController_StepStarted", resourceCulture);
            }
        }
        
        public static string ProcessController_SubProfileComplete {
            get {
                return ResourceManager.GetString("ProcessController_SubProfileComplete", resourceCulture);
            }
        }
        
        public static string ProcessController_SubProfileStarted {
            get {
                return ResourceManager.GetString("ProcessController_SubProfileStarted", resourceCulture);
            }
        }
        
        public static string ProcessController_SuspendDuringRun {
            get {
                return ResourceManager.GetString("ProcessController_SuspendDuringRun", resourceCulture);
            }
        }
        
        public static string ProcessController_TemperatureHit {
            get {
                return ResourceManager.GetString("ProcessController_TemperatureHit", resourceCulture);
            }
        }
        
        public static string ProcessController_Trace {
            get {
                return ResourceManager.GetString("ProcessController_Trace", resourceCulture);
            }
        }
        
        public static string ProcessControllerException_DeviceError {
            get {
                return ResourceManager.GetString("ProcessControllerException_DeviceError", resourceCulture);
            }
        }
        
        public static string RunModule_FoundSimulatorConfiguration {
            get {
                return ResourceManager.GetString("RunModule_FoundSimulatorConfiguration", resourceCulture);
            }
        }
        
        public static string RunModule_NoSimulatorsConfigured {
            get {
                return ResourceManager.GetString("RunModule_NoSimulatorsConfigured", resourceCulture);
            }
        }
        
        public static string RunView_Release {
            get {
                return ResourceManager.GetString("RunView_Release", resourceCulture);
            }
        }
        
        public static string RunView_ReleaseApproval {
            get {
                return ResourceManager.GetString("RunView_ReleaseApproval", resourceCulture);
            }
        }
        
        public static string RunView_StopRun {
            get {
                return ResourceManager.GetString("RunView_StopRun", resourceCulture);
            }
        }
        
        public class ResourceNames {
            public const string ConnectedCyclerManagement_CyclerVerificationExceptionOccure_msg = "ConnectedCyclerManagement_CyclerVerificationExceptionOccure_msg";
            public const string CyclerManagement_RegisteredCycler_adt = "CyclerManagement_RegisteredCycler_adt";
            public const string CyclerManagement_RemovedCycler_adt = "CyclerManagement_RemovedCycler_adt";
            public const string CyclerManagement_VerificationDisabled_adt = "CyclerManagement_VerificationDisabled_adt";
            public const string CyclerManagement_VerificationEnabled_adt = "CyclerManagement_VerificationEnabled_adt";
            public const string FinishRunViewModel_AuditTrail_InvalidPassword = "FinishRunViewModel_AuditTrail_InvalidPassword";
            public const string FinishRunViewModel_AuditTrail_PasswordEnteredWrongTooManyTimes_msg = "FinishRunViewModel_AuditTrail_PasswordEnteredWrongTooManyTimes_msg";
            public const string FinishRunViewModel_AuditTrail_UserDeactivated = "FinishRunViewModel_AuditTrail_UserDeactivated";
            public const string HWStatusController_DeviceFactory_IncorrectSetup = "HWStatusController_DeviceFactory_IncorrectSetup";
            public const string HWStatusController_RegisterNewDevice = "HWStatusController_RegisterNewDevice";
            public const string HWStatusController_RegisterRemovedDevice = "HWStatusController_RegisterRemovedDevice";
            public const string HWStatusController_UsbComScanner_IncorrectSetup = "HWStatusController_UsbComScanner_IncorrectSetup";
            public const string ProcessController_Aborted = "ProcessController_Aborted";
            public const string ProcessController_AcquisitionDone = "ProcessController_AcquisitionDone";
            public const string ProcessController_AnalysisFailed = "ProcessController_AnalysisFailed";
            public const string ProcessController_CleanUpDone = "ProcessController_CleanUpDone";
            public const string ProcessController_CyclerReleased_adt = "ProcessController_CyclerReleased_adt";
            public const string ProcessController_ExperimentRunReleased_adt = "ProcessController_ExperimentRunReleased_adt";
            public const string ProcessController_InitDone = "ProcessController_InitDone";
            public const string ProcessController_MeltAcquireStepCompleted = "ProcessController_MeltAcquireStepCompleted";
            public const string ProcessController_OTVCommitted = "ProcessController_OTVCommitted";
            public const string ProcessController_OTVRunCompleted = "ProcessController_OTVRunCompleted";
            public const string ProcessController_PcrAcquireStepCompleted = "ProcessController_PcrAcquireStepCompleted";
            public const string ProcessController_ProcessExecFailure = "ProcessController_ProcessExecFailure";
            public const string ProcessController_ProfileComplete = "ProcessController_ProfileComplete";
            public const string ProcessController_ProfileStarted = "ProcessController_ProfileStarted";
            public const string ProcessController_ResumeDuringRun = "ProcessController_ResumeDuringRun";
            public const string ProcessController_RexFileExportCompleted = "ProcessController_RexFileExportCompleted";
            public const string ProcessController_RunAborted_adt = "ProcessController_RunAborted_adt";
            public const string ProcessController_RunComplete = "ProcessController_RunComplete";
            public const string ProcessController_RunDataSetup = "ProcessController_RunDataSetup";
            public const string ProcessController_RunFailed_adt = "ProcessController_RunFailed_adt";
            public const string ProcessController_RunFinished_adt = "ProcessController_RunFinished_adt";
            public const string ProcessController_RunStarted_adt = "ProcessController_RunStarted_adt";
            public const string ProcessController_StepComplete = "ProcessController_StepComplete";
            public const string ProcessController_StepStarted = "ProcessController_StepStarted";
            public const string ProcessController_SubProfileComplete = "ProcessController_SubProfileComplete";
            public const string ProcessController_SubProfileStarted = "ProcessController_SubProfileStarted";
            public const string ProcessController_SuspendDuringRun = "ProcessController_SuspendDuringRun";
            public const string ProcessController_TemperatureHit = "ProcessController_TemperatureHit";
            public const string ProcessController_Trace = "ProcessController_Trace";
            public const string ProcessControllerException_DeviceError = "ProcessControllerException_DeviceError";
            public const string RunModule_FoundSimulatorConfiguration = "RunModule_FoundSimulatorConfiguration";
            public const string RunModule_NoSimulatorsConfigured = "RunModule_NoSimulatorsConfigured";
            public const string RunView_Release = "RunView_Release";
            public const string RunView_ReleaseApproval = "RunView_ReleaseApproval";
            public const string RunView_StopRun = "RunView_StopRun";
        }
        
        public class MessageKeys {
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey connectedCyclerManagement_CyclerVerificationExceptionOccure_msg;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey cyclerManagement_RegisteredCycler_adt;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey cyclerManagement_RemovedCycler_adt;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey cyclerManagement_VerificationDisabled_adt;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey cyclerManagement_VerificationEnabled_adt;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey finishRunViewModel_AuditTrail_InvalidPassword;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey finishRunViewModel_AuditTrail_PasswordEnteredWrongTooManyTimes_msg;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey finishRunViewModel_AuditTrail_UserDeactivated;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey hwStatusController_DeviceFactory_IncorrectSetup;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey hwStatusController_RegisterNewDevice;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey hwStatusController_RegisterRemovedDevice;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey hwStatusController_UsbComScanner_IncorrectSetup;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_Aborted;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_AcquisitionDone;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_AnalysisFailed;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_CleanUpDone;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_CyclerReleased_adt;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_ExperimentRunReleased_adt;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_InitDone;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_MeltAcquireStepCompleted;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_OTVCommitted;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_OTVRunCompleted;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_PcrAcquireStepCompleted;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_ProcessExecFailure;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_ProfileComplete;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_ProfileStarted;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_ResumeDuringRun;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_RexFileExportCompleted;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_RunAborted_adt;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_RunComplete;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_RunDataSetup;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_RunFailed_adt;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_RunFinished_adt;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_RunStarted_adt;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_StepComplete;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_StepStarted;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_SubProfileComplete;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_SubProfileStarted;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_SuspendDuringRun;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_TemperatureHit;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processController_Trace;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey processControllerException_DeviceError;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey runModule_FoundSimulatorConfiguration;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey runModule_NoSimulatorsConfigured;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey runView_Release;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey runView_ReleaseApproval;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey runView_StopRun;
            
            static MessageKeys() {
                connectedCyclerManagement_CyclerVerificationExceptionOccure_msg = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ConnectedCyclerManagement_CyclerVerificationExceptionOccure_msg, 420044);
                cyclerManagement_RegisteredCycler_adt = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.CyclerManagement_RegisteredCycler_adt, 420024);
                cyclerManagement_RemovedCycler_adt = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.CyclerManagement_RemovedCycler_adt, 420025);
                cyclerManagement_VerificationDisabled_adt = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.CyclerManagement_VerificationDisabled_adt, 420038);
                cyclerManagement_VerificationEnabled_adt = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.CyclerManagement_VerificationEnabled_adt, 420039);
                finishRunViewModel_AuditTrail_InvalidPassword = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.FinishRunViewModel_AuditTrail_InvalidPassword, 420032);
                finishRunViewModel_AuditTrail_PasswordEnteredWrongTooManyTimes_msg = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.FinishRunViewModel_AuditTrail_PasswordEnteredWrongTooManyTimes_msg, 420037);
                finishRunViewModel_AuditTrail_UserDeactivated = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.FinishRunViewModel_AuditTrail_UserDeactivated, 420035);
                hwStatusController_DeviceFactory_IncorrectSetup = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.HWStatusController_DeviceFactory_IncorrectSetup, 420000);
                hwStatusController_RegisterNewDevice = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.HWStatusController_RegisterNewDevice, 420001);
                hwStatusController_RegisterRemovedDevice = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.HWStatusController_RegisterRemovedDevice, 420002);
                hwStatusController_UsbComScanner_IncorrectSetup = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.HWStatusController_UsbComScanner_IncorrectSetup, 420003);
                processController_Aborted = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_Aborted, 420004);
                processController_AcquisitionDone = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_AcquisitionDone, 420005);
                processController_AnalysisFailed = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_AnalysisFailed, 420031);
                processController_CleanUpDone = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_CleanUpDone, 420006);
                processController_CyclerReleased_adt = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_CyclerReleased_adt, 420030);
                processController_ExperimentRunReleased_adt = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_ExperimentRunReleased_adt, 420036);
                processController_InitDone = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_InitDone, 420007);
                processController_MeltAcquireStepCompleted = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_MeltAcquireStepCompleted, 420008);
                processController_OTVCommitted = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_OTVCommitted, 420009);
                processController_OTVRunCompleted = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_OTVRunCompleted, 420010);
                processController_PcrAcquireStepCompleted = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_PcrAcquireStepCompleted, 420011);
                processController_ProcessExecFailure = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_ProcessExecFailure, 420012);
                processController_ProfileComplete = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_ProfileComplete, 420013);
                processController_ProfileStarted = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_ProfileStarted, 420014);
                processController_ResumeDuringRun = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_ResumeDuringRun, 420046);
                processController_RexFileExportCompleted = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_RexFileExportCompleted, 420015);
                processController_RunAborted_adt = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_RunAborted_adt, 420026);
                processController_RunComplete = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_RunComplete, 420040);
                processController_RunDataSetup = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_RunDataSetup, 420049);
                processController_RunFailed_adt = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_RunFailed_adt, 420027);
                processController_RunFinished_adt = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_RunFinished_adt, 420028);
                processController_RunStarted_adt = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_RunStarted_adt, 420029);
                processController_StepComplete = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_StepComplete, 420016);
                processController_StepStarted = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_StepStarted, 420017);
                processController_SubProfileComplete = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_SubProfileComplete, 420018);
                processController_SubProfileStarted = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_SubProfileStarted, 420019);
                processController_SuspendDuringRun = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_SuspendDuringRun, 420045);
                processController_TemperatureHit = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_TemperatureHit, 420020);
                processController_Trace = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessController_Trace, 420021);
                processControllerException_DeviceError = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.ProcessControllerException_DeviceError, 420050);
                runModule_FoundSimulatorConfiguration = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.RunModule_FoundSimulatorConfiguration, 420022);
                runModule_NoSimulatorsConfigured = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.RunModule_NoSimulatorsConfigured, 420023);
                runView_Release = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.RunView_Release, 420041);
                runView_ReleaseApproval = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.RunView_ReleaseApproval, 420042);
                runView_StopRun = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, ResourceNames.RunView_StopRun, 420043);
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ConnectedCyclerManagement_CyclerVerificationExceptionOccure_msg {
                get {
                    return connectedCyclerManagement_CyclerVerificationExceptionOccure_msg;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey CyclerManagement_RegisteredCycler_adt {
                get {
                    return cyclerManagement_RegisteredCycler_adt;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey CyclerManagement_RemovedCycler_adt {
                get {
                    return cyclerManagement_RemovedCycler_adt;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey CyclerManagement_VerificationDisabled_adt {
                get {
                    return cyclerManagement_VerificationDisabled_adt;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey CyclerManagement_VerificationEnabled_adt {
                get {
                    return cyclerManagement_VerificationEnabled_adt;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunViewModel_AuditTrail_InvalidPassword {
                get {
                    return finishRunViewModel_AuditTrail_InvalidPassword;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunViewModel_AuditTrail_PasswordEnteredWrongTooManyTimes_msg {
                get {
                    return finishRunViewModel_AuditTrail_PasswordEnteredWrongTooManyTimes_msg;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunViewModel_AuditTrail_UserDeactivated {
                get {
                    return finishRunViewModel_AuditTrail_UserDeactivated;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey HWStatusController_DeviceFactory_IncorrectSetup {
                get {
                    return hwStatusController_DeviceFactory_IncorrectSetup;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey HWStatusController_RegisterNewDevice {
                get {
                    return hwStatusController_RegisterNewDevice;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey HWStatusController_RegisterRemovedDevice {
                get {
                    return hwStatusController_RegisterRemovedDevice;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey HWStatusController_UsbComScanner_IncorrectSetup {
                get {
                    return hwStatusController_UsbComScanner_IncorrectSetup;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_Aborted {
                get {
                    return processController_Aborted;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_AcquisitionDone {
                get {
                    return processController_AcquisitionDone;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_AnalysisFailed {
                get {
                    return processController_AnalysisFailed;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_CleanUpDone {
                get {
                    return processController_CleanUpDone;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_CyclerReleased_adt {
                get {
                    return processController_CyclerReleased_adt;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_ExperimentRunReleased_adt {
                get {
                    return processController_ExperimentRunReleased_adt;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_InitDone {
                get {
                    return processController_InitDone;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_MeltAcquireStepCompleted {
                get {
                    return processController_MeltAcquireStepCompleted;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_OTVCommitted {
                get {
                    return processController_OTVCommitted;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_OTVRunCompleted {
                get {
                    return processController_OTVRunCompleted;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_PcrAcquireStepCompleted {
                get {
                    return processController_PcrAcquireStepCompleted;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_ProcessExecFailure {
                get {
                    return processController_ProcessExecFailure;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_ProfileComplete {
                get {
                    return processController_ProfileComplete;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_ProfileStarted {
                get {
                    return processController_ProfileStarted;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_ResumeDuringRun {
                get {
                    return processController_ResumeDuringRun;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_RexFileExportCompleted {
                get {
                    return processController_RexFileExportCompleted;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_RunAborted_adt {
                get {
                    return processController_RunAborted_adt;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_RunComplete {
                get {
                    return processController_RunComplete;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_RunDataSetup {
                get {
                    return processController_RunDataSetup;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_RunFailed_adt {
                get {
                    return processController_RunFailed_adt;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_RunFinished_adt {
                get {
                    return processController_RunFinished_adt;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_RunStarted_adt {
                get {
                    return processController_RunStarted_adt;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_StepComplete {
                get {
                    return processController_StepComplete;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_StepStarted {
                get {
                    return processController_StepStarted;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_SubProfileComplete {
                get {
                    return processController_SubProfileComplete;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_SubProfileStarted {
                get {
                    return processController_SubProfileStarted;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_SuspendDuringRun {
                get {
                    return processController_SuspendDuringRun;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_TemperatureHit {
                get {
                    return processController_TemperatureHit;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_Trace {
                get {
                    return processController_Trace;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessControllerException_DeviceError {
                get {
                    return processControllerException_DeviceError;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey RunModule_FoundSimulatorConfiguration {
                get {
                    return runModule_FoundSimulatorConfiguration;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey RunModule_NoSimulatorsConfigured {
                get {
                    return runModule_NoSimulatorsConfigured;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey RunView_Release {
                get {
                    return runView_Release;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey RunView_ReleaseApproval {
                get {
                    return runView_ReleaseApproval;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey RunView_StopRun {
                get {
                    return runView_StopRun;
                }
            }
        }
    }
}
