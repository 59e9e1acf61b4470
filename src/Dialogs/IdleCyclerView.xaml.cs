using System.Windows;
using System.Windows.Controls;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Run.Dialogs
{
	/// <summary>
	/// Interaction logic for IdleCyclerView.xaml
	/// </summary>
	public partial class IdleCyclerView : QiaViewBase, IIdleCyclerView
	{
		/// <summary>
		/// The markup holds the layout grid with the view model's display name.
		/// </summary>
		public IdleCyclerView()
		{
			InitializeComponent();
		}
	}
}
