// Stand-in for the event aggregator of Prism's Composite Application Library: one event object
// per event type, with filtered, optionally weak subscriptions delivered on the publishing thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.Composite.Presentation.Events;

namespace Microsoft.Practices.Composite.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase;
    }

    /// <summary>Hands out one event instance per event type.</summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();

        /// <summary>The host's handler for unhandled UI exceptions: what a UIThread subscriber throws goes there.</summary>
        public Action<Exception> UnhandledUIThreadException { get; set; }

        public TEventType GetEvent<TEventType>() where TEventType : EventBase
        {
            lock (events)
            {
                if (!events.TryGetValue(typeof(TEventType), out var existing))
                {
                    existing = Activator.CreateInstance<TEventType>();
                    existing.Aggregator = this;
                    events.Add(typeof(TEventType), existing);
                }

                return (TEventType)existing;
            }
        }
    }

    public abstract class EventBase
    {
        internal EventAggregator Aggregator { get; set; }
    }
}

namespace Microsoft.Practices.Composite.Presentation.Events
{
    using Microsoft.Practices.Composite.Events;

    public enum ThreadOption
    {
        PublisherThread,
        UIThread
    }

    /// <summary>
    /// An event with a payload. There is no UI thread in this host, so UIThread subscribers are
    /// called on the publishing thread, like PublisherThread ones; but what they throw goes, as a
    /// UI dispatcher hands it on, to the aggregator's handler for unhandled UI exceptions.
    /// </summary>
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private readonly List<Subscription> subscriptions = new List<Subscription>();

        public void Subscribe(Action<TPayload> action)
        {
            Subscribe(action, ThreadOption.PublisherThread, false, null);
        }

        public void Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            if (action == null) throw new ArgumentNullException(nameof(action));
            lock (subscriptions)
            {
                subscriptions.Add(new Subscription(action, threadOption, keepSubscriberReferenceAlive, filter));
            }
        }

        public void Unsubscribe(Action<TPayload> action)
        {
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => s.Matches(action));
            }
        }

        public void Publish(TPayload payload)
        {
            List<Subscription> current;
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => !s.IsAlive);
                current = subscriptions.ToList();
            }

            foreach (var subscription in current)
            {
                var action = subscription.GetAction();
                if (action == null || !subscription.Passes(payload)) continue;
                try
                {
                    action(payload);
                }
                catch (Exception exception) when (subscription.ThreadOption == ThreadOption.UIThread && Aggregator?.UnhandledUIThreadException != null)
                {
                    Aggregator.UnhandledUIThreadException(exception);
                }
            }
        }

        /// <summary>A handler and its filter, held strongly or through a weak reference to their targets.</summary>
        private sealed class Subscription
        {
            private readonly DelegateReference action;
            private readonly DelegateReference filter;

            public Subscription(Action<TPayload> action, ThreadOption threadOption, bool keepAlive, Predicate<TPayload> filter)
            {
                this.action = new DelegateReference(action, keepAlive);
                this.filter = filter == null ? null : new DelegateReference(filter, keepAlive);
                ThreadOption = threadOption;
            }

            public ThreadOption ThreadOption { get; }

            public bool IsAlive => action.Target != null && (filter == null || filter.Target != null);

            public bool Matches(Action<TPayload> other) => Equals(action.Target, other);

            public Action<TPayload> GetAction() => (Action<TPayload>)action.Target;

            public bool Passes(TPayload payload)
            {
                if (filter == null) return true;
                var predicate = (Predicate<TPayload>)filter.Target;
                return predicate != null && predicate(payload);
            }
        }
    }

    /// <summary>Keeps a delegate, or only a weak reference to its target object and its method.</summary>
    internal sealed class DelegateReference
    {
        private readonly Delegate strong;
        private readonly WeakReference weakTarget;
        private readonly MethodInfo method;
        private readonly Type delegateType;

        public DelegateReference(Delegate @delegate, bool keepAlive)
        {
            if (keepAlive || @delegate.Target == null)
            {
                strong = @delegate;
                return;
            }

            weakTarget = new WeakReference(@delegate.Target);
            method = @delegate.Method;
            delegateType = @delegate.GetType();
        }

        public Delegate Target
        {
            get
            {
                if (strong != null) return strong;
                var target = weakTarget.Target;
                return target == null ? null : Delegate.CreateDelegate(delegateType, target, method);
            }
        }
    }
}
