using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Unity;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Run.Dialogs
{
    /// <summary>
    /// Cycler environment dialog.
    /// </summary>
    public partial class CyclerEnvironmentView : QiaViewBase, ICyclerEnvironmentView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CyclerEnvironmentView"/> class.
        /// </summary>
        public CyclerEnvironmentView()
        {           
            // Loads the XAML: the grid CyclerEnvironmentView_LayoutRoot with the region hosts of the
            // experiment information and of the instrument information.
            this.InitializeComponent();
        }
    }
}
