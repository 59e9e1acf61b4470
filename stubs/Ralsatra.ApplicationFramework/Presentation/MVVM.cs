// Stand-in for the framework's view-model core: view models with a lifecycle (prepared into a
// region, activated, deactivated, released) and change notification. No WPF type is named here:
// view models run under Mono, views (Views.cs) do not.
using System;
using System.ComponentModel;
using Microsoft.Practices.Composite.Regions;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Unity;

namespace Ralsatra.ApplicationFramework.Presentation.MVVM
{
    public enum ViewModelState
    {
        Created,
        Prepared,
        Activated,
        Deactivated,
        Released
    }

    public interface IViewModel : INotifyPropertyChanged
    {
        bool CanDeactivate { get; }

        bool CanRelease { get; }

        void Prepare(IRegionManager regionManager, string regionName);

        void Activate();

        void Deactivate();
    }

    /// <summary>A view showing one view model.</summary>
    public interface IView
    {
    }

    /// <summary>
    /// Base of the view models. Prepare, Activate, Deactivate and Dispose keep the state and the
    /// region up to date and call the matching hook; the hooks do nothing here, so an override
    /// may skip its base call.
    /// </summary>
    public abstract class ViewModelBase : IViewModel, IDisposable
    {
        private string displayName;
        private IRegion region;

        protected ViewModelBase(IUnityContainer container)
        {
            Container = container;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string DisplayName
        {
            get { return displayName; }
            set
            {
                if (displayName != value)
                {
                    displayName = value;
                    OnPropertyChanged(nameof(DisplayName));
                }
            }
        }

        public ViewModelState State { get; private set; }

        /// <summary>Only an active view model can be deactivated.</summary>
        public bool CanDeactivate => State == ViewModelState.Activated;

        /// <summary>An active view model is deactivated before it is released, and released once.</summary>
        public bool CanRelease => State != ViewModelState.Activated && State != ViewModelState.Released;

        protected IUnityContainer Container { get; }

        /// <summary>The region manager for the regions of this view model's own view, made by Prepare.</summary>
        protected IRegionManager ScopedRegionManager { get; private set; }

        /// <summary>Prepares the view model and adds it to the named region of the region manager.</summary>
        public void Prepare(IRegionManager regionManager, string regionName)
        {
            ScopedRegionManager = regionManager.CreateRegionManager();
            Prepare();
            region = regionManager[regionName];
            region.Add(this);
        }

        public void Activate()
        {
            OnActivate();
            State = ViewModelState.Activated;
        }

        public void Deactivate()
        {
            OnDeactivate();
            State = ViewModelState.Deactivated;
        }

        /// <summary>Releases the view model and takes it out of its region.</summary>
        public void Dispose()
        {
            if (State == ViewModelState.Released) return;
            OnRelease();
            region?.Remove(this);
            region = null;
            State = ViewModelState.Released;
        }

        /// <summary>A view model is valid until it is released; its commands are dead after that.</summary>
        public bool IsValid()
        {
            return State != ViewModelState.Released;
        }

        /// <summary>Prepares a view model that is shown outside the regions, such as a modal dialog.</summary>
        internal void Prepare()
        {
            OnPrepare();
            State = ViewModelState.Prepared;
        }

        protected IRalsatraLoggerFacade GetLogger()
        {
            return Container.Resolve<IRalsatraLoggerFacade>();
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPrepare()
        {
        }

        protected virtual void OnActivate()
        {
        }

        protected virtual void OnDeactivate()
        {
        }

        protected virtual void OnRelease()
        {
        }

        /// <summary>Raises CanExecuteChanged of the commands whose state depends on the view model.</summary>
        protected virtual void ReevaluateCommandsCanExecute()
        {
        }
    }
}
