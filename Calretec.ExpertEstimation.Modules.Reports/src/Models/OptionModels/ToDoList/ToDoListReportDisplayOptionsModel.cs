/*
 * Report options for the to-do list, switching off ShowZeroValueReplacementOptions after the base
 * constructor turns it on.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ToDoList
{
    public class ToDoListReportDisplayOptionsModel : ReportDisplayOptionsModel
    {
        public ToDoListReportDisplayOptionsModel()
        {
            ShowZeroValueReplacementOptions = false;
        }
    }
}
