/*
 * Generic contract for building a report model from a DTO and an options view model. Its
 * constraints tie the model to IExpertEstimationReportModel, the DTO to ReportDto and the options
 * to IReportOptionsViewModel.
 */
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Modules.Reports.Models;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface IReportModelFactory<TModel, TDto, TOptionsViewModel>
        where TModel : IExpertEstimationReportModel
        where TDto : ReportDto
        where TOptionsViewModel : IReportOptionsViewModel
    {
        TModel BuildModel(TDto reportDto, TOptionsViewModel optionsViewModel);
    }
}
