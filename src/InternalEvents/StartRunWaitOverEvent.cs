namespace Ident.Run.InternalEvents
{
  using Ralsatra.ApplicationFramework.Foundation.Events;



  /// <summary>
  /// This event is fired when the rotating disk (wait animation) should stop and the Run should be initiated.
  /// </summary>
  public class StartRunWaitOverEvent : EventAggregatorEventBase<EmptyEventArgument>
  {
  }

}
