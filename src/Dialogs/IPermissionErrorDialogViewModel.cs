/*
 * Non-modal error dialog tied to a permission check, shown through a Composite region manager in a
 * named dialog region.
 */
using Microsoft.Practices.Composite.Regions;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.ApplicationFramework.Presentation.Dialogs;

namespace Ident.Run.Dialogs
{
    public interface IPermissionErrorDialogViewModel : INonModalErrorDialogViewModel
    {
        /// <summary>
        /// The caption, region name and permission are passed as plain strings and are marked as
        /// not needing localization.
        /// </summary>
        void ShowError(RalsatraMessageBase message, [LocalizationRequired(false)] string caption, IRegionManager regionManager,
            [LocalizationRequired(false)] string dialogRegionName, [LocalizationRequired(false)] string permissionToCheck);

        /// <summary>
        /// Tells the caller whether the user confirmed the dialog opened by ShowError.
        /// </summary>
        bool HasConfirmed { get; }
    }
}
