/*
 * One persisted pre-margin adjustment line: a line number, a comment and a nullable amount for
 * each of five categories (labour, material, plant, subcontract and other), any of which may be
 * unset.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators.ProjectSummary
{
    public interface IPremarginAdjustment : IGetPersisted
    {
        int LineNumber { get; set; }
        string Comment { get; set; }
        decimal? Labour { get; set; }
        decimal? Material { get; set; }
        decimal? Plant { get; set; }
        decimal? Subcontract { get; set; }
        decimal? Other { get; set; }
    }
}
