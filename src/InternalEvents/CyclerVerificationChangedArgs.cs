namespace Ident.Run.InternalEvents
{
  using Ident.ObjectModel.Instrument;



  /// <summary>
  /// Event argument to carry cycler verification changed event details.
  /// </summary>
  public class CyclerVerificationChangedArgs
  {
    /// <summary>
    /// Both fields are readonly, so the arguments cannot change after construction.
    /// </summary>
    private readonly string _serialNumber;
    private readonly CalibrationStatus _newStatus;


    /// <summary>
    ///   Constructor
    /// </summary>
    public CyclerVerificationChangedArgs(string serialNumber, CalibrationStatus newStatus)
    {
      // The serial number is stored unchecked; null is accepted.
      this._serialNumber = serialNumber;
      this._newStatus = newStatus;
    }



    /// <summary>
    /// Get the id of the instrument.
    /// </summary>
    public string SerialNumber
    {
      get {
        return this._serialNumber;
      }
    }



    /// <summary>
    /// This is only the status the cycler changed to; the previous status is not carried.
    /// </summary>
    public CalibrationStatus NewStatus
    {
      get {
        return this._newStatus;
      }
    }

  }
}
