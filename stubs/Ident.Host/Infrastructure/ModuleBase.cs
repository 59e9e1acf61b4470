// Stand-in for the host's module base class: it keeps the container and registers the module's
// services (their calls are logged by the host's interception, which this host does not run).
using Unity;
using Unity.Lifetime;

namespace Ident.Infrastructure.BaseClasses
{
    public abstract class ModuleBase
    {
        private readonly IUnityContainer container;

        protected ModuleBase(IUnityContainer container)
        {
            this.container = container;
        }

        protected void RegisterLoggableClass<TFrom, TTo>() where TTo : TFrom
        {
            container.RegisterType<TFrom, TTo>();
        }

        /// <summary>
        /// The lifetime is given to the concrete type and the interface is mapped to it, so other
        /// mappings to the same concrete type share it, as they did on earlier Unity versions.
        /// </summary>
        protected void RegisterLoggableClass<TFrom, TTo>(ITypeLifetimeManager lifetimeManager) where TTo : TFrom
        {
            container.RegisterType<TTo>(lifetimeManager);
            container.RegisterType<TFrom, TTo>();
        }
    }
}
