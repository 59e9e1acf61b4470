using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Run.Dialogs
{
    /// <summary>
    /// The view of CyclerEnvironmentViewModel, as the container maps it.
    /// </summary>
    public interface ICyclerEnvironmentView : IView
    {
    }
}
