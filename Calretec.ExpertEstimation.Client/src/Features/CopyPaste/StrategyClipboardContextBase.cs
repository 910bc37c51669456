using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Base of the grid clipboard contexts that paste only through the paste strategies registered
    /// for their grid's PasteData type: a grid with no strategy for a format can't take it.
    /// Copy writes the grid's own cell formats, with the clipboard model under its format when the
    /// grid has one.
    /// </summary>
    public abstract class StrategyClipboardContextBase<TItemViewModel, TClipboardModel> : PasteCellClipboardContextBase<TItemViewModel, TClipboardModel>
    {
        private readonly IEnumerable<Meta<IPasteStrategy, IPasteMetadata>> _pasteStrategies;

        protected StrategyClipboardContextBase(IEnumerable<Meta<IPasteStrategy, IPasteMetadata>> pasteStrategies, IClipboardManager clipboardManager, IClientEventBroker clientEventBroker)
            : base(clientEventBroker, clipboardManager)
        {
            _pasteStrategies = pasteStrategies;
        }

        /// <summary>
        /// Copies the selected cells of the grid (when its view supplies them) and, with a format,
        /// the clipboard model under it; with neither, the clipboard is left as it is.
        /// </summary>
        protected void SetClipboardData(ClipboardDataFormats format, object clipboardModel, Action onCompleted)
        {
            var request = new CopySelectedCellsToClipboardClientRequest(LockScope);
            EventBroker.PublishClientRequest(request, false);

            var clipboardData = request.ClipboardFormats;
            if (format != ClipboardDataFormats.None)
            {
                clipboardData[format.ToString()] = clipboardModel;
            }

            // With no format (a view that copied through its grid itself), the clipboard stays as
            // the grid left it.
            if (clipboardData.Count > 0)
            {
                ClipboardManager.SetClipboardData(clipboardData);
            }

            onCompleted?.Invoke();
        }

        public override bool CanPaste(PasteData<TItemViewModel> pasteData)
        {
            return pasteData.Format != ClipboardDataFormats.None && GetPasteStrategies(_pasteStrategies, pasteData).Any();
        }

        public override void Paste(PasteData<TItemViewModel> pasteData)
        {
            GetPasteStrategies(_pasteStrategies, pasteData).FirstOrDefault()?.Value.Execute(LockScope, pasteData);
        }

        public override bool CanPasteCell(PasteData<TItemViewModel> pasteData)
        {
            return ClipboardManager.GetCurrentClipboardContents().GetCsvContent().IsDataValidForPasteCell() &&
                   GetPasteCellStrategy() != null;
        }

        public override void PasteCell(PasteData<TItemViewModel> pasteData)
        {
            GetPasteCellStrategy()?.Value.Execute(LockScope, pasteData);
        }

        private Meta<IPasteStrategy, IPasteMetadata> GetPasteCellStrategy()
        {
            return _pasteStrategies.FirstOrDefault(p => p.Metadata.Format == ClipboardDataFormats.SingleColumnMultipleRow &&
                                                        p.Metadata.PasteDataType == typeof(PasteData<TItemViewModel>));
        }
    }
}
