/*
 * One persisted risk or opportunity line with the same five nullable category amounts as a
 * pre-margin adjustment, plus a nullable PercentageLikely for the line.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators.ProjectSummary
{
    public interface IRiskAndOpportunity : IGetPersisted
    {
        int LineNumber { get; set; }
        string Comment { get; set; }
        decimal? Labour { get; set; }
        decimal? Material { get; set; }
        decimal? Plant { get; set; }
        decimal? Subcontract { get; set; }
        decimal? Other { get; set; }
        decimal? PercentageLikely { get; set; }
    }
}
