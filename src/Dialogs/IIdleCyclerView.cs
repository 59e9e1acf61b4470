using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Run.Dialogs
{
    /// <summary>
    /// The view of IdleCyclerViewModel, as the container maps it.
    /// </summary>
    public interface IIdleCyclerView : IView
    {
    }
}
