// Stand-in for the framework's application events: the question, before the application shuts
// down, whether any part must keep it running.
using Ralsatra.ApplicationFramework.Foundation.Events;
using Ralsatra.ApplicationFramework.Internationalization;

namespace Ralsatra.ApplicationFramework.Presentation.Events
{
    /// <summary>Published by the host before it shuts down; it reads the arguments afterwards.</summary>
    public class PreviewApplicationShutdownEvent : EventAggregatorEventBase<PreviewApplicationShutdownEventArgs>
    {
    }

    public class PreviewApplicationShutdownEventArgs
    {
        private readonly CompositeRalsatraMessage cancelMessage = new CompositeRalsatraMessage();

        /// <summary>Whether a subscriber keeps the application running.</summary>
        public bool IsCanceled { get; private set; }

        /// <summary>Every subscriber's reason for keeping it running, one per line.</summary>
        public RalsatraMessageBase CancelMessage => cancelMessage;

        public void Cancel(RalsatraMessageBase message)
        {
            IsCanceled = true;
            cancelMessage.AppendMessage(message);
        }
    }
}
