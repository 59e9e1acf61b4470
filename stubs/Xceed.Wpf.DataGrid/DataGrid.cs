// Stand-in for the Xceed WPF data grid, written from the module's callers (TubeListView): the grid
// control with its selection and columns, and the row control. WPF does not run here: this compiles
// and is never created.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/datagrid", "Xceed.Wpf.DataGrid")]

namespace Xceed.Wpf.DataGrid
{
    /// <summary>A grid of the items of ItemsSource, one row each, with the given columns.</summary>
    public class DataGridControl : ItemsControl
    {
        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register(
            nameof(SelectedIndex), typeof(int), typeof(DataGridControl),
            new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty CurrentItemProperty = DependencyProperty.Register(
            nameof(CurrentItem), typeof(object), typeof(DataGridControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private readonly List<object> selectedItems = new List<object>();

        /// <summary>The index of the selected item; -1 for none.</summary>
        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        /// <summary>The item of the row that has the focus.</summary>
        public object CurrentItem
        {
            get { return GetValue(CurrentItemProperty); }
            set { SetValue(CurrentItemProperty, value); }
        }

        /// <summary>The selected items, in the order they were selected.</summary>
        public IList SelectedItems
        {
            get { return selectedItems; }
        }

        /// <summary>The selection across the whole grid; with no detail grids, the same items as SelectedItems.</summary>
        public IList GlobalSelectedItems
        {
            get { return selectedItems; }
        }

        /// <summary>The columns, filled from XAML.</summary>
        public Collection<Column> Columns { get; } = new Collection<Column>();
    }

    /// <summary>A column showing one property of each row's item.</summary>
    public class Column
    {
        /// <summary>The name of the item's property the column shows.</summary>
        public string FieldName { get; set; }

        /// <summary>The column's header.</summary>
        public object Title { get; set; }
    }

    /// <summary>A row of the grid; its DataContext is the row's item.</summary>
    public class DataRow : Control
    {
    }
}
