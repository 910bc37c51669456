/*
 * Root of the to-do list report, adding its item sequence to the ExpertEstimationReportModel base.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ToDoList;

public class ToDoListReportModel : ExpertEstimationReportModel
{
    public IEnumerable<ToDoListReportItemModel> Items { get; set; }
}
