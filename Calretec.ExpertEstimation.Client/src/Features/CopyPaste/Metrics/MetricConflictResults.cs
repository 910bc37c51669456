using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Metrics;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics
{
    /// <summary>
    /// The metric, global define and take-off set paste requests built for a metrics paste.
    /// </summary>
    public class MetricConflictResults : GlobalDefineConflictResults
    {
        public MetricConflictResults()
        {
            Metrics = new List<MetricPasteRequest>();
            TakeOffs = new List<TakeOffSetPasteRequest>();
        }

        public List<MetricPasteRequest> Metrics { get; private set; }
        public List<TakeOffSetPasteRequest> TakeOffs { get; private set; }

        public override bool HasConflicts => Metrics.Any() || TakeOffs.Any() || base.HasConflicts;
    }
}
