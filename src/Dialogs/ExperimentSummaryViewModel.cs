/*
 * Supplies the data and editing rules for the experiment summary panel. Initialize must be called
 * with a cycler controller before the view model is prepared. OnPrepare then reads the summary and
 * comment from that controller and decides whether the comment may be edited. When the summary
 * lists assays, it also gathers reusable-data assessment messages from each assay's plugin. Later
 * changes to IsProcessRunning re-evaluate comment editing, and each changed comment is written
 * back to the controller.
 */
#region References

using System;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Unity;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ident.Run.Resources;
using Ident.Infrastructure.TransferObjects;
using Ident.Run.Services;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.ApplicationSettings;
using Ident.Infrastructure.Interfaces.Plugins.ReusableResults;
using Ident.ObjectModel.Profiles.Assay;
using System.Collections.Generic;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using static Ident.Run.Resources.ErrorMessages;
using Ralsatra.ApplicationFramework.Foundation.Data;
using System.Linq;
using Ident.ObjectModel.Experiments;
using System.Globalization;
using System.Text;
using Ralsatra.ApplicationFramework.Internationalization;

#endregion

namespace Ident.Run.Dialogs
{

    public class ExperimentSummaryViewModel: ViewModelBase, IExperimentSummaryViewModel
    {
        #region private fields

        /// <summary>
        /// Source of the summary, the comment and the instrument serial number; assigned only in
        /// Initialize.
        /// </summary>
        private ICyclerEnvironmentController mController;

        private ExperimentSummaryTO mExperimentSummary;

        private string mComment;

        private string mReadOnlyCommentToolTip;

        private bool mCanEditComment;

        /// <summary>
        /// Stays false until Initialize runs, and OnPrepare throws while it is false.
        /// </summary>
        private bool mIsInitialized;

        private bool isProcessRunning;

        private bool mShowReusableDataAssessmentMessage;

        /// <summary>
        /// Distinct assessment messages, each followed by CRLF; empty when the assessment found no
        /// messages, and null if the assessment never ran.
        /// </summary>
        private string mReusableDataAssessmentMessages;

        #endregion

        #region Constructors

        public ExperimentSummaryViewModel(IUnityContainer container)
            : base(container)
        {
            CreateLocalCommands();

            DisplayName = ApplicationMessages.ExperimentSummaryView_Title;
            // Used to validate that the view model has been initialized
            mIsInitialized = false;
        }

        #endregion

        #region Base Class Methods

        /// <summary>
        /// Requires Initialize to have run, then copies the controller's summary and comment into
        /// bindable properties and derives the editing and assessment state.
        /// </summary>
        protected override void OnPrepare()
        {
            if (!mIsInitialized)
            {
                throw new RalsatraException(new RalsatraMessage(MessageKeys.ExperimentSummaryView_NotInitialized));
            }

            ExperimentSummary = mController.ProcessController.GetExperimentSummary;
            
            // Assigning through the property also passes the value back to the controller via
            // SetExperimentComment whenever it differs from the current field.
            Comment = mController.ProcessController.GetExperimentComment;

            // Determines when to allow the user to edit the comment
            if (!Container.Resolve<IFinishRunSettingsService>().UserMustReleaseRun)
            {
                // When run release is not mandatory, editing needs both the comment permission and
                // a running process; for example, permission granted but process stopped gives
                // false.
                CanEditComment = Container.Resolve<ISessionController>().CurrentUserHasPermission(Security.KeyRunCommentView) && IsProcessRunning;
            }
            else
            {
                // When the user must release the run, permission alone decides, and later
                // IsProcessRunning changes leave this value untouched.
                CanEditComment = Container.Resolve<ISessionController>().CurrentUserHasPermission(Security.KeyRunCommentView);
            }

            // Assessment runs only when the summary lists at least one assay; otherwise the
            // message fields keep their earlier values.
            if (ExperimentSummary.ExperimentAssays != null && ExperimentSummary.ExperimentAssays.Count > 0)
            {
                CanAssaysBePendingAfterRun();
            }
        }

        #endregion

        #region IExperimentSummaryViewModel

        /// <summary>
        /// Initilizes the ViewModel with a cycler controller to monitor the environment.
        /// </summary>
        /// <param name="controller">Controller to monitor the cycler</param>
        public void Initialize(ICyclerEnvironmentController controller)
        {
            mController = controller;
            mIsInitialized = true;
        }

        /// <summary>
        /// The experiment summary to be displayed
        /// </summary>
        public ExperimentSummaryTO ExperimentSummary
        {
            get { return mExperimentSummary; }
            set
            {
                // Notifies bindings only when a different instance is assigned; the comparison is
                // by reference unless the transfer type overloads the operator.
                if (mExperimentSummary != value)
                {
                    mExperimentSummary = value;
                    OnPropertyChanged("ExperimentSummary");
                }
            }
        }

        /// <summary>
        /// The comment for the experiment
        /// </summary>
        public string Comment
        {
            get { return mComment; }
            set
            {
                // String comparison is by value, so reassigning the same text neither notifies nor
                // calls the controller.
                if (mComment != value)
                {
                    mComment = value;
                    OnPropertyChanged("Comment");

                    // Every accepted change is forwarded to the controller at once, including a
                    // non-null value loaded in OnPrepare.
                    mController.SetExperimentComment(mComment);                      
                }
            }
        }

        /// <summary>
        /// Tool tip shown when the comment cannot be edited
        /// </summary>
        public string ReadOnlyCommentToolTip
        {
            get { return mReadOnlyCommentToolTip;}
            set { mReadOnlyCommentToolTip = value; }
        }

        /// <summary>
        /// Determines whether to allow editing the comment field
        /// </summary>
        public bool CanEditComment
        {
            get { return mCanEditComment; }
            private set
            {
                if (mCanEditComment != value)
                {
                    mCanEditComment = value;
                    // The tooltip text is set only on a change to false; a change to true keeps
                    // whatever text it already held.
                    if (!value)
                    {
                        ReadOnlyCommentToolTip = Messages.ExperimentSummaryView_CommentDisabled_msg;
                    }
                    
                    OnPropertyChanged("CanEditComment");
                    OnPropertyChanged("ReadOnlyCommentToolTip");
                }
            }
        }

        /// <summary>
        /// Specifies whether the process is executing.
        /// </summary>
        public bool IsProcessRunning
        {
            get { return this.isProcessRunning; }
            set
            {
                if (this.isProcessRunning != value)
                {
                    this.isProcessRunning = value;
                    OnPropertyChanged("IsProcessRunning");

                    // Determines when to allow the user to edit the comment field
                    if (!Container.Resolve<IFinishRunSettingsService>().UserMustReleaseRun)
                    {
                        // Re-evaluated only when run release is not mandatory; for example, with
                        // permission, starting the process makes the comment editable and stopping
                        // it makes it read-only.
                        CanEditComment = Container.Resolve<ISessionController>().CurrentUserHasPermission(Security.KeyRunCommentView) && IsProcessRunning;
                    }                    
                }                
            }
        }

        public bool ShowReusableDataAssessmentMessage
        {
            get { return mShowReusableDataAssessmentMessage; }
            set
            {
                if (mShowReusableDataAssessmentMessage != value)
                {
                    mShowReusableDataAssessmentMessage = value;
                    OnPropertyChanged("ShowReusableDataAssessmentMessage");
                }
            }
        }

        public string ReusableDataAssessmentMessages
        {
            get { return mReusableDataAssessmentMessages; }
            set
            {
                if (mReusableDataAssessmentMessages != value)
                {
                    mReusableDataAssessmentMessages = value;
                    OnPropertyChanged("ReusableDataAssessmentMessages");
                }
            }
        }
        #endregion

        #region Event Handling Methods
        protected override void ReevaluateCommandsCanExecute()
        {
            base.ReevaluateCommandsCanExecute();            
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Collects reusable-data assessment messages for every assay of the named experiment, each
        /// from the plugin that owns that assay's profile, and stores their distinct texts.
        /// </summary>
        private void CanAssaysBePendingAfterRun()
        {
            var str = new StringBuilder();
            var messageList = new List<RalsatraMessage>();
            
            // All repository reads run inside one unit of work, which is disposed when the block
            // ends, even on an exception.
            using (var unitOfWork = Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                // The experiment is looked up by the name carried in the summary, so the assays
                // assessed come from the stored experiment, not from the summary's list.
                Experiment experiment = Container.Resolve<IExperimentRepository>().GetByName(mExperimentSummary.ExperimentName);
                IAssayProfileRepository assayProfileRepository = Container.Resolve<IAssayProfileRepository>();
               
                foreach (Assay assay in experiment.Assays)
                {                    
                    var assayProfile = assayProfileRepository.GetByNameVersionAndModePrefetched(assay.AssayProfileKey);
                    // Each assay profile names its plugin, so different assays can be assessed by
                    // different reusable-data services.
                    var pluginReusableDataService = Container.Resolve<IPluginManager>().Resolve<IPluginReusableDataService>(assayProfile.PluginKey);
                    // Each call gets the profile, the whole experiment and the controller's
                    // instrument serial number.
                    var messages =pluginReusableDataService.GetReusableDataAssessmentMessages(assayProfile, experiment, mController.InstrumentSerialNumber);

                    foreach (RalsatraMessage message in messages)
                    {
                        messageList.Add(message);
                    }
                }

                if(messageList.Count() > 0)
                {
                    mShowReusableDataAssessmentMessage = true;
                    // Distinct relies on the message type's equality, so equal messages reported
                    // by several assays appear once; each is followed by CRLF.
                    foreach (var message in messageList.Distinct())
                    {
                        str.Append(message);
                        str.Append("\r\n");
                    }
                } 
            }
            // Runs outside the using block; with no messages the builder is empty and the field
            // becomes an empty string.
            mReusableDataAssessmentMessages = Convert.ToString(str, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Creates the local commands.
        /// </summary>
        private void CreateLocalCommands()
        {

            
        }
        #endregion
    }
}
