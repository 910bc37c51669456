/*
 * Options view model whose single member returns a GroupingCustomisationModel, the same type its
 * factory's Build consumes.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis.Project;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.ProjectAnalysis.Options
{
    public interface IAnalysisGroupingOptionsViewModel
    {
        GroupingCustomisationModel BuildNewOptionsModel();
    }
}
