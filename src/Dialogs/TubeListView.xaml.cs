/*
 * Code-behind for the tube data grid that links mouse and drag selection to the view model. The
 * view model's HighlightedTubesChanged event replaces the grid's selection. A left click on a row
 * records that tube and marks the view highlighted. When a drag selection ends, the clicked tube
 * and the other end of the selection go to ToggleSelectingRange, and then the grid selection and
 * the recorded tube are cleared.
 */
using Ident.Infrastructure.TransferObjects;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Ralsatra.ApplicationFramework.Presentation.Utility;
using Qiagen.Theme.AttachedBehaviors;
using Xceed.Wpf.DataGrid;

namespace Ident.Run.Dialogs
{
	/// <summary>
	/// Interaction logic for TubeListView.xaml
	/// </summary>
	public partial class TubeListView : QiaViewBase, ITubeListView
	{
		/// <summary>
		/// Tube under the last left click; it is reset after each drag selection.
		/// </summary>
		TubeTO latestTube;

		public static readonly DependencyProperty IsHighlightedProperty =
			DependencyProperty.Register("IsHighlighted", typeof(bool), typeof(TubeListView), new UIPropertyMetadata(false));

		public TubeListView()
		{
			InitializeComponent();
		}

		protected override void OnAddAllViewModelHandlers(IViewModel newViewModel)
		{
			// The subscription is removed in OnReleaseAllViewModelHandlers, so a replaced view
			// model stops driving this grid.
			base.OnAddAllViewModelHandlers(newViewModel);
			((TubeListViewModel)ViewModel).HighlightedTubesChanged += TubeListView_HighlightedTubesChanged;
		}

		protected override void OnReleaseAllViewModelHandlers(IViewModel oldViewModel)
		{
			((TubeListViewModel)ViewModel).HighlightedTubesChanged -= TubeListView_HighlightedTubesChanged;
			base.OnReleaseAllViewModelHandlers(oldViewModel);
		}

		public bool IsHighlighted
		{
			get { return (bool)GetValue(IsHighlightedProperty); }
			set { SetValue(IsHighlightedProperty, value); }
		}

		private void TubeListView_HighlightedTubesChanged(object sender, HighlightedTubesChangedEventArgs e)
		{
			dgTubeList.SelectedItems.Clear();
			foreach (TubeTO tube in e.HighlightedTubes)
				dgTubeList.SelectedItems.Add(tube);

			// The view is highlighted only when the grid's current item is one of the highlighted
			// tubes.
			if (dgTubeList.SelectedItems.Count == 0)
				IsHighlighted = false;
			else
				IsHighlighted = dgTubeList.SelectedItems.Contains(dgTubeList.CurrentItem);
		}

		/// <summary>
		/// Starts with no row selected.
		/// </summary>
		private void DataGrid_Loaded(object sender, RoutedEventArgs e)
		{
			((DataGridControl)sender).SelectedIndex = -1;
		}

		private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			var row = ((DependencyObject)e.OriginalSource).FindParentOfType<DataRow>();
			if (row == null)
				return;
			var tube = row.DataContext as TubeTO;
			if (tube == null)
				return;
			latestTube = tube;
			IsHighlighted = true;
		}

		private void DataGridScrollBehavior_DragSelectionFinished(object sender, DragSelectionFinishedEventArgs e)
		{
			var items = dgTubeList.GlobalSelectedItems as IEnumerable<object>;
			if (items != null && latestTube != null)
			{
				var firstTube = items.FirstOrDefault() as TubeTO;
				var lastTube = items.LastOrDefault() as TubeTO;

				if (firstTube != null && lastTube != null)
				{
					// If the clicked tube is the first selected item, the range runs to the last
					// one; otherwise it runs to the first. The clicked tube is always one end of
					// the range.
					var selectedTube = latestTube == firstTube ? lastTube : firstTube;
					((TubeListViewModel)ViewModel).ToggleSelectingRange(latestTube, selectedTube);
				}
			}
			// Cleared even when no range was passed on, so the grid does not keep the drag
			// selection itself.
			dgTubeList.SelectedItems.Clear();
			latestTube = null;
			IsHighlighted = false;
		}
	}
}
