/*
 * View model for the idle screen; it only sets its display name to the localized system-idle text.
 */
using Unity;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Ralsatra.ApplicationFramework.Presentation.Utility;

namespace Ident.Run.Dialogs
{
	public class IdleCyclerViewModel : ViewModelBase, IIdleCyclerViewModel
	{
		public IdleCyclerViewModel(IUnityContainer container)
            : base(container)
        {
            DisplayName = CommonLocalizedResourceHelper.SystemIdle;
		}
	}
}
