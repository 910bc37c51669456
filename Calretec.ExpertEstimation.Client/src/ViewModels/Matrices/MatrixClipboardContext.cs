using System;
using System.Collections.Generic;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.Matrices
{
    /// <summary>
    /// Clipboard context of the matrices grid. No clipboard format holds this grid's model, so Copy
    /// writes the grid's selected cells; pastes go through the paste strategies registered for
    /// this grid.
    /// </summary>
    public class MatrixClipboardContext : StrategyClipboardContextBase<MatrixViewModel, MatricesClipboardModel>
    {
        public MatrixClipboardContext(IEnumerable<Meta<IPasteStrategy, IPasteMetadata>> pasteStrategies, IClipboardManager clipboardManager, IClientEventBroker clientEventBroker)
            : base(pasteStrategies, clipboardManager, clientEventBroker)
        {
        }

        public override void Copy(IEnumerable<MatrixViewModel> source, Action onCompleted = null)
        {
            SetClipboardData(ClipboardDataFormats.None, null, onCompleted);
        }
    }
}
