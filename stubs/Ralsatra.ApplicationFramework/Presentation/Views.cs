// Stand-in for the framework's view side: the base of the views and the basic dialog view. These
// are WPF controls; WPF does not run here, so they are compiled and never created.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ralsatra.ApplicationFramework.Presentation.MVVM
{
    /// <summary>Base of the views: shows its view model, which is also its data context.</summary>
    public class QiaViewBase : UserControl, IView
    {
        private IViewModel viewModel;

        /// <summary>Setting it releases the handlers on the old view model before adding them to the new one.</summary>
        public IViewModel ViewModel
        {
            get { return viewModel; }
            set
            {
                if (viewModel != null)
                {
                    OnReleaseAllViewModelHandlers(viewModel);
                }

                viewModel = value;
                DataContext = value;
                if (value != null)
                {
                    OnAddAllViewModelHandlers(value);
                }
            }
        }

        /// <summary>A hook for the maker's debugging of view construction; nothing to do here.</summary>
        public static void debuggHelper()
        {
        }

        protected virtual void OnAddAllViewModelHandlers(IViewModel newViewModel)
        {
        }

        protected virtual void OnReleaseAllViewModelHandlers(IViewModel oldViewModel)
        {
        }
    }
}

namespace Ralsatra.ApplicationFramework.Presentation.Dialogs
{
    /// <summary>The view of BasicNonModalDialogViewModel and of dialogs without a view of their own.</summary>
    public class BasicNonModalDialogView : QiaViewBase
    {
    }
}

namespace Ralsatra.ApplicationFramework.Presentation.Utility
{
    public static class VisualTreeExtensions
    {
        /// <summary>The nearest ancestor of the element in the visual tree that is a T, or null.</summary>
        public static T FindParentOfType<T>(this DependencyObject element) where T : class
        {
            for (var parent = VisualTreeHelper.GetParent(element); parent != null; parent = VisualTreeHelper.GetParent(parent))
            {
                if (parent is T match) return match;
            }

            return null;
        }
    }
}
