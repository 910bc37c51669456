/*
 * Factory per grouping type: ViewModelForGroupingType names the CustomisedGroupingEnum value it
 * handles, and Build creates an options view model from a GroupingCustomisationModel.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis.Project;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.ProjectAnalysis.Options.Factories
{
    public interface IAnalysisGroupingOptionsViewModelFactory
    {
        CustomisedGroupingEnum ViewModelForGroupingType { get; }

        IAnalysisGroupingOptionsViewModel Build(GroupingCustomisationModel model);
    }
}
