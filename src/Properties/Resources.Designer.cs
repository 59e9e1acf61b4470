namespace Ident.Run.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "2.6.0.0")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager _resourceManager;
        
        private static object _internalSyncObject;
        
        private static global::System.Globalization.CultureInfo _resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public Resources() {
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
                            global::System.Threading.Interlocked.Exchange(ref _resourceManager, new global::System.Resources.ResourceManager("Ident.Run.Properties.Resources", typeof(Resources).Assembly));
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

        public static string CyclerStatusPreviewViewTitle {
            get {
                return ResourceManager.GetString("CyclerStatusPreviewViewTitle", _resourceCulture);
            }
        }

        public static string ViewModel_PropertyName_CyclerStatusPreview_CompletedPercentage {
            get {
                return ResourceManager.GetString("ViewModel_PropertyName_CyclerStatusPreview_CompletedPercentage", _resourceCulture);
            }
        }

        public static string ViewModel_PropertyName_CyclerStatusPreview_CompletionStatusIcon {
            get {
                return ResourceManager.GetString("ViewModel_PropertyName_CyclerStatusPreview_CompletionStatusIcon", _resourceCulture);
            }
        }

        public static string ViewModel_PropertyName_CyclerStatusPreview_CyclerIcon {
            get {
                return ResourceManager.GetString("ViewModel_PropertyName_CyclerStatusPreview_CyclerIcon", _resourceCulture);
            }
        }

        public static string ViewModel_PropertyName_CyclerStatusPreview_IsCompleted {
            get {
                return ResourceManager.GetString("ViewModel_PropertyName_CyclerStatusPreview_IsCompleted", _resourceCulture);
            }
        }

        public static string ViewModel_PropertyName_CyclerStatusPreview_IsCyclerEnabled {
            get {
                return ResourceManager.GetString("ViewModel_PropertyName_CyclerStatusPreview_IsCyclerEnabled", _resourceCulture);
            }
        }

        public static string ViewModel_PropertyName_CyclerStatusPreview_IsRunning {
            get {
                return ResourceManager.GetString("ViewModel_PropertyName_CyclerStatusPreview_IsRunning", _resourceCulture);
            }
        }

        public static string ViewModel_PropertyName_CyclerStatusPreview_UnpluggedIcon {
            get {
                return ResourceManager.GetString("ViewModel_PropertyName_CyclerStatusPreview_UnpluggedIcon", _resourceCulture);
            }
        }
    }
}
