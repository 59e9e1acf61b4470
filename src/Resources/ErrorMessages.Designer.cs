namespace Ident.Run.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "2.6.0.0")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class ErrorMessages {
        
        private static global::System.Resources.ResourceManager _resourceManager;
        
        private static object _internalSyncObject;
        
        private static global::System.Globalization.CultureInfo _resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public ErrorMessages() {
        }

        public static object InternalSyncObject {
            get {
                if ((_internalSyncObject == null)) {
                    global::System.Threading.Interlocked.CompareExchange(ref _internalSyncObject, new object(), null);
                }
                return _internalSyncObject;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(_resourceManager, null)) {
                    global::System.Threading.Monitor.Enter(InternalSyncObject);
                    try {
                        if (object.ReferenceEquals(_resourceManager, null)) {
                            global::System.Threading.Interlocked.Exchange(ref _resourceManager, new global::System.Resources.ResourceManager("Ident.Run.Resources.ErrorMessages", typeof(ErrorMessages).Assembly));
                        }
                    }
                    finally {
                        global::System.Threading.Monitor.Exit(InternalSyncObject);
                    }
                }
                return _resourceManager;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return _resourceCulture;
            }
            set {
                _resourceCulture = value;
            }
        }

        public static string ConnectedCyclerManagement_FirmwareVersionNotSupported {
            get {
                return ResourceManager.GetString("ConnectedCyclerManagement_FirmwareVersionNotSupported", _resourceCulture);
            }
        }
        
        public static string ConnectedCyclerManagement_InstrumentUpdatedNotAllowed_Exception {
            get {
                return ResourceManager.GetString("ConnectedCyclerManagement_InstrumentUpdatedNotAllowed_Exception", _resourceCulture);
            }
        }
        
        public static string ConnectedCyclerManagement_OpticalConfigurationIdDoesntMatch {
            get {
                return ResourceManager.GetString("ConnectedCyclerManagement_OpticalConfigurationIdDoesntMatch", _resourceCulture);
            }
        }
        
        public static string CyclerEnvironmentController_NotInitializedException {
            get {
                return ResourceManager.GetString("CyclerEnvironmentController_NotInitializedException", _resourceCulture);
            }
        }
        
        public static string CyclerInitialization_OpticalConfigurationUnkown {
            get {
                return ResourceManager.GetString("CyclerInitialization_OpticalConfigurationUnkown", _resourceCulture);
            }
        }
        
        public static string DeviceAdapterMapping_ChannelWithoutGain {
            get {
                return ResourceManager.GetString("DeviceAdapterMapping_ChannelWithoutGain", _resourceCulture);
            }
        }
        
        public static string DeviceAdapterMapping_Did_not_find_required_channel {
            get {
                return ResourceManager.GetString("DeviceAdapterMapping_Did_not_find_required_channel", _resourceCulture);
            }
        }
        
        public static string DeviceAdapterMapping_Too_Many_AcquisitionSetupKey {
            get {
                return ResourceManager.GetString("DeviceAdapterMapping_Too_Many_AcquisitionSetupKey", _resourceCulture);
            }
        }
        
        public static string DeviceAdapterMapping_WrongAcquistionType {
            get {
                return ResourceManager.GetString("DeviceAdapterMapping_WrongAcquistionType", _resourceCulture);
            }
        }
        
        public static string ExperimentSummaryView_NotInitialized {
            get {
                return ResourceManager.GetString("ExperimentSummaryView_NotInitialized", _resourceCulture);
            }
        }
        
        public static string FinishRunViewModel_ApprovalInProcess {
            get {
                return ResourceManager.GetString("FinishRunViewModel_ApprovalInProcess", _resourceCulture);
            }
        }
        
        public static string FinishRunViewModel_ErrorCaption {
            get {
                return ResourceManager.GetString("FinishRunViewModel_ErrorCaption", _resourceCulture);
            }
        }
        
        public static string FinishRunViewModel_IncorrectApplicationMode {
            get {
                return ResourceManager.GetString("FinishRunViewModel_IncorrectApplicationMode", _resourceCulture);
            }
        }
        
        public static string FinishRunViewModel_InvalidPassword {
            get {
                return ResourceManager.GetString("FinishRunViewModel_InvalidPassword", _resourceCulture);
            }
        }
        
        public static string FinishRunViewModel_UserDeactivated {
            get {
                return ResourceManager.GetString("FinishRunViewModel_UserDeactivated", _resourceCulture);
            }
        }
        
        public static string FinishRunViewModel_WrongPasswordEnteredTooManyTimes_msg {
            get {
                return ResourceManager.GetString("FinishRunViewModel_WrongPasswordEnteredTooManyTimes_msg", _resourceCulture);
            }
        }
        
        public static string HWStatusControllerException_NoDeviceFound {
            get {
                return ResourceManager.GetString("HWStatusControllerException_NoDeviceFound", _resourceCulture);
            }
        }
        
        public static string HWStatusControllerException_UnknownComPort {
            get {
                return ResourceManager.GetString("HWStatusControllerException_UnknownComPort", _resourceCulture);
            }
        }
        
        public static string PersistenceException_msg {
            get {
                return ResourceManager.GetString("PersistenceException_msg", _resourceCulture);
            }
        }
        
        public static string ProcessController_NoAssayProfileFound {
            get {
                return ResourceManager.GetString("ProcessController_NoAssayProfileFound", _resourceCulture);
            }
        }
        
        public static string ProcessController_NoSampleProfileFound {
            get {
                return ResourceManager.GetString("ProcessController_NoSampleProfileFound", _resourceCulture);
            }
        }
        
        public static string ProcessController_SampleTubesExceedsCapacity {
            get {
                return ResourceManager.GetString("ProcessController_SampleTubesExceedsCapacity", _resourceCulture);
            }
        }
        
        public static string ProcessController_SampleTubesNotInRange {
            get {
                return ResourceManager.GetString("ProcessController_SampleTubesNotInRange", _resourceCulture);
            }
        }
        
        public static string ProcessController_WindowsHibernateError {
            get {
                return ResourceManager.GetString("ProcessController_WindowsHibernateError", _resourceCulture);
            }
        }
        
        public static string ProcessControllerException_AnalysisFailed {
            get {
                return ResourceManager.GetString("ProcessControllerException_AnalysisFailed", _resourceCulture);
            }
        }
        
        public static string ProcessControllerException_DeviceError {
            get {
                return ResourceManager.GetString("ProcessControllerException_DeviceError", _resourceCulture);
            }
        }
        
        public static string ProcessControllerException_InstrumentAlreadyInUse {
            get {
                return ResourceManager.GetString("ProcessControllerException_InstrumentAlreadyInUse", _resourceCulture);
            }
        }
        
        public static string ProcessControllerException_InstrumentNotConnected {
            get {
                return ResourceManager.GetString("ProcessControllerException_InstrumentNotConnected", _resourceCulture);
            }
        }
        
        public static string ProcessControllerException_RunFailed {
            get {
                return ResourceManager.GetString("ProcessControllerException_RunFailed", _resourceCulture);
            }
        }
        
        public static string ProcessControllerException_StartRunFailed {
            get {
                return ResourceManager.GetString("ProcessControllerException_StartRunFailed", _resourceCulture);
            }
        }
        
        public static string TubeListView_CyclerEnvironmentControllerInvalid {
            get {
                return ResourceManager.GetString("TubeListView_CyclerEnvironmentControllerInvalid", _resourceCulture);
            }
        }
        
        public static string ViewModelNotInitialized {
            get {
                return ResourceManager.GetString("ViewModelNotInitialized", _resourceCulture);
            }
        }
        
        public static string WorklistToExperimentTransformator_UnsupportedApplicationMode {
            get {
                return ResourceManager.GetString("WorklistToExperimentTransformator_UnsupportedApplicationMode", _resourceCulture);
            }
        }

        public class ResourceNames {
            
            public const string ConnectedCyclerManagement_FirmwareVersionNotSupported = "ConnectedCyclerManagement_FirmwareVersionNotSupported";
            
            public const string ConnectedCyclerManagement_InstrumentUpdatedNotAllowed_Exception = "ConnectedCyclerManagement_InstrumentUpdatedNotAllowed_Exception";
            
            public const string ConnectedCyclerManagement_OpticalConfigurationIdDoesntMatch = "ConnectedCyclerManagement_OpticalConfigurationIdDoesntMatch";
            
            public const string CyclerEnvironmentController_NotInitializedException = "CyclerEnvironmentController_NotInitializedException";
            
            public const string CyclerInitialization_OpticalConfigurationUnkown = "CyclerInitialization_OpticalConfigurationUnkown";
            
            public const string DeviceAdapterMapping_ChannelWithoutGain = "DeviceAdapterMapping_ChannelWithoutGain";
            
            public const string DeviceAdapterMapping_Did_not_find_required_channel = "DeviceAdapterMapping_Did_not_find_required_channel";
            
            public const string DeviceAdapterMapping_Too_Many_AcquisitionSetupKey = "DeviceAdapterMapping_Too_Many_AcquisitionSetupKey";
            
            public const string DeviceAdapterMapping_WrongAcquistionType = "DeviceAdapterMapping_WrongAcquistionType";
            
            public const string ExperimentSummaryView_NotInitialized = "ExperimentSummaryView_NotInitialized";
            
            public const string FinishRunViewModel_ApprovalInProcess = "FinishRunViewModel_ApprovalInProcess";
            
            public const string FinishRunViewModel_ErrorCaption = "FinishRunViewModel_ErrorCaption";
            
            public const string FinishRunViewModel_IncorrectApplicationMode = "FinishRunViewModel_IncorrectApplicationMode";
            
            public const string FinishRunViewModel_InvalidPassword = "FinishRunViewModel_InvalidPassword";
            
            public const string FinishRunViewModel_UserDeactivated = "FinishRunViewModel_UserDeactivated";
            
            public const string FinishRunViewModel_WrongPasswordEnteredTooManyTimes_msg = "FinishRunViewModel_WrongPasswordEnteredTooManyTimes_msg";
            
            public const string HWStatusControllerException_NoDeviceFound = "HWStatusControllerException_NoDeviceFound";
            
            public const string HWStatusControllerException_UnknownComPort = "HWStatusControllerException_UnknownComPort";
            
            public const string PersistenceException_msg = "PersistenceException_msg";
            
            public const string ProcessController_NoAssayProfileFound = "ProcessController_NoAssayProfileFound";
            
            public const string ProcessController_NoSampleProfileFound = "ProcessController_NoSampleProfileFound";
            
            public const string ProcessController_SampleTubesExceedsCapacity = "ProcessController_SampleTubesExceedsCapacity";
            
            public const string ProcessController_SampleTubesNotInRange = "ProcessController_SampleTubesNotInRange";
            
            public const string ProcessController_WindowsHibernateError = "ProcessController_WindowsHibernateError";
            
            public const string ProcessControllerException_AnalysisFailed = "ProcessControllerException_AnalysisFailed";
            
            public const string ProcessControllerException_DeviceError = "ProcessControllerException_DeviceError";
            
            public const string ProcessControllerException_InstrumentAlreadyInUse = "ProcessControllerException_InstrumentAlreadyInUse";
            
            public const string ProcessControllerException_InstrumentNotConnected = "ProcessControllerException_InstrumentNotConnected";
            
            public const string ProcessControllerException_RunFailed = "ProcessControllerException_RunFailed";
            
            public const string ProcessControllerException_StartRunFailed = "ProcessControllerException_StartRunFailed";
            
            public const string TubeListView_CyclerEnvironmentControllerInvalid = "TubeListView_CyclerEnvironmentControllerInvalid";
            
            public const string ViewModelNotInitialized = "ViewModelNotInitialized";
            
            public const string WorklistToExperimentTransformator_UnsupportedApplicationMode = "WorklistToExperimentTransformator_UnsupportedApplicationMode";
        }
        
        public class MessageKeys {
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _connectedCyclerManagementFirmwareVersionNotSupported;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _connectedCyclerManagementInstrumentUpdatedNotAllowedException;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _connectedCyclerManagementOpticalConfigurationIdDoesntMatch;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _cyclerEnvironmentControllerNotInitializedException;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _cyclerInitializationOpticalConfigurationUnkown;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _deviceAdapterMappingChannelWithoutGain;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _deviceAdapterMappingDidNotFindRequiredChannel;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _deviceAdapterMappingTooManyAcquisitionSetupKey;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _deviceAdapterMappingWrongAcquistionType;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _experimentSummaryViewNotInitialized;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _finishRunViewModelApprovalInProcess;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _finishRunViewModelErrorCaption;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _finishRunViewModelIncorrectApplicationMode;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _finishRunViewModelInvalidPassword;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _finishRunViewModelUserDeactivated;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _finishRunViewModelWrongPasswordEnteredTooManyTimesMsg;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _hwStatusControllerExceptionNoDeviceFound;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _hwStatusControllerExceptionUnknownComPort;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _persistenceExceptionMsg;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _processControllerNoAssayProfileFound;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _processControllerNoSampleProfileFound;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _processControllerSampleTubesExceedsCapacity;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _processControllerSampleTubesNotInRange;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _processControllerWindowsHibernateError;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _processControllerExceptionAnalysisFailed;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _processControllerExceptionDeviceError;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _processControllerExceptionInstrumentAlreadyInUse;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _processControllerExceptionInstrumentNotConnected;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _processControllerExceptionRunFailed;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _processControllerExceptionStartRunFailed;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _tubeListViewCyclerEnvironmentControllerInvalid;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _viewModelNotInitialized;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistToExperimentTransformatorUnsupportedApplicationMode;
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ConnectedCyclerManagement_FirmwareVersionNotSupported {
                get {
                    return _connectedCyclerManagementFirmwareVersionNotSupported;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ConnectedCyclerManagement_InstrumentUpdatedNotAllowed_Exception {
                get {
                    return _connectedCyclerManagementInstrumentUpdatedNotAllowedException;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ConnectedCyclerManagement_OpticalConfigurationIdDoesntMatch {
                get {
                    return _connectedCyclerManagementOpticalConfigurationIdDoesntMatch;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey CyclerEnvironmentController_NotInitializedException {
                get {
                    return _cyclerEnvironmentControllerNotInitializedException;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey CyclerInitialization_OpticalConfigurationUnkown {
                get {
                    return _cyclerInitializationOpticalConfigurationUnkown;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey DeviceAdapterMapping_ChannelWithoutGain {
                get {
                    return _deviceAdapterMappingChannelWithoutGain;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey DeviceAdapterMapping_Did_not_find_required_channel {
                get {
                    return _deviceAdapterMappingDidNotFindRequiredChannel;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey DeviceAdapterMapping_Too_Many_AcquisitionSetupKey {
                get {
                    return _deviceAdapterMappingTooManyAcquisitionSetupKey;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey DeviceAdapterMapping_WrongAcquistionType {
                get {
                    return _deviceAdapterMappingWrongAcquistionType;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ExperimentSummaryView_NotInitialized {
                get {
                    return _experimentSummaryViewNotInitialized;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunViewModel_ApprovalInProcess {
                get {
                    return _finishRunViewModelApprovalInProcess;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunViewModel_ErrorCaption {
                get {
                    return _finishRunViewModelErrorCaption;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunViewModel_IncorrectApplicationMode {
                get {
                    return _finishRunViewModelIncorrectApplicationMode;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunViewModel_InvalidPassword {
                get {
                    return _finishRunViewModelInvalidPassword;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunViewModel_UserDeactivated {
                get {
                    return _finishRunViewModelUserDeactivated;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunViewModel_WrongPasswordEnteredTooManyTimes_msg {
                get {
                    return _finishRunViewModelWrongPasswordEnteredTooManyTimesMsg;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey HWStatusControllerException_NoDeviceFound {
                get {
                    return _hwStatusControllerExceptionNoDeviceFound;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey HWStatusControllerException_UnknownComPort {
                get {
                    return _hwStatusControllerExceptionUnknownComPort;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey PersistenceException_msg {
                get {
                    return _persistenceExceptionMsg;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_NoAssayProfileFound {
                get {
                    return _processControllerNoAssayProfileFound;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_NoSampleProfileFound {
                get {
                    return _processControllerNoSampleProfileFound;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_SampleTubesExceedsCapacity {
                get {
                    return _processControllerSampleTubesExceedsCapacity;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_SampleTubesNotInRange {
                get {
                    return _processControllerSampleTubesNotInRange;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_WindowsHibernateError {
                get {
                    return _processControllerWindowsHibernateError;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessControllerException_AnalysisFailed {
                get {
                    return _processControllerExceptionAnalysisFailed;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessControllerException_DeviceError {
                get {
                    return _processControllerExceptionDeviceError;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessControllerException_InstrumentAlreadyInUse {
                get {
                    return _processControllerExceptionInstrumentAlreadyInUse;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessControllerException_InstrumentNotConnected {
                get {
                    return _processControllerExceptionInstrumentNotConnected;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessControllerException_RunFailed {
                get {
                    return _processControllerExceptionRunFailed;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessControllerException_StartRunFailed {
                get {
                    return _processControllerExceptionStartRunFailed;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey TubeListView_CyclerEnvironmentControllerInvalid {
                get {
                    return _tubeListViewCyclerEnvironmentControllerInvalid;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ViewModelNotInitialized {
                get {
                    return _viewModelNotInitialized;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistToExperimentTransformator_UnsupportedApplicationMode {
                get {
                    return _worklistToExperimentTransformatorUnsupportedApplicationMode;
                }
            }

            static MessageKeys() {
                _connectedCyclerManagementFirmwareVersionNotSupported = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "ConnectedCyclerManagement_FirmwareVersionNotSupported", 430057);
                _connectedCyclerManagementInstrumentUpdatedNotAllowedException = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "ConnectedCyclerManagement_InstrumentUpdatedNotAllowed_Exception", 430032);
                _connectedCyclerManagementOpticalConfigurationIdDoesntMatch = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "ConnectedCyclerManagement_OpticalConfigurationIdDoesntMatch", 430035);
                _cyclerEnvironmentControllerNotInitializedException = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "CyclerEnvironmentController_NotInitializedException", 430016);
                _cyclerInitializationOpticalConfigurationUnkown = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "CyclerInitialization_OpticalConfigurationUnkown", 430033);
                _deviceAdapterMappingChannelWithoutGain = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "DeviceAdapterMapping_ChannelWithoutGain", 430000);
                _deviceAdapterMappingDidNotFindRequiredChannel = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "DeviceAdapterMapping_Did_not_find_required_channel", 430001);
                _deviceAdapterMappingTooManyAcquisitionSetupKey = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "DeviceAdapterMapping_Too_Many_AcquisitionSetupKey", 430024);
                _deviceAdapterMappingWrongAcquistionType = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "DeviceAdapterMapping_WrongAcquistionType", 430023);
                _experimentSummaryViewNotInitialized = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "ExperimentSummaryView_NotInitialized", 430003);
                _finishRunViewModelApprovalInProcess = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "FinishRunViewModel_ApprovalInProcess", 430049);
                _finishRunViewModelErrorCaption = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "FinishRunViewModel_ErrorCaption", 430047);
                _finishRunViewModelIncorrectApplicationMode = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "FinishRunViewModel_IncorrectApplicationMode", 430055);
                _finishRunViewModelInvalidPassword = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "FinishRunViewModel_InvalidPassword", 430042);
                _finishRunViewModelUserDeactivated = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "FinishRunViewModel_UserDeactivated", 430043);
                _finishRunViewModelWrongPasswordEnteredTooManyTimesMsg = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "FinishRunViewModel_WrongPasswordEnteredTooManyTimes_msg", 430050);
                _hwStatusControllerExceptionNoDeviceFound = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "HWStatusControllerException_NoDeviceFound", 430006);
                _hwStatusControllerExceptionUnknownComPort = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "HWStatusControllerException_UnknownComPort", 430008);
                _persistenceExceptionMsg = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "PersistenceException_msg", 430058);
                _processControllerNoAssayProfileFound = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "ProcessController_NoAssayProfileFound", 430037);
                _processControllerNoSampleProfileFound = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "ProcessController_NoSampleProfileFound", 430038);
                _processControllerSampleTubesExceedsCapacity = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "ProcessController_SampleTubesExceedsCapacity", 430039);
                _processControllerSampleTubesNotInRange = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "ProcessController_SampleTubesNotInRange", 430040);
                _processControllerWindowsHibernateError = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "ProcessController_WindowsHibernateError", 430056);
                _processControllerExceptionAnalysisFailed = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "ProcessControllerException_AnalysisFailed", 430041);
                _processControllerExceptionDeviceError = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "ProcessControllerException_DeviceError", 430051);
                _processControllerExceptionInstrumentAlreadyInUse = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "ProcessControllerException_InstrumentAlreadyInUse", 430010);
                _processControllerExceptionInstrumentNotConnected = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "ProcessControllerException_InstrumentNotConnected", 430011);
                _processControllerExceptionRunFailed = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "ProcessControllerException_RunFailed", 430030);
                _processControllerExceptionStartRunFailed = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "ProcessControllerException_StartRunFailed", 430012);
                _tubeListViewCyclerEnvironmentControllerInvalid = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "TubeListView_CyclerEnvironmentControllerInvalid", 430013);
                _viewModelNotInitialized = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "ViewModelNotInitialized", 430015);
                _worklistToExperimentTransformatorUnsupportedApplicationMode = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(ErrorMessages.ResourceManager, "WorklistToExperimentTransformator_UnsupportedApplicationMode", 430004);
            }
        }
    }
}
