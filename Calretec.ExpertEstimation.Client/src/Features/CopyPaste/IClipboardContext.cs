using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Copies a grid's items to the clipboard as TClipboardModel and pastes clipboard data into
    /// the grid, under the grid's lock scope.
    /// </summary>
    public interface IClipboardContext<TItemViewModel, TClipboardModel> : IHaveLockScope
    {
        void Copy(IEnumerable<TItemViewModel> source, Action onCompleted = null);

        bool CanPaste(PasteData<TItemViewModel> pasteData);

        void Paste(PasteData<TItemViewModel> pasteData);

        bool CanPasteCell(PasteData<TItemViewModel> pasteData);

        void PasteCell(PasteData<TItemViewModel> pasteData);
    }
}
