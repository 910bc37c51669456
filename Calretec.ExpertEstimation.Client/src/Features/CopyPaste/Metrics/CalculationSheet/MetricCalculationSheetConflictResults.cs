using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics.CalculationSheet
{
    /// <summary>
    /// The global define and take-off set paste requests built for a metric calculation sheet
    /// paste.
    /// </summary>
    public class MetricCalculationSheetConflictResults : GlobalDefineConflictResults
    {
        public MetricCalculationSheetConflictResults()
        {
            TakeOffs = new List<TakeOffSetPasteRequest>();
        }

        public List<TakeOffSetPasteRequest> TakeOffs { get; private set; }

        public override bool HasConflicts => TakeOffs.Any() || base.HasConflicts;
    }
}
