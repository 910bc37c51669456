using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics.CalculationSheet
{
    /// <summary>
    /// Signals that the first line was added to the empty metric calculation sheet of the given
    /// scope, so its view can put the caret in the new line.
    /// </summary>
    public class InitialMetricCalculationSheetLineAddedClientMessage : ScopedClientMessageBase
    {
        public InitialMetricCalculationSheetLineAddedClientMessage(Guid scopeId) : base(scopeId) { }
    }
}
