using System;
using System.Collections.Generic;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadGroupNomination
{
    /// <summary>
    /// Clipboard context of the spread group nominations grid. No clipboard format holds this grid's model, so Copy
    /// writes the grid's selected cells; pastes go through the paste strategies registered for
    /// this grid.
    /// </summary>
    public class SpreadGroupNominationClipboardContext : StrategyClipboardContextBase<SpreadGroupNominationItemViewModel, SpreadGroupNominationClipboardModel>
    {
        public SpreadGroupNominationClipboardContext(IEnumerable<Meta<IPasteStrategy, IPasteMetadata>> pasteStrategies, IClipboardManager clipboardManager, IClientEventBroker clientEventBroker)
            : base(pasteStrategies, clipboardManager, clientEventBroker)
        {
        }

        public override void Copy(IEnumerable<SpreadGroupNominationItemViewModel> source, Action onCompleted = null)
        {
            SetClipboardData(ClipboardDataFormats.None, null, onCompleted);
        }
    }
}
