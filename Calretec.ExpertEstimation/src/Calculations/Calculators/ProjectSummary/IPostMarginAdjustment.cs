/*
 * One persisted post-margin adjustment line: a line number, a description and a nullable amount
 * that may be left unset.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators.ProjectSummary
{
    public interface IPostMarginAdjustment : IGetPersisted
    {
        int LineNumber { get; set; }
        string Description { get; set; }
        decimal? Amount { get; set; }
    }
}
