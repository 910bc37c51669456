using Calretec.ExpertEstimation.Dtos.Reports.Spread;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadNominations;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadNominations;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface ISpreadNominationsReportModelFactory
    {
        /// <summary>
        /// Builds the spread nominations model from the server's answer and the options.
        /// </summary>
        SpreadNominationsReportModel BuildModel(SpreadNominationsReportDto reportDto, SpreadNominationsReportOptionsViewModel optionsViewModel);
    }
}
