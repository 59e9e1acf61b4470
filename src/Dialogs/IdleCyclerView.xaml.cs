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
		/// The markup holds only an empty layout grid.
		/// </summary>
		public IdleCyclerView()
		{
			InitializeComponent();
		}
	}
}
