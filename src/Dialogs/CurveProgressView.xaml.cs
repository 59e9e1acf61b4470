using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Run.Dialogs
{
    /// <summary>
    /// View Logic for <see cref="CurveProgressView"/>.
    /// </summary>
    public partial class CurveProgressView : QiaViewBase, ICurveProgressView
    {
        /// <summary>
        /// Cached so release removes the handlers from the same instance they were added to,
        /// without reading DataContext again.
        /// </summary>
        private CurveProgressViewModel _vm;

        /// <summary>
        /// Initializes a new instance of the CurveProgressView class.
        /// </summary>
        public CurveProgressView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called when after view model exchanged while this view listens for events of the old view model.
        /// </summary>
        /// <param name="newViewModel">The new view model.</param>
        protected override void OnAddAllViewModelHandlers(IViewModel newViewModel)
        {
            base.OnAddAllViewModelHandlers(newViewModel);
            // Requires DataContext to be a CurveProgressViewModel by now; otherwise the cast
            // yields null and the next line throws.
            _vm = DataContext as CurveProgressViewModel;
            _vm.AutoScaleRequested += Vm_AutoScaleRequested;
            _vm.ZoomResetRequested += Vm_ResetZoomRequested;
        }

        /// <summary>
        /// Called when removing the old view model.
        /// </summary>
        /// <param name="oldViewModel">The old view model.</param>
        protected override void OnReleaseAllViewModelHandlers(IViewModel oldViewModel)
        {
            base.OnReleaseAllViewModelHandlers(oldViewModel);
            // Uses the cached instance; without these removals the old view model's events keep a
            // reference to this view.
            _vm.AutoScaleRequested -= Vm_AutoScaleRequested;
            _vm.ZoomResetRequested -= Vm_ResetZoomRequested;
        }

        /// <summary>
        /// Zoom reset and auto-scale are requested by the view model through events and carried out
        /// on curveControl here, on the view side.
        /// </summary>
        private void Vm_ResetZoomRequested(object sender, EventArgs e)
        {
            curveControl.ResetZoom();
        }

        /// <summary>
        /// Handles the auto scale request of the view model.
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">EventArgs.</param>
        private void Vm_AutoScaleRequested(object sender, EventArgs e)
        {
            curveControl.AutoScale();
        }

        /// <summary>
        /// Forwards the cancel menu item click to the curve control.
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">RoutedEventArgs.</param>
        private void MenuItemCancel_Click(object sender, RoutedEventArgs e)
        {
            // The context menu is declared in this view's XAML, so its Click handlers live here
            // and pass sender and args on unchanged to curveControl.
            curveControl.MenuItemCancel_Click(sender, e);
        }

        /// <summary>
        /// Forwards the deselect menu item click to the curve control.
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">RoutedEventArgs.</param>
        private void MenuItemDeselect_Click(object sender, RoutedEventArgs e)
        {
            curveControl.MenuItemDeselect_Click(sender, e);
        }

        /// <summary>
        /// Forwards the select menu item click to the curve control.
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">RoutedEventArgs.</param>
        private void MenuItemSelect_Click(object sender, RoutedEventArgs e)
        {
            curveControl.MenuItemSelect_Click(sender, e);
        }

        /// <summary>
        /// Forwards the zoom menu item click to the curve control.
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">RoutedEventArgs.</param>
        private void MenuItemZoom_Click(object sender, RoutedEventArgs e)
        {
            curveControl.MenuItemZoom_Click(sender, e);
        }
    }
}
