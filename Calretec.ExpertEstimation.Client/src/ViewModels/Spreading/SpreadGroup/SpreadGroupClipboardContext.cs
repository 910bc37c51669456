using System;
using System.Collections.Generic;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadGroup
{
    /// <summary>
    /// Clipboard context of the spread groups grid. No clipboard format holds this grid's model, so Copy
    /// writes the grid's selected cells; pastes go through the paste strategies registered for
    /// this grid.
    /// </summary>
    public class SpreadGroupClipboardContext : StrategyClipboardContextBase<SpreadGroupItemViewModel, SpreadGroupListClipboardModel>
    {
        public SpreadGroupClipboardContext(IEnumerable<Meta<IPasteStrategy, IPasteMetadata>> pasteStrategies, IClipboardManager clipboardManager, IClientEventBroker clientEventBroker)
            : base(pasteStrategies, clipboardManager, clientEventBroker)
        {
        }

        public override void Copy(IEnumerable<SpreadGroupItemViewModel> source, Action onCompleted = null)
        {
            SetClipboardData(ClipboardDataFormats.None, null, onCompleted);
        }
    }
}
