/*
 * Preview view model for one cycler's status; Initialize supplies the transfer object that Cycler
 * exposes.
 */
using System;
using Ident.Infrastructure.TransferObjects;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Run.Dialogs
{
    public interface ICyclerStatusPreviewViewModel : IViewModel, IDisposable
    {
        void Initialize(CyclerTO cyclerTO);
        CyclerTO Cycler { get; }
    }
}
