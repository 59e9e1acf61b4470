// Stand-in for the framework's dialogs: modal and non-modal dialog view models with a result and
// a close command, the basic error dialog, the dialog services the host offers, and the message
// items dialogs list. Nothing can be shown here: showing a dialog prepares and activates its view
// model, closing it deactivates and releases it.
//
// MessageBoxResult belongs to PresentationFramework, which Mono lacks, and the callers fix it in
// the result and in the virtual close-command hooks. Mono cannot set up a class that overrides
// anything below a virtual method naming a missing type, so these view models compile here and
// run only where WPF is.
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Composite.Regions;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Unity;

namespace Ralsatra.ApplicationFramework.Presentation.Dialogs
{
    /// <summary>Base of the dialog view models: the result and the close command.</summary>
    public abstract class DialogViewModelBase : ViewModelBase
    {
        private readonly CloseDialogCommand closeCommand;

        protected DialogViewModelBase(IUnityContainer container)
            : base(container)
        {
            closeCommand = new CloseDialogCommand(this);
        }

        public MessageBoxResult DialogResult { get; set; }

        /// <summary>Closes the dialog with the MessageBoxResult given as parameter (the view's buttons).</summary>
        public ICommand CloseCommand => closeCommand;

        public abstract void Close();

        /// <summary>Shows the dialog anew, without a result: in the named region, or outside the regions without a region manager.</summary>
        internal void Show(IRegionManager regionManager, string regionName)
        {
            DialogResult = MessageBoxResult.None;
            if (regionManager == null)
            {
                Prepare();
            }
            else
            {
                Prepare(regionManager, regionName);
            }

            Activate();
        }

        protected virtual void OnCloseCommandExecute(MessageBoxResult result)
        {
            DialogResult = result;
            Close();
        }

        /// <summary>Only a dialog that is shown can be closed.</summary>
        protected virtual bool OnCloseCommandCanExecute(MessageBoxResult result)
        {
            return State == ViewModelState.Activated;
        }

        protected override void ReevaluateCommandsCanExecute()
        {
            base.ReevaluateCommandsCanExecute();
            closeCommand.RaiseCanExecuteChanged();
        }

        private sealed class CloseDialogCommand : ICommand
        {
            private readonly DialogViewModelBase dialog;

            public CloseDialogCommand(DialogViewModelBase dialog)
            {
                this.dialog = dialog;
            }

            public event EventHandler CanExecuteChanged;

            public bool CanExecute(object parameter)
            {
                return dialog.OnCloseCommandCanExecute((MessageBoxResult)parameter);
            }

            public void Execute(object parameter)
            {
                if (CanExecute(parameter))
                {
                    dialog.OnCloseCommandExecute((MessageBoxResult)parameter);
                }
            }

            public void RaiseCanExecuteChanged()
            {
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A dialog that holds the user until it is closed. Here no message loop can hold anyone: the
    /// dialog and component dispatchers that would run it are not needed.
    /// </summary>
    public abstract class ModalDialogViewModelBase : DialogViewModelBase
    {
        protected ModalDialogViewModelBase(IUnityContainer container, IDispatcher dispatcher, IComponentDispatcher componentDispatcher)
            : base(container)
        {
        }

        /// <summary>
        /// Shows the dialog and answers its result. With nobody to close it, the dialog stays
        /// shown (activated) after this returns, until Close; the answer is the result it has
        /// once activated.
        /// </summary>
        public MessageBoxResult ShowModal()
        {
            Show(null, null);
            return DialogResult;
        }

        public override void Close()
        {
            if (State == ViewModelState.Activated)
            {
                Deactivate();
            }

            Dispose();
        }
    }

    /// <summary>A dialog shown in a region while the user goes on working; Closed tells when it ends.</summary>
    public abstract class NonModalDialogViewModelBase : DialogViewModelBase, INonModalDialog
    {
        protected NonModalDialogViewModelBase(IUnityContainer container)
            : base(container)
        {
        }

        public event EventHandler Closed;

        /// <summary>Whether the dialog can be shown now: it is not shown already.</summary>
        public bool CanPrepare => State == ViewModelState.Created || State == ViewModelState.Released;

        public override void Close()
        {
            if (State == ViewModelState.Released) return;
            if (State == ViewModelState.Activated)
            {
                Deactivate();
            }

            Dispose();
            Closed?.Invoke(this, EventArgs.Empty);
        }
    }

    public interface INonModalErrorDialogViewModel : IViewModel
    {
    }

    /// <summary>A non-modal dialog showing a caption and a message, closed with OK.</summary>
    public class BasicNonModalDialogViewModel : NonModalDialogViewModelBase, INonModalErrorDialogViewModel
    {
        public BasicNonModalDialogViewModel(IUnityContainer container)
            : base(container)
        {
        }

        public string Caption { get; private set; }

        /// <summary>The message's text in the user's language.</summary>
        public string Message { get; private set; }

        public void ShowError(RalsatraMessageBase message, string caption, IRegionManager regionManager, string dialogRegionName)
        {
            Caption = caption;
            Message = message.ToStringUI();
            Show(regionManager, dialogRegionName);
        }
    }

    /// <summary>A non-modal dialog: its result, and Closed (sender: the dialog).</summary>
    public interface INonModalDialog
    {
        event EventHandler Closed;

        MessageBoxResult DialogResult { get; }
    }

    /// <summary>The host's error message box.</summary>
    public interface IErrorDialogViewModel
    {
        void ShowError(RalsatraMessageBase message, string caption);
    }

    /// <summary>The host's question box; answers OK when the user confirms.</summary>
    public interface IConfirmationDialogViewModel
    {
        MessageBoxResult ShowConfirmation(RalsatraMessageBase message, string caption);
    }

    /// <summary>The host's information box.</summary>
    public interface IInformationDialogViewModel
    {
        void ShowInformation(RalsatraMessageBase message, string caption);
    }

    /// <summary>An entry of a dialog's message list.</summary>
    public abstract class MessageItem
    {
        private readonly RalsatraMessageBase message;

        protected MessageItem(RalsatraMessageBase message)
        {
            this.message = message;
        }

        /// <summary>The message's text alone, in the user's language.</summary>
        public string MessageOnly => message.ToStringUI();
    }

    /// <summary>A message item that informs (neither a warning nor an error).</summary>
    public class InfoMessageItem : MessageItem
    {
        public InfoMessageItem(RalsatraMessageBase message)
            : base(message)
        {
        }
    }
}

namespace Ralsatra.ApplicationFramework.Presentation.Dialogs.Security
{
    /// <summary>The host's notice that the user's account is deactivated.</summary>
    public interface IDeactivatedUserDialogViewModel
    {
        void ShowDialog(RalsatraMessageBase message, string userName);
    }

    /// <summary>The host's dialog in which a user whose password expired sets a new one.</summary>
    public interface IChangePasswordViewModel : INonModalDialog
    {
        void Show(string userName, string password);
    }
}
