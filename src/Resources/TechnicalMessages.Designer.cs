namespace Ident.Run.Resources
{
  [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "2.6.0.0")]
  public class TechnicalMessages
  {
    private static global::System.Resources.ResourceManager _resourceManager;
    private static object _internalSyncObject;
    private static global::System.Globalization.CultureInfo _resourceCulture;


    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public TechnicalMessages()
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
        if (ReferenceEquals(_resourceManager, null))
        {
          System.Threading.Monitor.Enter(InternalSyncObject);
          try
          {
            if (ReferenceEquals(_resourceManager, null))
            {
              System.Threading.Interlocked.Exchange(ref _resourceManager, new global::System.Resources.ResourceManager("Ident.Run.Resources.TechnicalMessages", typeof(TechnicalMessages).Assembly));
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


    public static string ConnectedCyclerManagement_InstrumentSerialNumberNullOrEmpty_ArgumentException
    {
      get
      {
        return ResourceManager.GetString("ConnectedCyclerManagement_InstrumentSerialNumberNullOrEmpty_ArgumentException", _resourceCulture);
      }
    }


    public static string ConnectedCyclerManagement_InvalidSerialNumber_ArgumentException
    {
      get
      {
        return ResourceManager.GetString("ConnectedCyclerManagement_InvalidSerialNumber_ArgumentException", _resourceCulture);
      }
    }


    public static string FinishRunViewModel_OnActivate_WasNotInitializedException
    {
      get
      {
        return ResourceManager.GetString("FinishRunViewModel_OnActivate_WasNotInitializedException", _resourceCulture);
      }
    }


    public static string FinishRunViewModelName
    {
      get
      {
        return ResourceManager.GetString("FinishRunViewModelName", _resourceCulture);
      }
    }


    public static string Input_Value_Not_Valid
    {
      get
      {
        return ResourceManager.GetString("Input_Value_Not_Valid", _resourceCulture);
      }
    }


    public static string ProcessController_DatabaseError_msg
    {
      get
      {
        return ResourceManager.GetString("ProcessController_DatabaseError_msg", _resourceCulture);
      }
    }


    public static string ProcessController_ExperimentRunResult_CalibratedShoot
    {
      get
      {
        return ResourceManager.GetString("ProcessController_ExperimentRunResult_CalibratedShoot", _resourceCulture);
      }
    }


    public static string ProcessController_ExperimentRunResult_MachineVersion
    {
      get
      {
        return ResourceManager.GetString("ProcessController_ExperimentRunResult_MachineVersion", _resourceCulture);
      }
    }


    public static string ProcessController_ExperimentRunResult_ProgramVersion
    {
      get
      {
        return ResourceManager.GetString("ProcessController_ExperimentRunResult_ProgramVersion", _resourceCulture);
      }
    }


    public static string WorklistToExperimentTransformer_Worklist_MustContainAnAssay
    {
      get
      {
        return ResourceManager.GetString("WorklistToExperimentTransformer_Worklist_MustContainAnAssay", _resourceCulture);
      }
    }


    public class ResourceNames
    {
      public const string ConnectedCyclerManagement_InstrumentSerialNumberNullOrEmpty_ArgumentException = "ConnectedCyclerManagement_InstrumentSerialNumberNullOrEmpty_ArgumentException";
      public const string ConnectedCyclerManagement_InvalidSerialNumber_ArgumentException = "ConnectedCyclerManagement_InvalidSerialNumber_ArgumentException";
      public const string FinishRunViewModel_OnActivate_WasNotInitializedException = "FinishRunViewModel_OnActivate_WasNotInitializedException";
      public const string FinishRunViewModelName = "FinishRunViewModelName";
      public const string Input_Value_Not_Valid = "Input_Value_Not_Valid";
      public const string ProcessController_DatabaseError_msg = "ProcessController_DatabaseError_msg";
      public const string ProcessController_ExperimentRunResult_CalibratedShoot = "ProcessController_ExperimentRunResult_CalibratedShoot";
      public const string ProcessController_ExperimentRunResult_MachineVersion = "ProcessController_ExperimentRunResult_MachineVersion";
      public const string ProcessController_ExperimentRunResult_ProgramVersion = "ProcessController_ExperimentRunResult_ProgramVersion";
      public const string WorklistToExperimentTransformer_Worklist_MustContainAnAssay = "WorklistToExperimentTransformer_Worklist_MustContainAnAssay";
    }


    public class MessageKeys
    {
      private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _instrumentSerialNumberNullOrEmpty;
      private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _invalidSerialNumber;
      private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _wasNotInitialized;
      private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _inputValueNotValid;
      private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _databaseError;
      private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _calibratedShoot;
      private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _machineVersion;
      private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _programVersion;
      private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _mustContainAnAssay;


      public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ConnectedCyclerManagement_InstrumentSerialNumberNullOrEmpty_ArgumentException
      {
        get
        {
          return _instrumentSerialNumberNullOrEmpty;
        }
      }
    
      public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ConnectedCyclerManagement_InvalidSerialNumber_ArgumentException
      {
        get
        {
          return _invalidSerialNumber;
        }
      }
    
      public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey FinishRunViewModel_OnActivate_WasNotInitializedException
      {
        get
        {
          return _wasNotInitialized;
        }
      }
    
      public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey Input_Value_Not_Valid
      {
        get
        {
          return _inputValueNotValid;
        }
      }
    
      public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_DatabaseError_msg
      {
        get
        {
          return _databaseError;
        }
      }
    
      public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_ExperimentRunResult_CalibratedShoot
      {
        get
        {
          return _calibratedShoot;
        }
      }
    
      public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_ExperimentRunResult_MachineVersion
      {
        get
        {
          return _machineVersion;
        }
      }
    
      public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey ProcessController_ExperimentRunResult_ProgramVersion
      {
        get
        {
          return _programVersion;
        }
      }
    
      public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistToExperimentTransformer_Worklist_MustContainAnAssay
      {
        get
        {
          return _mustContainAnAssay;
        }
      }


      static MessageKeys()
      {
        _instrumentSerialNumberNullOrEmpty = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(TechnicalMessages.ResourceManager, ResourceNames.ConnectedCyclerManagement_InstrumentSerialNumberNullOrEmpty_ArgumentException, 440003);
        _invalidSerialNumber = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(TechnicalMessages.ResourceManager, ResourceNames.ConnectedCyclerManagement_InvalidSerialNumber_ArgumentException, 440002);
        _wasNotInitialized = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(TechnicalMessages.ResourceManager, ResourceNames.FinishRunViewModel_OnActivate_WasNotInitializedException, 440005);
        _inputValueNotValid = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(TechnicalMessages.ResourceManager, ResourceNames.Input_Value_Not_Valid, 440000);
        _databaseError = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(TechnicalMessages.ResourceManager, ResourceNames.ProcessController_DatabaseError_msg, 440009);
        _calibratedShoot = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(TechnicalMessages.ResourceManager, ResourceNames.ProcessController_ExperimentRunResult_CalibratedShoot, 440008);
        _machineVersion = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(TechnicalMessages.ResourceManager, ResourceNames.ProcessController_ExperimentRunResult_MachineVersion, 440006);
        _programVersion = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(TechnicalMessages.ResourceManager, ResourceNames.ProcessController_ExperimentRunResult_ProgramVersion, 440007);
        _mustContainAnAssay = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(TechnicalMessages.ResourceManager, ResourceNames.WorklistToExperimentTransformer_Worklist_MustContainAnAssay, 440004);
      }
    }
  }
}
