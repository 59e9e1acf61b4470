namespace Ident.Run.InternalEvents
{
  using Ralsatra.ApplicationFramework.Foundation.Events;
  using System;


  /// <summary>
  /// Informs about exceptions while cycler verification.
  /// </summary>
  public class CyclerVerificationExceptionEvent : EventAggregatorEventBase<Exception>
  {
  }
}
