using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Run.Dialogs
{
    /// <summary>
    /// The view of CurveProgressViewModel, as the container maps it.
    /// </summary>
    public interface ICurveProgressView : IView
    {
    }
}
