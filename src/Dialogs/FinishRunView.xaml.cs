using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ident.ObjectModel.MethodHandling.Experiment;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
namespace Ident.Run.Dialogs
{
    /// <summary>
    /// Interaction logic for the view FinishRunView.
    /// </summary>
    public partial class FinishRunView : QiaViewBase, IFinishRunView
    {
        FinishRunViewModel viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="FinishRunView"/> class.
        /// </summary>
        public FinishRunView()
        {
            QiaViewBase.debuggHelper();
            this.InitializeComponent();
        }

        /// <summary>
        /// PasswordBox.Password is not a dependency property and cannot be bound, so each change is
        /// copied into the view model by hand.
        /// </summary>
        void ReleaseDialog_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((FinishRunViewModel)this.ViewModel).Password = this.txtPassword.Password;
        }
        /// <summary>
        /// Adds the View's ViewModel handler code
        /// </summary>
        /// <param name="newViewModel">the newViewModel.</param>
        protected override void OnAddAllViewModelHandlers(IViewModel newViewModel)
        {
            base.OnAddAllViewModelHandlers(newViewModel);
            // The DataContext must be a FinishRunViewModel, otherwise the next line throws.
            this.viewModel = this.DataContext as FinishRunViewModel;
            this.viewModel.ClearPasswordField += this.ReleaseDialogView_ClearPasswordField;
            // Read once on attach so the warning is right before any key is pressed.
            this.viewModel.IsCapsLocked = Console.CapsLock;
        }

        /// <summary>
        /// Releases all View ViewModel handlers.
        /// </summary>
        /// <param name="oldViewModel">The old View Model.</param>
        protected override void OnReleaseAllViewModelHandlers(IViewModel oldViewModel)
        {
            base.OnReleaseAllViewModelHandlers(oldViewModel);
            // Removal works with a fresh delegate because delegates compare equal by target and
            // method; it detaches from the view model stored at attach time.
            this.viewModel.ClearPasswordField -= this.ReleaseDialogView_ClearPasswordField;
        }

        /// <summary>
        /// Handles the ClearPasswordField event of the ReleaseDialogView control.
        /// Clears the Password textbox.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        void ReleaseDialogView_ClearPasswordField(object sender, EventArgs e)
        {
            this.txtPassword.Clear();
        }

        private void FinishRunView_LayoutRoot_KeyDown(object sender, KeyEventArgs e)
        {
            // Toggling Caps Lock raises KeyDown, which bubbles here from the password box.
            this.viewModel.IsCapsLocked = Console.CapsLock;
        }
    }
}
