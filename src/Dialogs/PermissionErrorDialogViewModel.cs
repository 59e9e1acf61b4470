/*
 * A non-modal error dialog whose close command also needs the current user to hold a named
 * permission. ShowError checks that permission through the session controller before it shows the
 * message.
 */
using Microsoft.Practices.Composite.Regions;
using Unity;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.ApplicationFramework.Presentation.Dialogs;
using System.ComponentModel;
using System.Windows;

namespace Ident.Run.Dialogs
{
    public class PermissionErrorDialogViewModel : BasicNonModalDialogViewModel, IPermissionErrorDialogViewModel
    {
		private bool hasPermission;

		public PermissionErrorDialogViewModel(IUnityContainer container)
			: base(container)
		{

		}

		public void ShowError(RalsatraMessageBase message, string caption, IRegionManager regionManager, string dialogRegionName, string permissionToCheck)
		{
			// Checked before the base call so that HasPermission is already set when the dialog
			// appears.
			HasPermission = Container.Resolve<ISessionController>().CurrentUserHasPermission(permissionToCheck);
			base.ShowError(message, caption, regionManager, dialogRegionName);
		}

		#region INonModalErrorDialogViewModel Members

		protected override bool OnCloseCommandCanExecute(MessageBoxResult result)
		{
			// Without the permission the dialog cannot be closed through this command.
			return base.OnCloseCommandCanExecute(result) && HasPermission;
		}

		public bool HasPermission
		{
			get { return hasPermission; }
			set
			{
				if (hasPermission != value)
				{
					hasPermission = value;
					OnPropertyChanged("HasPermission");
				}
			}
		}

		/// <summary>
		/// True only when the dialog result is OK; any other result counts as not confirmed.
		/// </summary>
		public bool HasConfirmed
		{
			get { return base.DialogResult == MessageBoxResult.OK; }
		}

		#endregion
	}
}
