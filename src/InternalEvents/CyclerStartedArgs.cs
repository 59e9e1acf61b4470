namespace Ident.Run.InternalEvents
{
  using Ralsatra.ApplicationFramework.Foundation.Events;
  using System;


  /// <summary>
  /// Event argument to carry cycler started event details.
  /// </summary>
    public class CyclerStartedArgs 
  {
    /// <summary>
    /// Unlike the other event arguments, all three properties have public setters, so their values
    /// can change after construction.
    /// </summary>
    private string _message;
    private string _cyclerId;
    private TimeSpan _estimatedTime;


    /// <summary>
    ///   Initializes a new instance of the <see cref="CyclerStartedArgs"/> class.
    /// </summary>
    public CyclerStartedArgs(string message, string cyclerId, TimeSpan estimatedTime)
    {
      // Message goes through its setter while the other two fields are written directly; both
      // routes give the same result.
      this.Message = message;
      this._cyclerId = cyclerId;
      // Any TimeSpan is accepted, including zero and negative values.
      this._estimatedTime = estimatedTime;
    }


    /// <summary>
    /// Gets/ sets the message.
    /// </summary>
    /// <value>The message.</value>
    public string Message
    {
      get {
        return this._message;
      }
      set {
        // The equality check only skips assigning an equal value and has no other effect.
        if (this._message != value)
        {
          this._message = value;
          
        }
      }
    }


    /// <summary>
    /// Gets/ sets the cycler id.
    /// </summary>
    /// <value>The cycler id.</value>
    public string CyclerId
    {
      get {
        return this._cyclerId;
      }
      set {
        if (this._cyclerId != value)
        {
          this._cyclerId = value;
          
        }
      }
    }


    /// <summary>
    /// Estimated end of the usage of the cycler
    /// </summary>
    public TimeSpan EstimatedTime
    {
      get {
        return this._estimatedTime;
      }
      set {
        if (this._estimatedTime != value)
        {
          this._estimatedTime = value;
          
        }
      }
    }
  }
}
