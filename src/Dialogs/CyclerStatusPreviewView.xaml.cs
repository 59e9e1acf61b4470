namespace Ident.Run.Dialogs
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media.Animation;
    using Ralsatra.ApplicationFramework.Presentation.MVVM;

    /// <summary>
    /// Interaction logic for CyclerStatusPreviewView.xaml
    /// </summary>
    public partial class CyclerStatusPreviewView : QiaViewBase, ICyclerStatusPreviewView, IView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CyclerStatusPreviewView"/> class.
        /// </summary>
        public CyclerStatusPreviewView()
        {
            // Loads the layout from the markup and creates its named elements, which do not exist
            // until this returns.
            this.InitializeComponent();
        }
    }
}
