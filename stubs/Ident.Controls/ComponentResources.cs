// Stand-in for the host application's control library Ident.Controls: where its own resources are
// addressed. No WPF type here, so this runs under Mono.
namespace Ident.Controls
{
    /// <summary>Addresses of the resources compiled into this assembly.</summary>
    public static class ComponentResources
    {
        /// <summary>The start of a resource's URI, relative to the application: "/Ident.Controls;component/".</summary>
        public const string Root = "/Ident.Controls;component/";
    }
}
