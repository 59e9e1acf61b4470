using System.Windows;
using System.Windows.Controls;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Run.Dialogs
{
    public partial class CyclerPreviewView : QiaViewBase, ICyclerPreviewView
    {

        /// <summary>
        /// Code-behind only loads the XAML, which declares no content of its own.
        /// </summary>
        public CyclerPreviewView()
        {
            InitializeComponent();
        }
    }
}
