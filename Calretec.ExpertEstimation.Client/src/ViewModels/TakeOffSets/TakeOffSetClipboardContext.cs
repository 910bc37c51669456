/*
 * Copies take-off sets by asking the take-off query service for their clipboard models and placing
 * them on the clipboard under the TakeOffSet format. Pasting goes through the strategies handed to
 * the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.TakeOffs.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets
{
    /// <summary>
    /// Clipboard context of the take-off sets grid: copied sets go to the clipboard as the
    /// server's clipboard models of those sets under the TakeOffSet format, which PasteTakeOffSets
    /// pastes.
    /// </summary>
    public class TakeOffSetClipboardContext : StrategyClipboardContextBase<TakeOffSetItemViewModel, TakeOffSetClipboardModel[]>
    {
        private readonly ITakeOffQueryService _takeOffQueryService;

        public TakeOffSetClipboardContext(IEnumerable<Meta<IPasteStrategy, IPasteMetadata>> pasteStrategies, IClipboardManager clipboardManager,
            IClientEventBroker clientEventBroker, ITakeOffQueryService takeOffQueryService)
            : base(pasteStrategies, clipboardManager, clientEventBroker)
        {
            _takeOffQueryService = takeOffQueryService;
        }

        public override void Copy(IEnumerable<TakeOffSetItemViewModel> source, Action onCompleted = null)
        {
            // The ids keep the grid's selection order, and an empty selection sends an empty id
            // list. The service call returns before the clipboard is written, so the clipboard
            // holds only the sets the server returned.
            var clipboardModel = new TakeOffSetsClipboardModel
            {
                TakeOffSets = _takeOffQueryService.GetTakeOffSetForClipboard(new GetTakeOffSetForClipboardRequest
                {
                    TakeOffSetIds = source.Select(s => s.Id).ToList()
                }).ClipboardModels.ToArray()
            };

            // onCompleted is passed on unchanged to the base class, which decides when it runs.
            SetClipboardData(ClipboardDataFormats.TakeOffSet, clipboardModel, onCompleted);
        }
    }
}
