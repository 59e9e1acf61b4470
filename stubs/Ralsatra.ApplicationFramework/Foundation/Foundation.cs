// Stand-in for the framework's foundation contracts: logging, services, data access, events,
// security, clock, dispatcher and observable collections. The host supplies the implementations.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Internationalization;

namespace Ralsatra.ApplicationFramework.Foundation.Logging
{
    public enum RalsatraLogLevel
    {
        Debug,
        Info,
        Notification,
        Error
    }

    public enum RalsatraLogCategory
    {
        Application,
        Configuration,
        Database,
        Debug,
        DeviceEngine,
        Error,
        Exception,
        System,
        User
    }

    public interface IRalsatraLoggerFacade
    {
        void Log(RalsatraLogLevel level, RalsatraLogCategory category, RalsatraMessageBase message);

        void Log(RalsatraLogCategory category, Exception exception);
    }
}

namespace Ralsatra.ApplicationFramework.Foundation.Services
{
    /// <summary>Base of the application's services: the event aggregator and the logger.</summary>
    public abstract class ServiceBase
    {
        protected ServiceBase(IEventAggregator eventAggregator, IRalsatraLoggerFacade logger)
        {
            EventAggregator = eventAggregator;
            Logger = logger;
        }

        protected IEventAggregator EventAggregator { get; }

        protected IRalsatraLoggerFacade Logger { get; }
    }
}

namespace Ralsatra.ApplicationFramework.Foundation.Data
{
    public interface IUnitOfWorkFactory
    {
        IUnitOfWork Create();
    }

    public interface IUnitOfWork : IDisposable
    {
        IGenericTransaction StartTransaction();
    }

    /// <summary>A transaction: disposed without Commit, its changes are rolled back.</summary>
    public interface IGenericTransaction : IDisposable
    {
        void Commit();
    }
}

namespace Ralsatra.ApplicationFramework.Foundation.Events
{
    /// <summary>Base of the application's events, published through the event aggregator.</summary>
    public class EventAggregatorEventBase<TPayload> : CompositePresentationEvent<TPayload>
    {
    }

    /// <summary>Payload of events that carry no data.</summary>
    public class EmptyEventArgument
    {
    }
}

namespace Ralsatra.ApplicationFramework.Foundation.Security
{
    /// <summary>The mode the application runs in, e.g. for diagnostics or for research use.</summary>
    public class ApplicationMode
    {
        public ApplicationMode(string name, string displayName)
        {
            Name = name;
            DisplayName = displayName;
        }

        public string Name { get; }

        public string DisplayName { get; }

        public override bool Equals(object obj)
        {
            return obj is ApplicationMode other && other.Name == Name;
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public interface IUser
    {
        string UserName { get; }

        bool IsServiceUser { get; }
    }

    public interface ISession
    {
        IUser CurrentUser { get; }

        string ServiceUserPin { get; }

        ApplicationMode Mode { get; }
    }

    public interface ISessionController
    {
        ISession CurrentSession { get; }

        bool CurrentUserHasPermission(string permission);

        void EndSession();
    }

    public interface ISecurityConfiguration
    {
        string ApplicationName { get; }

        string ApplicationVersion { get; }
    }
}

namespace Ralsatra.ApplicationFramework.Foundation.Utility
{
    /// <summary>The clock, replaceable for tests.</summary>
    public interface IDateTime
    {
        DateTime Now { get; }
    }
}

namespace Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers
{
    /// <summary>Runs work on the application's dispatcher thread.</summary>
    public interface IDispatcher
    {
        void BeginInvoke(Delegate method, params object[] arguments);
    }

    /// <summary>The dispatcher of modal components; modal dialogs take it.</summary>
    public interface IComponentDispatcher
    {
    }
}

namespace Ralsatra.ApplicationFramework.Foundation.Utility.Collections
{
    public interface IRalsatraObservableList<T> : IList<T>, INotifyCollectionChanged
    {
        void AddRange(IEnumerable<T> items);
    }

    public class RalsatraObservableList<T> : ObservableCollection<T>, IRalsatraObservableList<T>
    {
        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }
    }

    public interface IRalsatraObservableCollection<T> : ICollection<T>, INotifyCollectionChanged
    {
    }

    public class RalsatraObservableCollection<T> : RalsatraObservableList<T>, IRalsatraObservableCollection<T>
    {
    }
}

namespace Ralsatra.ApplicationFramework.Foundation.Extensions
{
    /// <summary>
    /// The module imports this namespace (CyclerEnvironmentController.cs) without calling any of
    /// its members; the stand-in keeps the namespace and nothing more.
    /// </summary>
    public static class Extensions
    {
    }
}

namespace Ralsatra.ApplicationFramework.Foundation
{
    /// <summary>
    /// The module imports this namespace (RunModule.cs) without using any of its types; the
    /// stand-in keeps the namespace and nothing more.
    /// </summary>
    public static class FoundationNamespace
    {
    }
}
