namespace Ident.Run.Resources {
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "2.6.0.0")]
    public class Messages {
        
        private static global::System.Resources.ResourceManager resourceManager;
        
        private static object globalLock = new object();
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public Messages() {
        }
        
        public static object InternalSyncObject {
            get {
                if ((globalLock == null)) {
                    global::System.Threading.Interlocked.CompareExchange(ref globalLock, new object(), null);
                }
                return globalLock;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceManager, null)) {
                    global::System.Threading.Monitor.Enter(Ident.Run.Resources.Messages.InternalSyncObject);
                    try {
                        if (object.ReferenceEquals(resourceManager, null)) {
                            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ident.Run.Resources.Messages", typeof(Messages).Assembly);
                            global::System.Threading.Interlocked.Exchange(ref resourceManager, temp);
                        }
                    }
                    finally {
                        global::System.Threading.Monitor.Exit(Ident.Run.Resources.Messages.InternalSyncObject);
                    }
                }
                return resourceManager;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string CurveProgressViewModel_CancelNotPossibleInformation_Header {
            get {
                return ResourceManager.GetString("CurveProgressViewModel_CancelNotPossibleInformation_Header", resourceCulture);
            }
        }
        
        public static string CurveProgressViewModel_CancelNotPossibleInformation_Text_msg {
            get {
                return ResourceManager.GetString("CurveProgressViewModel_CancelNotPossibleInformation_Text_msg", resourceCulture);
            }
        }
        
        public static string CurveProgressViewModel_CancelProcessConfirmation_Header {
            get {
                return ResourceManager.GetString("CurveProgressViewModel_CancelProcessConfirmation_Header", resourceCulture);
            }
        }
        
        public static string CurveProgressViewModel_CancelProcessConfirmation_Text {
            get {
                return ResourceManager.GetString("CurveProgressViewModel_CancelProcessConfirmation_Text", resourceCulture);
            }
        }
        
        public static string ExperimentSummary_RunWithoutStandard_msg {
            get {
                return ResourceManager.GetString("ExperimentSummary_RunWithoutStandard_msg", resourceCulture);
            }
        }
        
        public static string ExperimentSummaryView_CommentDisabled_msg {
            get {
                return ResourceManager.GetString("ExperimentSummaryView_CommentDisabled_msg", resourceCulture);
            }
        }
        
        public static string FinishRunViewModel_EmptyPassword {
            get {
                return ResourceManager.GetString("FinishRunViewModel_EmptyPassword", resourceCulture);
            }
        }
        
        public static string InstrumentStateChanged {
            get {
                return ResourceManager.GetString("InstrumentStateChanged", resourceCulture);
            }
        }
        
        public static string ProcessDispatcher_PendingReleases_ApplicationCannotShutdown {
            get {
                return ResourceManager.GetString("ProcessDispatcher_PendingReleases_ApplicationCannotShutdown", resourceCulture);
            }
        }
        
        public static string RGQLoggerAdapter_LogFormat {
            get {
                return ResourceManager.GetString("RGQLoggerAdapter_LogFormat", resourceCulture);
            }
        }
        
        public static string RunModule_SimulatorPort {
            get {
                return ResourceManager.GetString("RunModule_SimulatorPort", resourceCulture);
            }
        }
        
        /// <summary>
        /// Class containing resource names.
        /// </summary>
        public class ResourceNames {
            
            public const string CurveProgressViewModel_CancelNotPossibleInformation_Header = "CurveProgressViewModel_CancelNotPossibleInformation_Header";
            
            public const string CurveProgressViewModel_CancelNotPossibleInformation_Text_msg = "CurveProgressViewModel_CancelNotPossibleInformation_Text_msg";
            
            public const string CurveProgressViewModel_CancelProcessConfirmation_Header = "CurveProgressViewModel_CancelProcessConfirmation_Header";
            
            public const string CurveProgressViewModel_CancelProcessConfirmation_Text = "CurveProgressViewModel_CancelProcessConfirmation_Text";
            
            public const string ExperimentSummary_RunWithoutStandard_msg = "ExperimentSummary_RunWithoutStandard_msg";
            
            public const string ExperimentSummaryView_CommentDisabled_msg = "ExperimentSummaryView_CommentDisabled_msg";
            
            public const string FinishRunViewModel_EmptyPassword = "FinishRunViewModel_EmptyPassword";
            
            public const string InstrumentStateChanged = "InstrumentStateChanged";
            
            public const string ProcessDispatcher_PendingReleases_ApplicationCannotShutdown = "ProcessDispatcher_PendingReleases_ApplicationCannotShutdown";
            
            public const string RGQLoggerAdapter_LogFormat = "RGQLoggerAdapter_LogFormat";
            
            public const string RunModule_SimulatorPort = "RunModule_SimulatorPort";
        }
        
        /// <summary>
        /// Class containing public message keys.
        /// </summary>
        public class MessageKeys {
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _CurveProgressViewModel_CancelNotPossibleInformation_Header;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _CurveProgressViewModel_CancelNotPossibleInformation_Text_msg;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _CurveProgressViewModel_CancelProcessConfirmation_Header;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _CurveProgressViewModel_CancelProcessConfirmation_Text;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _ExperimentSummary_RunWithoutStandard_msg;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _ExperimentSummaryView_CommentDisabled_msg;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _FinishRunViewModel_EmptyPassword;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _InstrumentStateChanged;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _ProcessDispatcher_PendingReleases_ApplicationCannotShutdown;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _RGQLoggerAdapter_LogFormat;
            
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunModule_SimulatorPort;
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey CurveProgressViewModel_CancelNotPossibleInformation_Header {
                get {
                    return _CurveProgressViewModel_CancelNotPossibleInformation_Header;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey CurveProgressViewModel_CancelNotPossibleInformation_Text_msg {
                get {
                    return _CurveProgressViewModel_CancelNotPossibleInformation_Text_msg;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey CurveProgressViewModel_CancelProcessConfirmation_Header {
                get {
                    return _CurveProgressViewModel_CancelProcessConfirmation_Header;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey CurveProgressViewModel_CancelProcessConfirmation_Text {
                get {
                    return _CurveProgressViewModel_CancelProcessConfirmation_Text;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ExperimentSummary_RunWithoutStandard_msg {
                get {
                    return _ExperimentSummary_RunWithoutStandard_msg;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ExperimentSummaryView_CommentDisabled_msg {
                get {
                    return _ExperimentSummaryView_CommentDisabled_msg;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunViewModel_EmptyPassword {
                get {
                    return _FinishRunViewModel_EmptyPassword;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey InstrumentStateChanged {
                get {
                    return _InstrumentStateChanged;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessDispatcher_PendingReleases_ApplicationCannotShutdown {
                get {
                    return _ProcessDispatcher_PendingReleases_ApplicationCannotShutdown;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey RGQLoggerAdapter_LogFormat {
                get {
                    return _RGQLoggerAdapter_LogFormat;
                }
            }
            
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey RunModule_SimulatorPort {
                get {
                    return _RunModule_SimulatorPort;
                }
            }
            
            static MessageKeys() {
                _CurveProgressViewModel_CancelNotPossibleInformation_Header = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(Messages.ResourceManager, "CurveProgressViewModel_CancelNotPossibleInformation_Header", 890000);
                _CurveProgressViewModel_CancelNotPossibleInformation_Text_msg = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(Messages.ResourceManager, "CurveProgressViewModel_CancelNotPossibleInformation_Text_msg", 890001);
                _CurveProgressViewModel_CancelProcessConfirmation_Header = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(Messages.ResourceManager, "CurveProgressViewModel_CancelProcessConfirmation_Header", 890002);
                _CurveProgressViewModel_CancelProcessConfirmation_Text = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(Messages.ResourceManager, "CurveProgressViewModel_CancelProcessConfirmation_Text", 890003);
                _ExperimentSummary_RunWithoutStandard_msg = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(Messages.ResourceManager, "ExperimentSummary_RunWithoutStandard_msg", 890005);
                _ExperimentSummaryView_CommentDisabled_msg = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(Messages.ResourceManager, "ExperimentSummaryView_CommentDisabled_msg", 890004);
                _FinishRunViewModel_EmptyPassword = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(Messages.ResourceManager, "FinishRunViewModel_EmptyPassword", 890009);
                _InstrumentStateChanged = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(Messages.ResourceManager, "InstrumentStateChanged", 890008);
                _ProcessDispatcher_PendingReleases_ApplicationCannotShutdown = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(Messages.ResourceManager, "ProcessDispatcher_PendingReleases_ApplicationCannotShutdown", 890006);
                _RGQLoggerAdapter_LogFormat = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(Messages.ResourceManager, "RGQLoggerAdapter_LogFormat", 890010);
                _RunModule_SimulatorPort = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(Messages.ResourceManager, "RunModule_SimulatorPort", 890007);
            }
        }
    }
}
