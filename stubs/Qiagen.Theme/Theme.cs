// Stand-in for the WPF theme library Qiagen.Theme: the drag-selection behaviour the tube list view
// keeps as a resource, and the Utility namespace the finish-run view model imports. WPF does not run
// here: this compiles and is never used.
using System;

namespace Qiagen.Theme.AttachedBehaviors
{
    /// <summary>Reports the end of a drag selection over a data grid's rows.</summary>
    public class DataGridScrollBehavior
    {
        // Raised by the grid's drag selection, which is not rebuilt here.
#pragma warning disable CS0067
        public event EventHandler<DragSelectionFinishedEventArgs> DragSelectionFinished;
#pragma warning restore CS0067
    }

    /// <summary>Arguments of DataGridScrollBehavior.DragSelectionFinished.</summary>
    public class DragSelectionFinishedEventArgs : EventArgs
    {
    }
}

namespace Qiagen.Theme.Utility
{
    // FinishRunViewModel imports this namespace but calls nothing in it (its message items are the
    // framework's, Ralsatra.ApplicationFramework.Presentation.Dialogs). A namespace exists only
    // through a type, so this one holds an empty internal marker.
    internal static class NamespaceMarker
    {
    }
}
