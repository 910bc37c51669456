/*
 * Closes the generic report options view model over the to-do list's display options model and
 * report DTO, giving a concrete, non-generic type for this report.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Dtos.Reports.ToDoList;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ToDoList;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ToDoList
{
    public class ToDoListReportOptionsViewModel : ReportOptionsViewModel<ToDoListReportDisplayOptionsModel, ToDoListReportDto>
    {
        /// <summary>
        /// All three dependencies go straight to the base constructor; any use of them happens in
        /// the base class.
        /// </summary>
        public ToDoListReportOptionsViewModel(IClientEventBroker clientEventBroker,
                                              ISecurityProvider securityProvider,
                                              IUserPreferenceStore userPreferenceStore)
            : base(clientEventBroker, securityProvider, userPreferenceStore)
        {
        }
    }
}
