/*
 * Runs the modal dialog shown when a cycler run ends. It displays the run summary, lets the user
 * edit the experiment comment and, if settings require it, sign with a password before releasing
 * the run. Initialize must be called with the cycler environment controller before the dialog
 * activates, because OnActivate loads the run summary that most properties read. A release
 * authenticates the user when a signature is needed and branches on the result: success stores the
 * comment and status, releases the cycler, asks for the environment to be disposed and closes.
 * Each failure path instead sets isTracking, which suppresses the release log entry and the
 * navigation to approval.
 */
namespace Ident.Run.Dialogs
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using Ident.Infrastructure.Environments;
    using Ident.Infrastructure.Events;
    using Ident.Infrastructure.Interfaces;
    using Ident.Infrastructure.Services;
    using Ident.Infrastructure.TransferObjects;
    using Ident.ObjectModel.AuditTrail;
    using Ident.ObjectModel.DataTypes;
    using Ident.Run.InternalEvents;
    using Ident.Run.Services.CyclerService.Events;
    using Ident.Run.Resources;
    using Microsoft.Practices.Composite.Events;
    using Unity;
    using Ralsatra.ApplicationFramework.Foundation.Data;
    using Ralsatra.ApplicationFramework.Foundation.Logging;
    using Ralsatra.ApplicationFramework.Foundation.Security;
    using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
    using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
    using Ralsatra.ApplicationFramework.Internationalization;
    using Ralsatra.ApplicationFramework.Presentation.Commands;
    using Ralsatra.ApplicationFramework.Presentation.Dialogs;
    using Ralsatra.ApplicationFramework.Presentation.Dialogs.Security;
    using Ralsatra.ApplicationFramework.Presentation.Events;
    using Ralsatra.ApplicationFramework.Presentation.MVVM;
    using Qiagen.QiaAuth.Model;
    using Qiagen.QiaAuth.Services;
    using Qiagen.Theme.Utility;

    public class FinishRunViewModel : ModalDialogViewModelBase, IFinishRunViewModel
    {
        #region Private fields

        private readonly ISessionController sessionController;
        private readonly ISystemConstantsService systemConstantsService;
        private readonly IEventAggregator eventAggregator;

        /// <summary>
        /// Assigned only in Initialize. IsSignatureEnabled, CanUserReleaseRunManually and both
        /// CanExecute handlers read it, so Initialize must run before any of them is evaluated.
        /// </summary>
        private ICyclerEnvironmentController cyclerEnvironmentController;

        private IRalsatraLoggerFacade logger;

        /// <summary>
        /// Set by Initialize. OnActivate throws if it is still false, and every CanExecute branch
        /// requires it.
        /// </summary>
        private bool isInitialized;
        /// <summary>
        /// Passed in by Initialize. While true, ReleaseAndGoToApprovalCommand can never execute;
        /// plain release is not affected.
        /// </summary>
        private bool isApprovalInProgress;
        /// <summary>
        /// Starts true so no password error shows before the first check. CheckErrorsAndWarnings
        /// sets it to false when a signature is required and the password is empty.
        /// </summary>
        private bool isPasswordValid;
        /// <summary>
        /// Shared between Release, ChangePassword and LoginAuditTrail. Only the Ok authentication
        /// branch resets it to false. The failure branches set it to true, and Release reads it at
        /// its end.
        /// </summary>
        private bool isTracking;

        /// <summary>
        /// Seeded from the run summary in OnActivate. It is written back to storage only when
        /// ReleaseExperiment is called with true.
        /// </summary>
        private string experimentComment;
        /// <summary>
        /// Starts as an empty string so the Length checks in the CanExecute handlers work before
        /// anything is typed.
        /// </summary>
        private string password;
        private string passwordValidationMessage;
        private string approvalValidationMessage;
        private IRalsatraObservableCollection<MessageItem> messages;
        private bool isCapsLocked;

        /// <summary>
        /// Loaded in OnActivate. CyclerName, RunStatus, ExperimentName, the error and warning texts
        /// and CyclerPosition all dereference it, so they need activation first.
        /// </summary>
        private RunSummaryTO runSummary;

        /// <summary>
        /// Backing delegate for ClearPasswordField, raised by TriggerClearPassword after a failed
        /// or cancelled signature.
        /// </summary>
        private EventHandler clearPasswordField;
        #endregion Private fields

        #region Constructors

        /// <summary>
        /// Commands are created first. Their CanExecute handlers depend on
        /// cyclerEnvironmentController, which stays null until Initialize is called.
        /// </summary>
        public FinishRunViewModel(IUnityContainer container, IDispatcher dispatcher, IComponentDispatcher componentDispatcher, IEventAggregator eventAggregator, ISystemConstantsService systemConstantsService, ISessionController sessionController)
            : base(container, dispatcher, componentDispatcher)
        {
            this.CreateLocalCommands();

            this.eventAggregator = eventAggregator;

            this.DisplayName = TechnicalMessages.FinishRunViewModelName;

            this.systemConstantsService = systemConstantsService;
            this.sessionController = sessionController;
            // Assigned through the private setter, so a PropertyChanged notification is raised for
            // Messages.
            this.Messages = new RalsatraObservableCollection<MessageItem>();

            // All three texts start empty, so bindings and comparisons never see null before
            // activation.
            this.password = string.Empty;
            this.passwordValidationMessage = string.Empty;
            this.approvalValidationMessage = string.Empty;

            this.isPasswordValid = true;
            this.isTracking = false;
        }

        #endregion Constructors

        #region Public properties

        /// <summary>
        /// Passed straight through from the system constants service; nothing else in this class
        /// uses it.
        /// </summary>
        public int MaximumNumberOfActivatedInstruments
        {
            get { return this.systemConstantsService.MaximumNumberOfActivatedInstruments; }
        }

        /// <summary>
        /// This and the next two properties read the summary loaded in OnActivate and raise no
        /// change notification of their own.
        /// </summary>
        public string CyclerName
        {
            get { return this.runSummary.CyclerName; }
        }

        public string RunStatus
        {
            get { return this.runSummary.RunStatus; }
        }

        public string ExperimentName
        {
            get { return this.runSummary.ExperimentName; }
        }

        /// <summary>
        /// The getter maps a null comment to an empty string. The setter raises PropertyChanged
        /// even when the value is unchanged. Edits stay in memory until a release stores them.
        /// </summary>
        public string ExperimentComment
        {
            get { return this.experimentComment ?? string.Empty; }
            set
            {
                if (value != this.experimentComment)
                {
                    this.experimentComment = value;
                }

                this.OnPropertyChanged("ExperimentComment");
            }
        }

        public IRalsatraObservableCollection<MessageItem> Messages
        {
            get
            {
                return this.messages;
            }

            private set
            {
                if (this.messages != value)
                {
                    this.messages = value;
                    this.OnPropertyChanged("Messages");
                }
            }
        }

        /// <summary>
        /// Joins the summary's error lines with the platform newline; for example, "E1" and "E2"
        /// become two lines, and an empty list gives an empty string.
        /// </summary>
        public string ExperimentErrors
        {
            get { return string.Join(Environment.NewLine, this.runSummary.ExperimentErrors); }
        }

        /// <summary>
        /// Same joining as ExperimentErrors, applied to the warning lines.
        /// </summary>
        public string ExperimentWarnings
        {
            get { return string.Join(Environment.NewLine, this.runSummary.ExperimentWarnings); }
        }

        public bool IsPasswordValid
        {
            get
            {
                return this.isPasswordValid;
            }

            set
            {
                if (this.isPasswordValid != value)
                {
                    this.isPasswordValid = value;
                    this.OnPropertyChanged("IsPasswordValid");
                }
            }
        }

        /// <summary>
        /// Unlike the other setters, this one raises PropertyChanged on every assignment, even when
        /// the value does not change.
        /// </summary>
        public bool IsCapsLocked
        {
            get
            {
                return this.isCapsLocked;
            }
            set
            {
                this.isCapsLocked = value;
                this.OnPropertyChanged("IsCapsLocked");
            }
        }

        public string PasswordValidationMessage
        {
            get
            {
                return this.passwordValidationMessage;
            }

            set
            {
                if (this.passwordValidationMessage != value)
                {
                    this.passwordValidationMessage = value;
                    this.OnPropertyChanged("PasswordValidationMessage");
                }
            }
        }

        public string ApprovalValidationMessage
        {
            get
            {
                return this.approvalValidationMessage;
            }

            private set
            {
                if (this.approvalValidationMessage != value)
                {
                    this.approvalValidationMessage = value;
                    this.OnPropertyChanged("ApprovalValidationMessage");
                }
            }
        }

        /// <summary>
        /// True only when both settings are true. For example, UserMustReleaseRun true with
        /// UserMustSignReleaseOfRun false gives false, so the run is released without a password
        /// and stored as committed without signature.
        /// </summary>
        public bool IsSignatureEnabled
        {
            get { return this.cyclerEnvironmentController.ProcessController.FinishRunSysSettings.UserMustReleaseRun && this.cyclerEnvironmentController.ProcessController.FinishRunSysSettings.UserMustSignReleaseOfRun; }
        }

        /// <summary>
        /// Reflects UserMustReleaseRun alone, without the signature setting.
        /// </summary>
        public bool CanUserReleaseRunManually
        {
            get { return this.cyclerEnvironmentController.ProcessController.FinishRunSysSettings.UserMustReleaseRun; }
        }

        /// <summary>
        /// Fixed value of 40 exposed for the view to bind to.
        /// </summary>
        public int MaxPasswordLength
        {
            get { return 40; }
        }

        /// <summary>
        /// On change the order is: recheck the empty-password error, then re-raise CanExecute so
        /// both commands see the new Length, then notify the view.
        /// </summary>
        public string Password
        {
            get
            {
                return this.password;
            }

            set
            {
                if (this.password != value)
                {
                    this.password = value;
                    this.CheckErrorsAndWarnings();
                    this.ReevaluateCommandsCanExecute();
                    this.OnPropertyChanged("Password");
                }
            }
        }

        #endregion Public properties

        /// <summary>
        /// Explicit accessors over the private delegate, so only this class can raise the event.
        /// </summary>
        public event EventHandler ClearPasswordField
        {
            add
            {
                this.clearPasswordField += value;
            }

            remove
            {
                this.clearPasswordField -= value;
            }
        }

        /// <summary>
        /// Resolves the connected-cycler service on every read and looks up the instrument by the
        /// run summary's serial number.
        /// </summary>
        public int CyclerPosition
        {
            get
            {
                return this.Container.Resolve<IConnectedCyclerManagement>().GetSingleInstrumentBySerialNumber(this.runSummary.CyclerSerialNumber).Position;
            }
        }

        /// <summary>
        /// Blocks until the modal dialog closes and returns its result.
        /// </summary>
        public MessageBoxResult ShowDialog()
        {
            return this.ShowModal();
        }

        /// <summary>
        /// Must be called before the dialog is activated. It stores the controller and marks the
        /// view model as initialized.
        /// </summary>
        public void Initialize(ICyclerEnvironmentController controller, bool isApprovalInProgress)
        {
            this.cyclerEnvironmentController = controller;
            this.isInitialized = true;

            this.isApprovalInProgress = isApprovalInProgress;
            
            if (this.isApprovalInProgress)
            {
                // When approval is already in process, this message is shown and the
                // go-to-approval command stays disabled, because its CanExecute requires
                // isApprovalInProgress to be false.
                this.ApprovalValidationMessage = new RalsatraMessage(ErrorMessages.MessageKeys.FinishRunViewModel_ApprovalInProcess).ToString();
            }
        }

        /// <summary>
        /// Loads the run summary and the comment from the controller, then runs the password check
        /// so the empty-password hint is visible as soon as the dialog opens. Throws
        /// InvalidOperationException if Initialize was never called.
        /// </summary>
        protected override void OnActivate()
        {
            if (this.isInitialized)
            {
                this.runSummary = this.cyclerEnvironmentController.ProcessController.GetRunSummary();

                this.experimentComment = this.runSummary.ExperimentComment;
                this.logger = this.GetLogger();

                this.CheckErrorsAndWarnings();
            }
            else
            {
                throw new InvalidOperationException(TechnicalMessages.FinishRunViewModel_OnActivate_WasNotInitializedException);
            }
        }

        protected override void OnPrepare()
        {
            base.OnPrepare();
        }

        /// <summary>
        /// The close command ignores the requested result and always closes;
        /// OnCloseCommandCanExecute always allows it.
        /// </summary>
        protected override void OnCloseCommandExecute(MessageBoxResult result)
        {
            this.Close();
        }

        protected override bool OnCloseCommandCanExecute(MessageBoxResult result)
        {
            return true;
        }

        /// <summary>
        /// Triggers event to clear password field
        /// </summary>
        private void TriggerClearPassword()
        {
            // The delegate is copied to a local first, so a handler removed between the null check
            // and the call cannot leave a null invocation.
            var clearPasswordFieldDelegate = this.clearPasswordField;

            if (clearPasswordFieldDelegate != null)
            {
                clearPasswordFieldDelegate(this, new EventArgs());
            }
        }

        /// <summary>
        /// Rebuilds validation state from scratch each time: the message list is cleared and the
        /// password flags reset, then the empty-password hint is added back if it still applies.
        /// </summary>
        private void CheckErrorsAndWarnings()
        {
            this.Messages.Clear();

            this.PasswordValidationMessage = string.Empty;
            this.IsPasswordValid = true;

            // Example: signature enabled and Password empty gives the hint text, IsPasswordValid
            // false and one info item. Signature disabled leaves everything cleared.
            if (string.IsNullOrEmpty(this.Password) && this.IsSignatureEnabled)
            {
                var passwordError = new InfoMessageItem(new RalsatraMessage(Ident.Run.Resources.Messages.MessageKeys.FinishRunViewModel_EmptyPassword));
                this.PasswordValidationMessage = passwordError.MessageOnly;
                this.IsPasswordValid = false;

                if (this.Messages.Where(msg => msg.MessageOnly == passwordError.MessageOnly).Count() <= 0)
                {
                    this.Messages.Add(passwordError);
                }
            }
        }

        /// <summary>
        /// With true, the comment and a release status are stored first; the status is chosen by
        /// IsSignatureEnabled. With either argument, the cycler is then released, disposal of its
        /// environment is requested and the dialog closes.
        /// </summary>
        private void ReleaseExperiment(bool releaseExperiment)
        {
            if (releaseExperiment)
            {
                if (this.IsSignatureEnabled)
                {
                    this.cyclerEnvironmentController.ProcessController.UpdateStoredExperimentCommentAndStatus(this.experimentComment, RunReleaseStatus.ManuallyCommittedWithSignature);
                }
                else
                {
                    this.cyclerEnvironmentController.ProcessController.UpdateStoredExperimentCommentAndStatus(this.experimentComment, RunReleaseStatus.ManuallyCommittedWithoutSignature);
                }
            }

            this.cyclerEnvironmentController.ProcessController.ReleaseCycler();

            // The dispose request is keyed by the run's cycler serial number.
            this.eventAggregator.GetEvent<RequestDisposeCyclerEnvironment>().Publish(new RequestDisposeCyclerEnvironmentArgument(this.runSummary.CyclerSerialNumber));
            this.Close();
        }

        #region Save Experiment

        /// <summary>
        /// Method checks the signature if required, releases the run, logs the release and navigates to the approval environment if requested.
        /// In case of an invalid, expired, locked out or deactivated account the release is interrupted and handled accordingly.
        /// </summary>
        private void Release(bool gotoApproval)
        {
            // Built before authentication. The same text is logged later only if no failure branch
            // set isTracking.
            var loggerMessage = new RalsatraMessage(LogMessages.MessageKeys.RunView_Release, this.CyclerName);

            if (this.IsSignatureEnabled)
            {
                AuthenticationResult authResult;

                // Service users are checked with the password plus the session's service-user PIN.
                // Every other user is checked with the password and user name.
                if (this.sessionController.CurrentSession.CurrentUser.IsServiceUser)
                {
                    authResult = this.Container.Resolve<IServiceUserAuthenticationService>().UnlockServiceUserSession(this.Password, this.sessionController.CurrentSession.ServiceUserPin);
                }
                else
                {
                    authResult = this.Container.Resolve<IAuthenticationService>().CheckCredentials(this.Password, this.sessionController.CurrentSession.CurrentUser.UserName);
                }

                // Each status has its own branch: invalid password, expired password, locked out,
                // deactivated and Ok. Any other status matches no branch, so nothing is released.
                if (authResult.Status == AuthenticationStatus.InvalidPassword)
                {
                    // Leaves the dialog open so the user can retry after the audit entry and error
                    // message.
                    this.LoginAuditTrail();
                }
                else
                {
                    if (authResult.Status == AuthenticationStatus.ChangeExpiredPassword)
                    {
                        // Release is finished later in the change-password dialog's Closed
                        // handler.
                        this.ChangePassword(gotoApproval);
                    }
                    else
                    {
                        if (authResult.Status == AuthenticationStatus.AccountLockedOut)
                        {
                            // Order matters: the audit entry and the deactivation dialog use the
                            // current user before EndSession clears the session. Then the result
                            // is set to Cancel, the dialog closes, and the log-on command starts a
                            // new login.
                            this.isTracking = true;
                            var userName = this.sessionController.CurrentSession.CurrentUser.UserName;

                            this.PasswordEnteredManytimesMessage();

                            this.Container.Resolve<IDeactivatedUserDialogViewModel>().ShowDialog(
                                new RalsatraMessage(ErrorMessages.MessageKeys.FinishRunViewModel_WrongPasswordEnteredTooManyTimes_msg),
                                userName);

                            this.DialogResult = MessageBoxResult.Cancel;
                            this.Close();
                            this.sessionController.EndSession();
                            this.Container.Resolve<IApplicationCommands>().LogOnCommand.Execute(EmptyCommandArgument.Empty);
                        }
                        else
                        {
                            if (authResult.Status == AuthenticationStatus.AccountDeactivated)
                            {
                                // AuditTrailUserDeactivatedMessage writes the audit entry, shows
                                // the dialog and sets Cancel before this dialog closes and the
                                // session ends.
                                this.isTracking = true;
                                var userName = this.sessionController.CurrentSession.CurrentUser.UserName;

                                this.AuditTrailUserDeactivatedMessage(userName);
                                this.Close();
                                this.sessionController.EndSession();
                                this.Container.Resolve<IApplicationCommands>().LogOnCommand.Execute(EmptyCommandArgument.Empty);
                            }
                            else
                            {
                                if (authResult.Status == AuthenticationStatus.Ok)
                                {
                                    // Clearing the flag here means an earlier failed attempt in
                                    // this dialog does not stop this successful release from being
                                    // logged.
                                    this.isTracking = false;
                                    this.ReleaseExperiment(true);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Without a signature, a release with UserMustReleaseRun stores the comment and a
                // status. Otherwise only the cycler is released and the dialog closed, and nothing
                // is stored.
                if (this.cyclerEnvironmentController.ProcessController.FinishRunSysSettings.UserMustReleaseRun)
                {
                    this.ReleaseExperiment(true);
                }
                else
                {
                    this.ReleaseExperiment(false);
                }
            }

            // isTracking is set to true on every branch that did not release the run here (invalid
            // password, expired password, locked out, deactivated). That keeps the release from
            // being logged and approval navigation from running after a failed release. For an
            // expired password, both happen later in the change password Closed handler instead.
            if (!this.isTracking)
            {
                // Runs after ReleaseExperiment has already closed the dialog.
                this.GetLogger().Log(RalsatraLogLevel.Notification, RalsatraLogCategory.User, loggerMessage);
            }

            if (!this.isTracking && gotoApproval)
            {
                this.NavigateToApproval();
            }
        }

        /// <summary>
        /// Method writes information about user deactivation to the audit trail table.
        /// </summary>
        private void AuditTrailUserDeactivatedMessage(string userName)
        {
            // The audit entry is written and committed inside its own unit of work, before the
            // deactivation dialog is shown.
            using (IUnitOfWork unitOfWork = this.Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                using (IGenericTransaction transaction = unitOfWork.StartTransaction())
                {
                    var auditTrailMessage = new RalsatraMessage(
                        LogMessages.MessageKeys.FinishRunViewModel_AuditTrail_UserDeactivated,
                        this.sessionController.CurrentSession.CurrentUser.UserName);
                    // Recorded in the login context against the run's experiment id and name.
                    this.Container.Resolve<IIdentAuditTrailLogger>().Log(AuditTrailContext.Login, auditTrailMessage, this.runSummary.ExperimentId, this.runSummary.ExperimentName, false);
                    transaction.Commit();
                }
            }

            this.Container.Resolve<IDeactivatedUserDialogViewModel>().ShowDialog(
                new RalsatraMessage(ErrorMessages.MessageKeys.FinishRunViewModel_UserDeactivated),
                userName);

            // Cancel marks this dialog as not completed; Release closes it afterwards.
            this.DialogResult = MessageBoxResult.Cancel;
        }

        /// <summary>
        /// Method writes information about a password entered wrong too many times to the audit trail table.
        /// </summary>
        private void PasswordEnteredManytimesMessage()
        {
            // Writes only the audit entry. Release shows the lockout dialog itself.
            using (IUnitOfWork unitOfWork = this.Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                using (IGenericTransaction transaction = unitOfWork.StartTransaction())
                {
                    var auditTrailMessage = new RalsatraMessage(LogMessages.MessageKeys.FinishRunViewModel_AuditTrail_PasswordEnteredWrongTooManyTimes_msg, this.sessionController.CurrentSession.CurrentUser.UserName);
                    this.Container.Resolve<IIdentAuditTrailLogger>().Log(AuditTrailContext.Login, auditTrailMessage, this.runSummary.ExperimentId, this.runSummary.ExperimentName, false);
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Method changes password.
        /// </summary>
        private void ChangePassword(bool gotoApproval)
        {
            // Setting isTracking here keeps Release from logging or navigating on return. The
            // Closed handler below does both only if the password change succeeds.
            this.isTracking = true;
            var changePasswordViewModel = this.Container.Resolve<IChangePasswordViewModel>();
            changePasswordViewModel.Show(this.sessionController.CurrentSession.CurrentUser.UserName, this.Password);
            // The sender is cast to INonModalDialog. OK releases the run, logs it and navigates if
            // requested. Any other result cancels and clears the password box so the user can sign
            // again.
            changePasswordViewModel.Closed += (sender, e) =>
                {
                    if (((INonModalDialog)sender).DialogResult == MessageBoxResult.OK)
                    {
                        this.ReleaseExperiment(true);
                        this.GetLogger().Log(RalsatraLogLevel.Notification, RalsatraLogCategory.User, new RalsatraMessage(LogMessages.MessageKeys.RunView_Release, this.CyclerName));

                        if (gotoApproval)
                        {
                            this.NavigateToApproval();
                        }
                    }
                    else
                    {
                        this.DialogResult = MessageBoxResult.Cancel;
                        this.TriggerClearPassword();
                    }
                };
        }

        /// <summary>
        /// Method writes information about an invalid password into the audit trail table and shows an error.
        /// </summary>
        private void LoginAuditTrail()
        {
            // Marks the attempt as failed before doing the audit work, so Release skips logging
            // and navigation.
            this.isTracking = true;

            using (IUnitOfWork unitOfWork = this.Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                using (IGenericTransaction transaction = unitOfWork.StartTransaction())
                {
                    var userName = this.sessionController.CurrentSession.CurrentUser.UserName;
                    // The worklist name is looked up through the experiment repository by
                    // experiment name, because the run summary is not used for it here.
                    var worklistName = this.Container.Resolve<IExperimentRepository>().GetByName(this.runSummary.ExperimentName).WorklistName;

                    // The message combines the experiment, worklist, cycler and user names.
                    var auditTrailMessage = new RalsatraMessage(LogMessages.MessageKeys.FinishRunViewModel_AuditTrail_InvalidPassword, this.runSummary.ExperimentName, worklistName, this.runSummary.CyclerName, userName);

                    this.Container.Resolve<IIdentAuditTrailLogger>()
                        .Log(AuditTrailContext.Login, auditTrailMessage, this.runSummary.ExperimentId, this.runSummary.ExperimentName, false);
                    transaction.Commit();
                }
            }

            this.Container.Resolve<IErrorDialogViewModel>().ShowError(
                new RalsatraMessage(ErrorMessages.MessageKeys.FinishRunViewModel_InvalidPassword),
                ErrorMessages.FinishRunViewModel_ErrorCaption);

            // Raised after the error dialog closes, so the view empties the password field for the
            // next attempt.
            this.TriggerClearPassword();
        }

        /// <summary>
        /// Method publishes message about navigation to approval environment.
        /// </summary>
        private void NavigateToApproval()
        {
            // Logs the navigation, requests a switch to the Approval environment, then publishes
            // the experiment name and the run's start and finish times for the approval side.
            var loggerMessage = new RalsatraMessage(LogMessages.MessageKeys.RunView_ReleaseApproval);
            this.GetLogger().Log(RalsatraLogLevel.Notification, RalsatraLogCategory.User, loggerMessage);
            this.eventAggregator.GetEvent<EnvironmentNavigationRequestEvent>().Publish(new EnvironmentNavigationRequestEventArgs(Environmental.Approval.ToString()));
            var eventParameters = new ProceedToApprovalAfterRunReleaseEventArgs { ExperimentName = this.runSummary.ExperimentName, StartTime = this.runSummary.StartTime, FinishTime = this.runSummary.FinishTime };
            this.eventAggregator.GetEvent<ProceedToApprovalAfterRunReleaseEvent>().Publish(eventParameters);
        }

        #endregion Save Experiment

        #region Commands

        /// <summary>
        /// Each command is bound to its execute and CanExecute handlers.
        /// ReevaluateCommandsCanExecute re-raises both commands.
        /// </summary>
        private void CreateLocalCommands()
        {
            this.ReleaseCommand = new RalsatraCommand(this, this.OnReleaseCommand, this.OnReleaseCommandCanExecute);
            this.ReleaseAndGoToApprovalCommand = new RalsatraCommand(this, this.OnReleaseAndGoToApprovalCommand, this.OnReleaseAndGoToApprovalCommandCanExecute);
        }

        /// <summary>
        /// Gets ReleaseCommand
        /// </summary>
        public RalsatraCommand ReleaseCommand { get; private set; }

        /// <summary>
        /// Code to execute to run the ReleaseCommand
        /// </summary>
        private void OnReleaseCommand(EmptyCommandArgument obj)
        {
            this.Release(false);
        }

        /// <summary>
        /// Check if command ReleaseCommand can currently be ececuted
        /// </summary>
        private bool OnReleaseCommandCanExecute(EmptyCommandArgument obj)
        {
            // Every branch needs initialization, IsValid and the CommitRunWithoutApproval
            // permission. A required signature also needs a non-empty password. Example: signature
            // enabled with Password "" gives false, and "a" gives true if the rest hold.
            if (this.cyclerEnvironmentController.ProcessController.FinishRunSysSettings.UserMustReleaseRun)
            {
                if (this.IsSignatureEnabled)
                {
                    if (this.isInitialized && this.IsValid() && this.sessionController.CurrentUserHasPermission(Dpl.CommitRunWithoutApproval))
                    {
                        return this.Password.Length > 0;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return this.isInitialized && this.IsValid() && this.sessionController.CurrentUserHasPermission(Dpl.CommitRunWithoutApproval);
                }
            }
            else
            {
                return this.isInitialized && this.IsValid() && this.sessionController.CurrentUserHasPermission(Dpl.CommitRunWithoutApproval);
            }
        }

        /// <summary>
        /// Gets ReleaseAndGoToApprovalCommand
        /// </summary>
        public RalsatraCommand ReleaseAndGoToApprovalCommand { get; private set; }

        /// <summary>
        /// Code to execute to run the ReleaseAndGoToApprovalCommand
        /// </summary>
        private void OnReleaseAndGoToApprovalCommand(EmptyCommandArgument obj)
        {
            this.Release(true);
        }

        /// <summary>
        /// Check if command ReleaseAndGoToApprovalCommand can currently be ececuted
        /// </summary>
        private bool OnReleaseAndGoToApprovalCommandCanExecute(EmptyCommandArgument obj)
        {
            // Checked first. A mismatch between the experiment's application mode and the session
            // mode sets ApprovalValidationMessage as a side effect and disables the command. A
            // matching mode does not clear that message.
            if (this.cyclerEnvironmentController.ProcessController.ExperimentApplicationMode != this.sessionController.CurrentSession.Mode)
            {
                this.ApprovalValidationMessage = new RalsatraMessage(
                    ErrorMessages.MessageKeys.FinishRunViewModel_IncorrectApplicationMode,
                    this.cyclerEnvironmentController.ProcessController.ExperimentApplicationMode.DisplayName).ToStringUI();
                return false;
            }

            // Same rules as the release command, plus the GoToApproval permission and no approval
            // already in progress.
            if (this.cyclerEnvironmentController.ProcessController.FinishRunSysSettings.UserMustReleaseRun)
            {
                if (this.IsSignatureEnabled)
                {
                    if (this.isInitialized && this.IsValid() && this.sessionController.CurrentUserHasPermission(Dpl.GoToApproval) && this.sessionController.CurrentUserHasPermission(Dpl.CommitRunWithoutApproval) && !this.isApprovalInProgress)
                    {
                        return this.Password.Length > 0;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return this.isInitialized && this.IsValid() && this.sessionController.CurrentUserHasPermission(Dpl.GoToApproval) && this.sessionController.CurrentUserHasPermission(Dpl.CommitRunWithoutApproval) && !this.isApprovalInProgress;
                }
            }
            else
            {
                return this.isInitialized && this.IsValid() && this.sessionController.CurrentUserHasPermission(Dpl.GoToApproval) && this.sessionController.CurrentUserHasPermission(Dpl.CommitRunWithoutApproval) && !this.isApprovalInProgress;
            }
        }

        /// <summary>
        /// Propagate the RaiseCanExecuteChanged method to other commands that depend on the view model state.
        /// </summary>
        protected override void ReevaluateCommandsCanExecute()
        {
            // The base commands are re-raised first, then both release commands. The Password
            // setter calls this after every change so their enabled state follows the typed text.
            base.ReevaluateCommandsCanExecute();
            this.ReleaseCommand.RaiseCanExecuteChanged();
            this.ReleaseAndGoToApprovalCommand.RaiseCanExecuteChanged();
        }

        #endregion Commands
    }
}
