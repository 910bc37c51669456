using Calretec.ExpertEstimation.Dtos.Reports.ToDoList;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ToDoList;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ToDoList;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface IToDoListReportModelFactory
    {
        /// <summary>
        /// Builds the to-do list model from the server's answer and the options.
        /// </summary>
        ToDoListReportModel BuildModel(ToDoListReportDto reportDto, ToDoListReportOptionsViewModel optionsViewModel);
    }
}
