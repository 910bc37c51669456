/*
 * Builds the user defined columns report model from its DTO and options view model, using a
 * BuildModel method without IReportModelFactory's generic form.
 */
using Calretec.ExpertEstimation.Dtos.Reports.UserColumns;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.UserColumns;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.UserColumns;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface IUserDefinedColumnReportModelFactory
    {
        UserDefinedColumnsReportModel BuildModel(UserDefinedColumnsReportDto dto, UserDefinedColumnsReportOptionsViewModel optionsViewModel);
    }
}
