namespace Ident.Run.Resources
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "2.6.0.0"), System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    public class Labels
    {
        private static global::System.Resources.ResourceManager _resourceManager;
        private static global::System.Globalization.CultureInfo _resourceCulture;
        private static object _internalSyncObject;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public Labels()
        {
        }

        public static object InternalSyncObject
        {
            get
            {
                if (_internalSyncObject == null)
                {
                    System.Threading.Interlocked.CompareExchange(ref _internalSyncObject, new object(), null);
                }

                return _internalSyncObject;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(_resourceManager, null))
                {
                    System.Threading.Monitor.Enter(InternalSyncObject);

                    try
                    {
                        if (object.ReferenceEquals(_resourceManager, null))
                        {
                            System.Threading.Interlocked.Exchange(ref _resourceManager, new global::System.Resources.ResourceManager("Ident.Run.Resources.Labels", typeof(Labels).Assembly));
                        }
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(InternalSyncObject);
                    }
                }

                return _resourceManager;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return _resourceCulture;
            }
            set
            {
                _resourceCulture = value;
            }
        }

        public static string col_TubeListView_AssayProfileName
        {
            get
            {
                return ResourceManager.GetString("col_TubeListView_AssayProfileName", _resourceCulture);
            }
        }

        public static string col_TubeListView_SampleId
        {
            get
            {
                return ResourceManager.GetString("col_TubeListView_SampleId", _resourceCulture);
            }
        }

        public static string col_TubeListView_SampleType
        {
            get
            {
                return ResourceManager.GetString("col_TubeListView_SampleType", _resourceCulture);
            }
        }

        public static string col_TubeListView_TubePosition
        {
            get
            {
                return ResourceManager.GetString("col_TubeListView_TubePosition", _resourceCulture);
            }
        }

        public static string ConnectedCyclerManagement_InstrumentInitializationFailed_ErrorDlg_Caption
        {
            get
            {
                return ResourceManager.GetString("ConnectedCyclerManagement_InstrumentInitializationFailed_ErrorDlg_Caption", _resourceCulture);
            }
        }

        public static string CurveProgressView_AnalyzeTestResult_btn
        {
            get
            {
                return ResourceManager.GetString("CurveProgressView_AnalyzeTestResult_btn", _resourceCulture);
            }
        }

        public static string CurveProgressView_ReleaseCycler_btn
        {
            get
            {
                return ResourceManager.GetString("CurveProgressView_ReleaseCycler_btn", _resourceCulture);
            }
        }

        public static string CurveProgressView_StopProgress_btn
        {
            get
            {
                return ResourceManager.GetString("CurveProgressView_StopProgress_btn", _resourceCulture);
            }
        }

        public static string CyclerPreviewViewModel_DisplayName
        {
            get
            {
                return ResourceManager.GetString("CyclerPreviewViewModel_DisplayName", _resourceCulture);
            }
        }

        public static string ExperimentRunProgressView_Analyzing_lbl
        {
            get
            {
                return ResourceManager.GetString("ExperimentRunProgressView_Analyzing_lbl", _resourceCulture);
            }
        }

        public static string ExperimentRunProgressView_Ready_lbl
        {
            get
            {
                return ResourceManager.GetString("ExperimentRunProgressView_Ready_lbl", _resourceCulture);
            }
        }

        public static string ExperimentRunProgressView_RemainingTime_lbl
        {
            get
            {
                return ResourceManager.GetString("ExperimentRunProgressView_RemainingTime_lbl", _resourceCulture);
            }
        }

        public static string FinishRunView_Cancel_btn
        {
            get
            {
                return ResourceManager.GetString("FinishRunView_Cancel_btn", _resourceCulture);
            }
        }

        public static string FinishRunView_CapsLockOn_lbl
        {
            get
            {
                return ResourceManager.GetString("FinishRunView_CapsLockOn_lbl", _resourceCulture);
            }
        }

        public static string FinishRunView_Comment_lbl
        {
            get
            {
                return ResourceManager.GetString("FinishRunView_Comment_lbl", _resourceCulture);
            }
        }

        public static string FinishRunView_DialogCaption_lbl
        {
            get
            {
                return ResourceManager.GetString("FinishRunView_DialogCaption_lbl", _resourceCulture);
            }
        }

        public static string FinishRunView_Errors_lbl
        {
            get
            {
                return ResourceManager.GetString("FinishRunView_Errors_lbl", _resourceCulture);
            }
        }

        public static string FinishRunView_ExperimentName_lbl
        {
            get
            {
                return ResourceManager.GetString("FinishRunView_ExperimentName_lbl", _resourceCulture);
            }
        }

        public static string FinishRunView_Name_lbl
        {
            get
            {
                return ResourceManager.GetString("FinishRunView_Name_lbl", _resourceCulture);
            }
        }

        public static string FinishRunView_Password_lbl
        {
            get
            {
                return ResourceManager.GetString("FinishRunView_Password_lbl", _resourceCulture);
            }
        }

        public static string FinishRunView_Position_lbl
        {
            get
            {
                return ResourceManager.GetString("FinishRunView_Position_lbl", _resourceCulture);
            }
        }

        public static string FinishRunView_Release_btn
        {
            get
            {
                return ResourceManager.GetString("FinishRunView_Release_btn", _resourceCulture);
            }
        }

        public static string FinishRunView_ReleaseAndApproval_btn
        {
            get
            {
                return ResourceManager.GetString("FinishRunView_ReleaseAndApproval_btn", _resourceCulture);
            }
        }

        public static string FinishRunView_RunStatus_lbl
        {
            get
            {
                return ResourceManager.GetString("FinishRunView_RunStatus_lbl", _resourceCulture);
            }
        }

        public static string FinishRunView_Warnings_lbl
        {
            get
            {
                return ResourceManager.GetString("FinishRunView_Warnings_lbl", _resourceCulture);
            }
        }

        public static string IdleCycler_Headline_lbl
        {
            get
            {
                return ResourceManager.GetString("IdleCycler_Headline_lbl", _resourceCulture);
            }
        }

        public static string IdleCycler_Text_lbl
        {
            get
            {
                return ResourceManager.GetString("IdleCycler_Text_lbl", _resourceCulture);
            }
        }

        public static string lbl_CurveView_AcqusitionComboboxPrefix
        {
            get
            {
                return ResourceManager.GetString("lbl_CurveView_AcqusitionComboboxPrefix", _resourceCulture);
            }
        }

        public static string lbl_CurveView_AutoScaleTooltip
        {
            get
            {
                return ResourceManager.GetString("lbl_CurveView_AutoScaleTooltip", _resourceCulture);
            }
        }

        public static string lbl_CurveView_Axis_PositionMarkerSuffix
        {
            get
            {
                return ResourceManager.GetString("lbl_CurveView_Axis_PositionMarkerSuffix", _resourceCulture);
            }
        }

        public static string lbl_CurveView_Axis_PositionMarkerSuffixOff
        {
            get
            {
                return ResourceManager.GetString("lbl_CurveView_Axis_PositionMarkerSuffixOff", _resourceCulture);
            }
        }

        public static string lbl_CurveView_ResetZoomButton
        {
            get
            {
                return ResourceManager.GetString("lbl_CurveView_ResetZoomButton", _resourceCulture);
            }
        }

        public static string lbl_CurveView_Submenu_Cancel
        {
            get
            {
                return ResourceManager.GetString("lbl_CurveView_Submenu_Cancel", _resourceCulture);
            }
        }

        public static string lbl_CurveView_Submenu_Deselect
        {
            get
            {
                return ResourceManager.GetString("lbl_CurveView_Submenu_Deselect", _resourceCulture);
            }
        }

        public static string lbl_CurveView_Submenu_Select
        {
            get
            {
                return ResourceManager.GetString("lbl_CurveView_Submenu_Select", _resourceCulture);
            }
        }

        public static string lbl_CurveView_Submenu_Zoom
        {
            get
            {
                return ResourceManager.GetString("lbl_CurveView_Submenu_Zoom", _resourceCulture);
            }
        }

        public static string lbl_CurveView_Title
        {
            get
            {
                return ResourceManager.GetString("lbl_CurveView_Title", _resourceCulture);
            }
        }

        public static string lbl_CurveView_XAxis_Cycles
        {
            get
            {
                return ResourceManager.GetString("lbl_CurveView_XAxis_Cycles", _resourceCulture);
            }
        }

        public static string lbl_CurveView_XAxis_Degrees
        {
            get
            {
                return ResourceManager.GetString("lbl_CurveView_XAxis_Degrees", _resourceCulture);
            }
        }

        public static string lbl_CurveView_YAxis
        {
            get
            {
                return ResourceManager.GetString("lbl_CurveView_YAxis", _resourceCulture);
            }
        }

        public static string lbl_CurveView_Zoom100Tooltip
        {
            get
            {
                return ResourceManager.GetString("lbl_CurveView_Zoom100Tooltip", _resourceCulture);
            }
        }

        public static string lbl_CurveView_ZoomButtonsPrefix
        {
            get
            {
                return ResourceManager.GetString("lbl_CurveView_ZoomButtonsPrefix", _resourceCulture);
            }
        }

        public static string lbl_CurveView_ZoomFactorSuffix
        {
            get
            {
                return ResourceManager.GetString("lbl_CurveView_ZoomFactorSuffix", _resourceCulture);
            }
        }

        public static string lbl_CurveView_ZoomFactorX
        {
            get
            {
                return ResourceManager.GetString("lbl_CurveView_ZoomFactorX", _resourceCulture);
            }
        }

        public static string lbl_CurveView_ZoomFactorY
        {
            get
            {
                return ResourceManager.GetString("lbl_CurveView_ZoomFactorY", _resourceCulture);
            }
        }

        public static string lbl_ExperimentInfoView_Comment
        {
            get
            {
                return ResourceManager.GetString("lbl_ExperimentInfoView_Comment", _resourceCulture);
            }
        }

        public static string lbl_ExperimentInfoView_Cycler
        {
            get
            {
                return ResourceManager.GetString("lbl_ExperimentInfoView_Cycler", _resourceCulture);
            }
        }

        public static string lbl_ExperimentInfoView_Experiment
        {
            get
            {
                return ResourceManager.GetString("lbl_ExperimentInfoView_Experiment", _resourceCulture);
            }
        }

        public static string lbl_ExperimentInfoView_Operator
        {
            get
            {
                return ResourceManager.GetString("lbl_ExperimentInfoView_Operator", _resourceCulture);
            }
        }

        public static string lbl_ProcessStartTime
        {
            get
            {
                return ResourceManager.GetString("lbl_ProcessStartTime", _resourceCulture);
            }
        }

        public static string lbl_TubeListView_SampleInformation
        {
            get
            {
                return ResourceManager.GetString("lbl_TubeListView_SampleInformation", _resourceCulture);
            }
        }

        public static string lbl_TubeListView_TubeEmpty
        {
            get
            {
                return ResourceManager.GetString("lbl_TubeListView_TubeEmpty", _resourceCulture);
            }
        }

        public static string ProcessErrorDialog_Title
        {
            get
            {
                return ResourceManager.GetString("ProcessErrorDialog_Title", _resourceCulture);
            }
        }

        public static string ProcessErrorDialog_UnknownProcessError_Body
        {
            get
            {
                return ResourceManager.GetString("ProcessErrorDialog_UnknownProcessError_Body", _resourceCulture);
            }
        }

        public static string ReleaseCyclerView_CancelReleaseButton_btn
        {
            get
            {
                return ResourceManager.GetString("ReleaseCyclerView_CancelReleaseButton_btn", _resourceCulture);
            }
        }

        public static string ReleaseCyclerView_CyclerInfoCyclerName_lbl
        {
            get
            {
                return ResourceManager.GetString("ReleaseCyclerView_CyclerInfoCyclerName_lbl", _resourceCulture);
            }
        }

        public static string ReleaseCyclerView_CyclerInfoCyclerSerialNumber_lbl
        {
            get
            {
                return ResourceManager.GetString("ReleaseCyclerView_CyclerInfoCyclerSerialNumber_lbl", _resourceCulture);
            }
        }

        public static string ReleaseCyclerView_CyclerInfoHeader_lbl
        {
            get
            {
                return ResourceManager.GetString("ReleaseCyclerView_CyclerInfoHeader_lbl", _resourceCulture);
            }
        }

        public static string ReleaseCyclerView_DialogHeader_lbl
        {
            get
            {
                return ResourceManager.GetString("ReleaseCyclerView_DialogHeader_lbl", _resourceCulture);
            }
        }

        public static string ReleaseCyclerView_ExperimentComment_lbl
        {
            get
            {
                return ResourceManager.GetString("ReleaseCyclerView_ExperimentComment_lbl", _resourceCulture);
            }
        }

        public static string ReleaseCyclerView_ExperimentErrors_lbl
        {
            get
            {
                return ResourceManager.GetString("ReleaseCyclerView_ExperimentErrors_lbl", _resourceCulture);
            }
        }

        public static string ReleaseCyclerView_ExperimentInfoAssaysList_lbl
        {
            get
            {
                return ResourceManager.GetString("ReleaseCyclerView_ExperimentInfoAssaysList_lbl", _resourceCulture);
            }
        }

        public static string ReleaseCyclerView_ExperimentInfoExperimentName_lbl
        {
            get
            {
                return ResourceManager.GetString("ReleaseCyclerView_ExperimentInfoExperimentName_lbl", _resourceCulture);
            }
        }

        public static string ReleaseCyclerView_ExperimentInfoFinishTime_lbl
        {
            get
            {
                return ResourceManager.GetString("ReleaseCyclerView_ExperimentInfoFinishTime_lbl", _resourceCulture);
            }
        }

        public static string ReleaseCyclerView_ExperimentInfoHeader_lbl
        {
            get
            {
                return ResourceManager.GetString("ReleaseCyclerView_ExperimentInfoHeader_lbl", _resourceCulture);
            }
        }

        public static string ReleaseCyclerView_ExperimentInfoOperator_lbl
        {
            get
            {
                return ResourceManager.GetString("ReleaseCyclerView_ExperimentInfoOperator_lbl", _resourceCulture);
            }
        }

        public static string ReleaseCyclerView_ExperimentInfoStartTime_lbl
        {
            get
            {
                return ResourceManager.GetString("ReleaseCyclerView_ExperimentInfoStartTime_lbl", _resourceCulture);
            }
        }

        public static string ReleaseCyclerView_ExperimentRunStatus_lbl
        {
            get
            {
                return ResourceManager.GetString("ReleaseCyclerView_ExperimentRunStatus_lbl", _resourceCulture);
            }
        }

        public static string ReleaseCyclerView_ExperimentWarnings_lbl
        {
            get
            {
                return ResourceManager.GetString("ReleaseCyclerView_ExperimentWarnings_lbl", _resourceCulture);
            }
        }

        public static string ReleaseCyclerView_ReleaseAndApproveButton_btn
        {
            get
            {
                return ResourceManager.GetString("ReleaseCyclerView_ReleaseAndApproveButton_btn", _resourceCulture);
            }
        }

        public static string ReleaseCyclerView_ReleaseButton_btn
        {
            get
            {
                return ResourceManager.GetString("ReleaseCyclerView_ReleaseButton_btn", _resourceCulture);
            }
        }

        #region Nested type: ResourceNames

        public class ResourceNames
        {
            #region Constants

            public const string col_TubeListView_AssayProfileName = "col_TubeListView_AssayProfileName";
            public const string col_TubeListView_SampleId = "col_TubeListView_SampleId";
            public const string col_TubeListView_SampleType = "col_TubeListView_SampleType";
            public const string col_TubeListView_TubePosition = "col_TubeListView_TubePosition";
            public const string ConnectedCyclerManagement_InstrumentInitializationFailed_ErrorDlg_Caption = "ConnectedCyclerManagement_InstrumentInitializationFailed_ErrorDlg_Caption";
            public const string CurveProgressView_AnalyzeTestResult_btn = "CurveProgressView_AnalyzeTestResult_btn";
            public const string CurveProgressView_ReleaseCycler_btn = "CurveProgressView_ReleaseCycler_btn";
            public const string CurveProgressView_StopProgress_btn = "CurveProgressView_StopProgress_btn";
            public const string CyclerPreviewViewModel_DisplayName = "CyclerPreviewViewModel_DisplayName";
            public const string ExperimentRunProgressView_Analyzing_lbl = "ExperimentRunProgressView_Analyzing_lbl";
            public const string ExperimentRunProgressView_Ready_lbl = "ExperimentRunProgressView_Ready_lbl";
            public const string ExperimentRunProgressView_RemainingTime_lbl = "ExperimentRunProgressView_RemainingTime_lbl";
            public const string FinishRunView_Cancel_btn = "FinishRunView_Cancel_btn";
            public const string FinishRunView_CapsLockOn_lbl = "FinishRunView_CapsLockOn_lbl";
            public const string FinishRunView_Comment_lbl = "FinishRunView_Comment_lbl";
            public const string FinishRunView_DialogCaption_lbl = "FinishRunView_DialogCaption_lbl";
            public const string FinishRunView_Errors_lbl = "FinishRunView_Errors_lbl";
            public const string FinishRunView_ExperimentName_lbl = "FinishRunView_ExperimentName_lbl";
            public const string FinishRunView_Name_lbl = "FinishRunView_Name_lbl";
            public const string FinishRunView_Password_lbl = "FinishRunView_Password_lbl";
            public const string FinishRunView_Position_lbl = "FinishRunView_Position_lbl";
            public const string FinishRunView_Release_btn = "FinishRunView_Release_btn";
            public const string FinishRunView_ReleaseAndApproval_btn = "FinishRunView_ReleaseAndApproval_btn";
            public const string FinishRunView_RunStatus_lbl = "FinishRunView_RunStatus_lbl";
            public const string FinishRunView_Warnings_lbl = "FinishRunView_Warnings_lbl";
            public const string IdleCycler_Headline_lbl = "IdleCycler_Headline_lbl";
            public const string IdleCycler_Text_lbl = "IdleCycler_Text_lbl";
            public const string lbl_CurveView_AcqusitionComboboxPrefix = "lbl_CurveView_AcqusitionComboboxPrefix";
            public const string lbl_CurveView_AutoScaleTooltip = "lbl_CurveView_AutoScaleTooltip";
            public const string lbl_CurveView_Axis_PositionMarkerSuffix = "lbl_CurveView_Axis_PositionMarkerSuffix";
            public const string lbl_CurveView_Axis_PositionMarkerSuffixOff = "lbl_CurveView_Axis_PositionMarkerSuffixOff";
            public const string lbl_CurveView_ResetZoomButton = "lbl_CurveView_ResetZoomButton";
            public const string lbl_CurveView_Submenu_Cancel = "lbl_CurveView_Submenu_Cancel";
            public const string lbl_CurveView_Submenu_Deselect = "lbl_CurveView_Submenu_Deselect";
            public const string lbl_CurveView_Submenu_Select = "lbl_CurveView_Submenu_Select";
            public const string lbl_CurveView_Submenu_Zoom = "lbl_CurveView_Submenu_Zoom";
            public const string lbl_CurveView_Title = "lbl_CurveView_Title";
            public const string lbl_CurveView_XAxis_Cycles = "lbl_CurveView_XAxis_Cycles";
            public const string lbl_CurveView_XAxis_Degrees = "lbl_CurveView_XAxis_Degrees";
            public const string lbl_CurveView_YAxis = "lbl_CurveView_YAxis";
            public const string lbl_CurveView_Zoom100Tooltip = "lbl_CurveView_Zoom100Tooltip";
            public const string lbl_CurveView_ZoomButtonsPrefix = "lbl_CurveView_ZoomButtonsPrefix";
            public const string lbl_CurveView_ZoomFactorSuffix = "lbl_CurveView_ZoomFactorSuffix";
            public const string lbl_CurveView_ZoomFactorX = "lbl_CurveView_ZoomFactorX";
            public const string lbl_CurveView_ZoomFactorY = "lbl_CurveView_ZoomFactorY";
            public const string lbl_ExperimentInfoView_Comment = "lbl_ExperimentInfoView_Comment";
            public const string lbl_ExperimentInfoView_Cycler = "lbl_ExperimentInfoView_Cycler";
            public const string lbl_ExperimentInfoView_Experiment = "lbl_ExperimentInfoView_Experiment";
            public const string lbl_ExperimentInfoView_Operator = "lbl_ExperimentInfoView_Operator";
            public const string lbl_ProcessStartTime = "lbl_ProcessStartTime";
            public const string lbl_TubeListView_SampleInformation = "lbl_TubeListView_SampleInformation";
            public const string lbl_TubeListView_TubeEmpty = "lbl_TubeListView_TubeEmpty";
            public const string ProcessErrorDialog_Title = "ProcessErrorDialog_Title";
            public const string ProcessErrorDialog_UnknownProcessError_Body = "ProcessErrorDialog_UnknownProcessError_Body";
            public const string ReleaseCyclerView_CancelReleaseButton_btn = "ReleaseCyclerView_CancelReleaseButton_btn";
            public const string ReleaseCyclerView_CyclerInfoCyclerName_lbl = "ReleaseCyclerView_CyclerInfoCyclerName_lbl";
            public const string ReleaseCyclerView_CyclerInfoCyclerSerialNumber_lbl = "ReleaseCyclerView_CyclerInfoCyclerSerialNumber_lbl";
            public const string ReleaseCyclerView_CyclerInfoHeader_lbl = "ReleaseCyclerView_CyclerInfoHeader_lbl";
            public const string ReleaseCyclerView_DialogHeader_lbl = "ReleaseCyclerView_DialogHeader_lbl";
            public const string ReleaseCyclerView_ExperimentComment_lbl = "ReleaseCyclerView_ExperimentComment_lbl";
            public const string ReleaseCyclerView_ExperimentErrors_lbl = "ReleaseCyclerView_ExperimentErrors_lbl";
            public const string ReleaseCyclerView_ExperimentInfoAssaysList_lbl = "ReleaseCyclerView_ExperimentInfoAssaysList_lbl";
            public const string ReleaseCyclerView_ExperimentInfoExperimentName_lbl = "ReleaseCyclerView_ExperimentInfoExperimentName_lbl";
            public const string ReleaseCyclerView_ExperimentInfoFinishTime_lbl = "ReleaseCyclerView_ExperimentInfoFinishTime_lbl";
            public const string ReleaseCyclerView_ExperimentInfoHeader_lbl = "ReleaseCyclerView_ExperimentInfoHeader_lbl";
            public const string ReleaseCyclerView_ExperimentInfoOperator_lbl = "ReleaseCyclerView_ExperimentInfoOperator_lbl";
            public const string ReleaseCyclerView_ExperimentInfoStartTime_lbl = "ReleaseCyclerView_ExperimentInfoStartTime_lbl";
            public const string ReleaseCyclerView_ExperimentRunStatus_lbl = "ReleaseCyclerView_ExperimentRunStatus_lbl";
            public const string ReleaseCyclerView_ExperimentWarnings_lbl = "ReleaseCyclerView_ExperimentWarnings_lbl";
            public const string ReleaseCyclerView_ReleaseAndApproveButton_btn = "ReleaseCyclerView_ReleaseAndApproveButton_btn";
            public const string ReleaseCyclerView_ReleaseButton_btn = "ReleaseCyclerView_ReleaseButton_btn";

            #endregion
        }

        #endregion

        #region Nested type: MessageKeys

        public class MessageKeys
        {
            #region Static Fields

            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _col_TubeListView_AssayProfileName;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _col_TubeListView_SampleId;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _col_TubeListView_SampleType;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _col_TubeListView_TubePosition;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ConnectedCyclerManagement_InstrumentInitializationFailed_ErrorDlg_Caption;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _CurveProgressView_AnalyzeTestResult_btn;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _CurveProgressView_ReleaseCycler_btn;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _CurveProgressView_StopProgress_btn;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ExperimentRunProgressView_Analyzing_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ExperimentRunProgressView_Ready_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ExperimentRunProgressView_RemainingTime_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _FinishRunView_Cancel_btn;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _FinishRunView_CapsLockOn_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _FinishRunView_Comment_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _FinishRunView_DialogCaption_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _FinishRunView_Errors_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _FinishRunView_ExperimentName_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _FinishRunView_Name_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _FinishRunView_Password_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _FinishRunView_Position_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _FinishRunView_Release_btn;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _FinishRunView_ReleaseAndApproval_btn;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _FinishRunView_RunStatus_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _FinishRunView_Warnings_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _IdleCycler_Headline_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _IdleCycler_Text_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_CurveView_AcqusitionComboboxPrefix;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_CurveView_AutoScaleTooltip;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_CurveView_Axis_PositionMarkerSuffix;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_CurveView_Axis_PositionMarkerSuffixOff;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_CurveView_ResetZoomButton;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_CurveView_Submenu_Cancel;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_CurveView_Submenu_Deselect;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_CurveView_Submenu_Select;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_CurveView_Submenu_Zoom;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_CurveView_Title;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_CurveView_XAxis_Cycles;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_CurveView_XAxis_Degrees;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_CurveView_YAxis;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_CurveView_Zoom100Tooltip;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_CurveView_ZoomButtonsPrefix;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_CurveView_ZoomFactorSuffix;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_CurveView_ZoomFactorX;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_CurveView_ZoomFactorY;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_ExperimentInfoView_Comment;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_ExperimentInfoView_Cycler;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_ExperimentInfoView_Experiment;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_ExperimentInfoView_Operator;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_ProcessStartTime;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_TubeListView_SampleInformation;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_TubeListView_TubeEmpty;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ProcessErrorDialog_Title;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ProcessErrorDialog_UnknownProcessError_Body;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ReleaseCyclerView_CancelReleaseButton_btn;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ReleaseCyclerView_CyclerInfoCyclerName_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ReleaseCyclerView_CyclerInfoCyclerSerialNumber_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ReleaseCyclerView_CyclerInfoHeader_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ReleaseCyclerView_DialogHeader_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ReleaseCyclerView_ExperimentComment_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ReleaseCyclerView_ExperimentErrors_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ReleaseCyclerView_ExperimentInfoAssaysList_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ReleaseCyclerView_ExperimentInfoExperimentName_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ReleaseCyclerView_ExperimentInfoFinishTime_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ReleaseCyclerView_ExperimentInfoHeader_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ReleaseCyclerView_ExperimentInfoOperator_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ReleaseCyclerView_ExperimentInfoStartTime_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ReleaseCyclerView_ExperimentRunStatus_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ReleaseCyclerView_ExperimentWarnings_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ReleaseCyclerView_ReleaseAndApproveButton_btn;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ReleaseCyclerView_ReleaseButton_btn;

            #endregion

            #region Constructors

            static MessageKeys()
            {
                _col_TubeListView_AssayProfileName = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "col_TubeListView_AssayProfileName", 410005);
                _col_TubeListView_SampleId = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "col_TubeListView_SampleId", 410006);
                _col_TubeListView_SampleType = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "col_TubeListView_SampleType", 410008);
                _col_TubeListView_TubePosition = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "col_TubeListView_TubePosition", 410009);
                _ConnectedCyclerManagement_InstrumentInitializationFailed_ErrorDlg_Caption = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ConnectedCyclerManagement_InstrumentInitializationFailed_ErrorDlg_Caption", 410052);
                _CurveProgressView_AnalyzeTestResult_btn = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "CurveProgressView_AnalyzeTestResult_btn", 410010);
                _CurveProgressView_ReleaseCycler_btn = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "CurveProgressView_ReleaseCycler_btn", 410011);
                _CurveProgressView_StopProgress_btn = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "CurveProgressView_StopProgress_btn", 410012);
                _ExperimentRunProgressView_Analyzing_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ExperimentRunProgressView_Analyzing_lbl", 410053);
                _ExperimentRunProgressView_Ready_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ExperimentRunProgressView_Ready_lbl", 410054);
                _ExperimentRunProgressView_RemainingTime_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ExperimentRunProgressView_RemainingTime_lbl", 410004);
                _FinishRunView_Cancel_btn = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "FinishRunView_Cancel_btn", 410066);
                _FinishRunView_CapsLockOn_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "FinishRunView_CapsLockOn_lbl", 410064);
                _FinishRunView_Comment_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "FinishRunView_Comment_lbl", 410062);
                _FinishRunView_DialogCaption_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "FinishRunView_DialogCaption_lbl", 410057);
                _FinishRunView_Errors_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "FinishRunView_Errors_lbl", 410068);
                _FinishRunView_ExperimentName_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "FinishRunView_ExperimentName_lbl", 410061);
                _FinishRunView_Name_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "FinishRunView_Name_lbl", 410059);
                _FinishRunView_Password_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "FinishRunView_Password_lbl", 410063);
                _FinishRunView_Position_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "FinishRunView_Position_lbl", 410058);
                _FinishRunView_Release_btn = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "FinishRunView_Release_btn", 410065);
                _FinishRunView_ReleaseAndApproval_btn = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "FinishRunView_ReleaseAndApproval_btn", 410067);
                _FinishRunView_RunStatus_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "FinishRunView_RunStatus_lbl", 410060);
                _FinishRunView_Warnings_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "FinishRunView_Warnings_lbl", 410069);
                _IdleCycler_Headline_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "IdleCycler_Headline_lbl", 410045);
                _IdleCycler_Text_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "IdleCycler_Text_lbl", 410046);
                _lbl_CurveView_AcqusitionComboboxPrefix = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_CurveView_AcqusitionComboboxPrefix", 410018);
                _lbl_CurveView_AutoScaleTooltip = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_CurveView_AutoScaleTooltip", 410055);
                _lbl_CurveView_Axis_PositionMarkerSuffix = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_CurveView_Axis_PositionMarkerSuffix", 410024);
                _lbl_CurveView_Axis_PositionMarkerSuffixOff = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_CurveView_Axis_PositionMarkerSuffixOff", 410025);
                _lbl_CurveView_ResetZoomButton = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_CurveView_ResetZoomButton", 410019);
                _lbl_CurveView_Submenu_Cancel = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_CurveView_Submenu_Cancel", 410014);
                _lbl_CurveView_Submenu_Deselect = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_CurveView_Submenu_Deselect", 410015);
                _lbl_CurveView_Submenu_Select = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_CurveView_Submenu_Select", 410016);
                _lbl_CurveView_Submenu_Zoom = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_CurveView_Submenu_Zoom", 410017);
                _lbl_CurveView_Title = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_CurveView_Title", 410020);
                _lbl_CurveView_XAxis_Cycles = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_CurveView_XAxis_Cycles", 410021);
                _lbl_CurveView_XAxis_Degrees = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_CurveView_XAxis_Degrees", 410030);
                _lbl_CurveView_YAxis = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_CurveView_YAxis", 410022);
                _lbl_CurveView_Zoom100Tooltip = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_CurveView_Zoom100Tooltip", 410056);
                _lbl_CurveView_ZoomButtonsPrefix = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_CurveView_ZoomButtonsPrefix", 410023);
                _lbl_CurveView_ZoomFactorSuffix = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_CurveView_ZoomFactorSuffix", 410029);
                _lbl_CurveView_ZoomFactorX = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_CurveView_ZoomFactorX", 410026);
                _lbl_CurveView_ZoomFactorY = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_CurveView_ZoomFactorY", 410027);
                _lbl_ExperimentInfoView_Comment = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_ExperimentInfoView_Comment", 410000);
                _lbl_ExperimentInfoView_Cycler = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_ExperimentInfoView_Cycler", 410001);
                _lbl_ExperimentInfoView_Experiment = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_ExperimentInfoView_Experiment", 410002);
                _lbl_ExperimentInfoView_Operator = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_ExperimentInfoView_Operator", 410003);
                _lbl_ProcessStartTime = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_ProcessStartTime", 410013);
                _lbl_TubeListView_SampleInformation = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_TubeListView_SampleInformation", 410007);
                _lbl_TubeListView_TubeEmpty = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "lbl_TubeListView_TubeEmpty", 410028);
                _ProcessErrorDialog_Title = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ProcessErrorDialog_Title", 410050);
                _ProcessErrorDialog_UnknownProcessError_Body = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ProcessErrorDialog_UnknownProcessError_Body", 410051);
                _ReleaseCyclerView_CancelReleaseButton_btn = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ReleaseCyclerView_CancelReleaseButton_btn", 410031);
                _ReleaseCyclerView_CyclerInfoCyclerName_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ReleaseCyclerView_CyclerInfoCyclerName_lbl", 410032);
                _ReleaseCyclerView_CyclerInfoCyclerSerialNumber_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ReleaseCyclerView_CyclerInfoCyclerSerialNumber_lbl", 410033);
                _ReleaseCyclerView_CyclerInfoHeader_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ReleaseCyclerView_CyclerInfoHeader_lbl", 410034);
                _ReleaseCyclerView_DialogHeader_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ReleaseCyclerView_DialogHeader_lbl", 410035);
                _ReleaseCyclerView_ExperimentComment_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ReleaseCyclerView_ExperimentComment_lbl", 410036);
                _ReleaseCyclerView_ExperimentErrors_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ReleaseCyclerView_ExperimentErrors_lbl", 410047);
                _ReleaseCyclerView_ExperimentInfoAssaysList_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ReleaseCyclerView_ExperimentInfoAssaysList_lbl", 410037);
                _ReleaseCyclerView_ExperimentInfoExperimentName_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ReleaseCyclerView_ExperimentInfoExperimentName_lbl", 410038);
                _ReleaseCyclerView_ExperimentInfoFinishTime_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ReleaseCyclerView_ExperimentInfoFinishTime_lbl", 410039);
                _ReleaseCyclerView_ExperimentInfoHeader_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ReleaseCyclerView_ExperimentInfoHeader_lbl", 410040);
                _ReleaseCyclerView_ExperimentInfoOperator_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ReleaseCyclerView_ExperimentInfoOperator_lbl", 410041);
                _ReleaseCyclerView_ExperimentInfoStartTime_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ReleaseCyclerView_ExperimentInfoStartTime_lbl", 410042);
                _ReleaseCyclerView_ExperimentRunStatus_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ReleaseCyclerView_ExperimentRunStatus_lbl", 410048);
                _ReleaseCyclerView_ExperimentWarnings_lbl = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ReleaseCyclerView_ExperimentWarnings_lbl", 410049);
                _ReleaseCyclerView_ReleaseAndApproveButton_btn = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ReleaseCyclerView_ReleaseAndApproveButton_btn", 410043);
                _ReleaseCyclerView_ReleaseButton_btn = new Ralsatra.ApplicationFramework.Internationalization.MessageKey(Labels.ResourceManager, "ReleaseCyclerView_ReleaseButton_btn", 410044);
            }

            #endregion

            #region Static Properties

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey col_TubeListView_AssayProfileName
            {
                get
                {
                    return _col_TubeListView_AssayProfileName;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey col_TubeListView_SampleId
            {
                get
                {
                    return _col_TubeListView_SampleId;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey col_TubeListView_SampleType
            {
                get
                {
                    return _col_TubeListView_SampleType;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey col_TubeListView_TubePosition
            {
                get
                {
                    return _col_TubeListView_TubePosition;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ConnectedCyclerManagement_InstrumentInitializationFailed_ErrorDlg_Caption
            {
                get
                {
                    return _ConnectedCyclerManagement_InstrumentInitializationFailed_ErrorDlg_Caption;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey CurveProgressView_AnalyzeTestResult_btn
            {
                get
                {
                    return _CurveProgressView_AnalyzeTestResult_btn;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey CurveProgressView_ReleaseCycler_btn
            {
                get
                {
                    return _CurveProgressView_ReleaseCycler_btn;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey CurveProgressView_StopProgress_btn
            {
                get
                {
                    return _CurveProgressView_StopProgress_btn;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ExperimentRunProgressView_Analyzing_lbl
            {
                get
                {
                    return _ExperimentRunProgressView_Analyzing_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ExperimentRunProgressView_Ready_lbl
            {
                get
                {
                    return _ExperimentRunProgressView_Ready_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ExperimentRunProgressView_RemainingTime_lbl
            {
                get
                {
                    return _ExperimentRunProgressView_RemainingTime_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunView_Cancel_btn
            {
                get
                {
                    return _FinishRunView_Cancel_btn;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunView_CapsLockOn_lbl
            {
                get
                {
                    return _FinishRunView_CapsLockOn_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunView_Comment_lbl
            {
                get
                {
                    return _FinishRunView_Comment_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunView_DialogCaption_lbl
            {
                get
                {
                    return _FinishRunView_DialogCaption_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunView_Errors_lbl
            {
                get
                {
                    return _FinishRunView_Errors_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunView_ExperimentName_lbl
            {
                get
                {
                    return _FinishRunView_ExperimentName_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunView_Name_lbl
            {
                get
                {
                    return _FinishRunView_Name_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunView_Password_lbl
            {
                get
                {
                    return _FinishRunView_Password_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunView_Position_lbl
            {
                get
                {
                    return _FinishRunView_Position_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunView_Release_btn
            {
                get
                {
                    return _FinishRunView_Release_btn;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunView_ReleaseAndApproval_btn
            {
                get
                {
                    return _FinishRunView_ReleaseAndApproval_btn;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunView_RunStatus_lbl
            {
                get
                {
                    return _FinishRunView_RunStatus_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunView_Warnings_lbl
            {
                get
                {
                    return _FinishRunView_Warnings_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey IdleCycler_Headline_lbl
            {
                get
                {
                    return _IdleCycler_Headline_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey IdleCycler_Text_lbl
            {
                get
                {
                    return _IdleCycler_Text_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_CurveView_AcqusitionComboboxPrefix
            {
                get
                {
                    return _lbl_CurveView_AcqusitionComboboxPrefix;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_CurveView_AutoScaleTooltip
            {
                get
                {
                    return _lbl_CurveView_AutoScaleTooltip;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_CurveView_Axis_PositionMarkerSuffix
            {
                get
                {
                    return _lbl_CurveView_Axis_PositionMarkerSuffix;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_CurveView_Axis_PositionMarkerSuffixOff
            {
                get
                {
                    return _lbl_CurveView_Axis_PositionMarkerSuffixOff;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_CurveView_ResetZoomButton
            {
                get
                {
                    return _lbl_CurveView_ResetZoomButton;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_CurveView_Submenu_Cancel
            {
                get
                {
                    return _lbl_CurveView_Submenu_Cancel;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_CurveView_Submenu_Deselect
            {
                get
                {
                    return _lbl_CurveView_Submenu_Deselect;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_CurveView_Submenu_Select
            {
                get
                {
                    return _lbl_CurveView_Submenu_Select;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_CurveView_Submenu_Zoom
            {
                get
                {
                    return _lbl_CurveView_Submenu_Zoom;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_CurveView_Title
            {
                get
                {
                    return _lbl_CurveView_Title;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_CurveView_XAxis_Cycles
            {
                get
                {
                    return _lbl_CurveView_XAxis_Cycles;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_CurveView_XAxis_Degrees
            {
                get
                {
                    return _lbl_CurveView_XAxis_Degrees;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_CurveView_YAxis
            {
                get
                {
                    return _lbl_CurveView_YAxis;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_CurveView_Zoom100Tooltip
            {
                get
                {
                    return _lbl_CurveView_Zoom100Tooltip;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_CurveView_ZoomButtonsPrefix
            {
                get
                {
                    return _lbl_CurveView_ZoomButtonsPrefix;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_CurveView_ZoomFactorSuffix
            {
                get
                {
                    return _lbl_CurveView_ZoomFactorSuffix;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_CurveView_ZoomFactorX
            {
                get
                {
                    return _lbl_CurveView_ZoomFactorX;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_CurveView_ZoomFactorY
            {
                get
                {
                    return _lbl_CurveView_ZoomFactorY;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_ExperimentInfoView_Comment
            {
                get
                {
                    return _lbl_ExperimentInfoView_Comment;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_ExperimentInfoView_Cycler
            {
                get
                {
                    return _lbl_ExperimentInfoView_Cycler;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_ExperimentInfoView_Experiment
            {
                get
                {
                    return _lbl_ExperimentInfoView_Experiment;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_ExperimentInfoView_Operator
            {
                get
                {
                    return _lbl_ExperimentInfoView_Operator;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_ProcessStartTime
            {
                get
                {
                    return _lbl_ProcessStartTime;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_TubeListView_SampleInformation
            {
                get
                {
                    return _lbl_TubeListView_SampleInformation;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_TubeListView_TubeEmpty
            {
                get
                {
                    return _lbl_TubeListView_TubeEmpty;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessErrorDialog_Title
            {
                get
                {
                    return _ProcessErrorDialog_Title;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessErrorDialog_UnknownProcessError_Body
            {
                get
                {
                    return _ProcessErrorDialog_UnknownProcessError_Body;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ReleaseCyclerView_CancelReleaseButton_btn
            {
                get
                {
                    return _ReleaseCyclerView_CancelReleaseButton_btn;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ReleaseCyclerView_CyclerInfoCyclerName_lbl
            {
                get
                {
                    return _ReleaseCyclerView_CyclerInfoCyclerName_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ReleaseCyclerView_CyclerInfoCyclerSerialNumber_lbl
            {
                get
                {
                    return _ReleaseCyclerView_CyclerInfoCyclerSerialNumber_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ReleaseCyclerView_CyclerInfoHeader_lbl
            {
                get
                {
                    return _ReleaseCyclerView_CyclerInfoHeader_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ReleaseCyclerView_DialogHeader_lbl
            {
                get
                {
                    return _ReleaseCyclerView_DialogHeader_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ReleaseCyclerView_ExperimentComment_lbl
            {
                get
                {
                    return _ReleaseCyclerView_ExperimentComment_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ReleaseCyclerView_ExperimentErrors_lbl
            {
                get
                {
                    return _ReleaseCyclerView_ExperimentErrors_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ReleaseCyclerView_ExperimentInfoAssaysList_lbl
            {
                get
                {
                    return _ReleaseCyclerView_ExperimentInfoAssaysList_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ReleaseCyclerView_ExperimentInfoExperimentName_lbl
            {
                get
                {
                    return _ReleaseCyclerView_ExperimentInfoExperimentName_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ReleaseCyclerView_ExperimentInfoFinishTime_lbl
            {
                get
                {
                    return _ReleaseCyclerView_ExperimentInfoFinishTime_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ReleaseCyclerView_ExperimentInfoHeader_lbl
            {
                get
                {
                    return _ReleaseCyclerView_ExperimentInfoHeader_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ReleaseCyclerView_ExperimentInfoOperator_lbl
            {
                get
                {
                    return _ReleaseCyclerView_ExperimentInfoOperator_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ReleaseCyclerView_ExperimentInfoStartTime_lbl
            {
                get
                {
                    return _ReleaseCyclerView_ExperimentInfoStartTime_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ReleaseCyclerView_ExperimentRunStatus_lbl
            {
                get
                {
                    return _ReleaseCyclerView_ExperimentRunStatus_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ReleaseCyclerView_ExperimentWarnings_lbl
            {
                get
                {
                    return _ReleaseCyclerView_ExperimentWarnings_lbl;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ReleaseCyclerView_ReleaseAndApproveButton_btn
            {
                get
                {
                    return _ReleaseCyclerView_ReleaseAndApproveButton_btn;
                }
            }

            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ReleaseCyclerView_ReleaseButton_btn
            {
                get
                {
                    return _ReleaseCyclerView_ReleaseButton_btn;
                }
            }

            #endregion
        }

        #endregion
    }
}
