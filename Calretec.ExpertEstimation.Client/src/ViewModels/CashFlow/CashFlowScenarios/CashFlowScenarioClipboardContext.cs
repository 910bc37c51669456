using System;
using System.Collections.Generic;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarios
{
    /// <summary>
    /// Clipboard context of the cash flow scenarios grid. No clipboard format holds this grid's model, so Copy
    /// writes the grid's selected cells; pastes go through the paste strategies registered for
    /// this grid.
    /// </summary>
    public class CashFlowScenarioClipboardContext : StrategyClipboardContextBase<CashFlowScenarioModel, CashFlowScenarioListClipboardModel>
    {
        public CashFlowScenarioClipboardContext(IEnumerable<Meta<IPasteStrategy, IPasteMetadata>> pasteStrategies, IClipboardManager clipboardManager, IClientEventBroker clientEventBroker)
            : base(pasteStrategies, clipboardManager, clientEventBroker)
        {
        }

        public override void Copy(IEnumerable<CashFlowScenarioModel> source, Action onCompleted = null)
        {
            SetClipboardData(ClipboardDataFormats.None, null, onCompleted);
        }
    }
}
