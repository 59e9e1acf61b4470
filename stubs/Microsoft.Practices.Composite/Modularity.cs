// Stand-in for the module contract of Prism's Composite Application Library: the shell calls
// Initialize on each module it loads.
namespace Microsoft.Practices.Composite.Modularity
{
    public interface IModule
    {
        void Initialize();
    }
}
