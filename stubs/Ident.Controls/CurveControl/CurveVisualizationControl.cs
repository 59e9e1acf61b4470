// Stand-in for the host application's control library Ident.Controls: the chart that draws a run's
// curves, with the properties the curve progress view binds and the methods its code-behind calls.
// WPF does not run here: this compiles and is never created.
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Ident.Controls.CurveControl
{
    /// <summary>
    /// Draws CurveData over an X range from MinXWidth.X to MaxXWidth.X; the user selects curves
    /// (SelectedCurves) and points at one (MouseOverCurve), both written back to the bindings.
    /// </summary>
    public class CurveVisualizationControl : Control
    {
        public static readonly DependencyProperty CurveDataProperty = DependencyProperty.Register(
            nameof(CurveData), typeof(IEnumerable), typeof(CurveVisualizationControl));

        public static readonly DependencyProperty SelectedCurvesProperty = DependencyProperty.Register(
            nameof(SelectedCurves), typeof(IEnumerable), typeof(CurveVisualizationControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty MouseOverCurveProperty = DependencyProperty.Register(
            nameof(MouseOverCurve), typeof(object), typeof(CurveVisualizationControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty MinXWidthProperty = DependencyProperty.Register(
            nameof(MinXWidth), typeof(Point), typeof(CurveVisualizationControl));

        public static readonly DependencyProperty MaxXWidthProperty = DependencyProperty.Register(
            nameof(MaxXWidth), typeof(Point), typeof(CurveVisualizationControl));

        public static readonly DependencyProperty XAxisFlippedProperty = DependencyProperty.Register(
            nameof(XAxisFlipped), typeof(bool), typeof(CurveVisualizationControl));

        public static readonly DependencyProperty XAxisLabelProperty = DependencyProperty.Register(
            nameof(XAxisLabel), typeof(string), typeof(CurveVisualizationControl));

        /// <summary>The curves to draw.</summary>
        public IEnumerable CurveData
        {
            get { return (IEnumerable)GetValue(CurveDataProperty); }
            set { SetValue(CurveDataProperty, value); }
        }

        /// <summary>The curves the user selected.</summary>
        public IEnumerable SelectedCurves
        {
            get { return (IEnumerable)GetValue(SelectedCurvesProperty); }
            set { SetValue(SelectedCurvesProperty, value); }
        }

        /// <summary>The curve under the mouse, or null.</summary>
        public object MouseOverCurve
        {
            get { return GetValue(MouseOverCurveProperty); }
            set { SetValue(MouseOverCurveProperty, value); }
        }

        /// <summary>The lower end of the X axis (X) and of the Y axis (Y).</summary>
        public Point MinXWidth
        {
            get { return (Point)GetValue(MinXWidthProperty); }
            set { SetValue(MinXWidthProperty, value); }
        }

        /// <summary>The upper end of the X axis (X) and of the Y axis (Y).</summary>
        public Point MaxXWidth
        {
            get { return (Point)GetValue(MaxXWidthProperty); }
            set { SetValue(MaxXWidthProperty, value); }
        }

        /// <summary>Whether the X axis runs from high to low values.</summary>
        public bool XAxisFlipped
        {
            get { return (bool)GetValue(XAxisFlippedProperty); }
            set { SetValue(XAxisFlippedProperty, value); }
        }

        public string XAxisLabel
        {
            get { return (string)GetValue(XAxisLabelProperty); }
            set { SetValue(XAxisLabelProperty, value); }
        }

        // The chart's drawing, zoom and selection are not rebuilt here: the methods the view
        // calls do nothing.

        /// <summary>Undoes the user's zoom.</summary>
        public void ResetZoom()
        {
        }

        /// <summary>Fits the X axis to the curves again.</summary>
        public void AutoScale()
        {
        }

        /// <summary>The context menu's Zoom item.</summary>
        public void MenuItemZoom_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>The context menu's Select item.</summary>
        public void MenuItemSelect_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>The context menu's Deselect item.</summary>
        public void MenuItemDeselect_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>The context menu's Cancel item.</summary>
        public void MenuItemCancel_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
