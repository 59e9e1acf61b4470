using System.Windows;
using System.Windows.Controls;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Run.Dialogs
{
    public partial class CyclerPreviewView : QiaViewBase, ICyclerPreviewView
    {

        /// <summary>
        /// Code-behind only loads the XAML, which declares the tile: its icons, progress and state.
        /// </summary>
        public CyclerPreviewView()
        {
            InitializeComponent();
        }
    }
}
