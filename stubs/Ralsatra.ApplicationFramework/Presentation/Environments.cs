// Stand-in for the framework's environments: the application's workspaces (e.g. one per cycler),
// each shown by an environment view model and represented in the navigation by a preview view
// model that follows it.
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Unity;

namespace Ralsatra.ApplicationFramework.Presentation
{
    /// <summary>An environment of the application, named by its key.</summary>
    public class ApplicationEnvironment
    {
        public string EnvironmentKey { get; }
    }
}

namespace Ralsatra.ApplicationFramework.Presentation.Environments
{
    /// <summary>The view model that shows an environment; the host sets the environment when it opens it.</summary>
    public abstract class EnvironmentViewModelBase : ViewModelBase
    {
        private bool userCanActivate;

        protected EnvironmentViewModelBase(IUnityContainer container)
            : base(container)
        {
        }

        public ApplicationEnvironment ApplicationEnvironment { get; set; }

        /// <summary>Whether the user may switch to this environment now.</summary>
        public bool UserCanActivate
        {
            get { return userCanActivate; }
            protected set
            {
                if (userCanActivate != value)
                {
                    userCanActivate = value;
                    OnPropertyChanged(nameof(UserCanActivate));
                }
            }
        }
    }

    /// <summary>The navigation's tile of an environment, following its host environment view model.</summary>
    public abstract class EnvironmentPreviewViewModelBase : ViewModelBase
    {
        private EnvironmentViewModelBase hostEnvironmentViewModel;

        protected EnvironmentPreviewViewModelBase(IUnityContainer container)
            : base(container)
        {
        }

        public virtual ApplicationEnvironment Environment => hostEnvironmentViewModel?.ApplicationEnvironment;

        public EnvironmentViewModelBase HostEnvironmentViewModel
        {
            get { return hostEnvironmentViewModel; }
            set
            {
                if (hostEnvironmentViewModel != value)
                {
                    hostEnvironmentViewModel = value;
                    OnPropertyChanged(nameof(HostEnvironmentViewModel));
                    OnPropertyChanged(nameof(Environment));
                }
            }
        }

        /// <summary>The user may switch to the environment.</summary>
        public bool IsEnvironmentEnabled => hostEnvironmentViewModel != null && hostEnvironmentViewModel.UserCanActivate;

        /// <summary>The environment is the one shown.</summary>
        public bool IsEnvironmentActive => hostEnvironmentViewModel != null && hostEnvironmentViewModel.State == ViewModelState.Activated;
    }
}
