namespace Ident.Run.InternalEvents
{
  using Ralsatra.ApplicationFramework.Foundation.Events;



  /// <summary>
  /// Event that is raised by a cycler once it finished its startup phase
  /// </summary>
  public class CyclerStartedEvent : EventAggregatorEventBase<CyclerStartedArgs>
  {
  }
}
