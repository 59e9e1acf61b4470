/*
 * Code-behind for the experiment information view: the constructor only loads the content declared
 * in its XAML.
 */
using Ident.Run.Dialogs;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Run.Dialogs
{
    /// <summary>
    /// Interaction logic for ExperimentInformationView.xaml
    /// </summary>
    public partial class ExperimentInformationView : QiaViewBase, IExperimentInformationView
    {
        #region Constructor

        public ExperimentInformationView()
        {
            // Builds the element tree declared in the paired XAML file.
            InitializeComponent();
        }

        #endregion
    }
}
