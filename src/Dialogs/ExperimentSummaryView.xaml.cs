/*
 * Code-behind for the experiment summary view, holding no logic beyond loading its XAML-defined
 * content.
 */
using Ident.Run.Dialogs;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Run.Dialogs
{
    /// <summary>
    /// Interaction logic for ExperimentSummaryView.xaml
    /// </summary>
    public partial class ExperimentSummaryView : QiaViewBase, IExperimentSummaryView
    {
        #region Constructor

        public ExperimentSummaryView()
        {
            // Builds the elements declared in the paired markup.
            InitializeComponent();
        }

        #endregion
     
    }
}
