/*
 * One to-do entry for the report: priority, the date entered, optional required-by and completion
 * dates, description, who entered it, who is responsible and a comment.
 */
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ToDoList;

public class ToDoListReportItemModel
{
    public int Priority { get; set; }

    public DateTime DateEntered { get; set; }

    public DateTime? RequiredBy { get; set; }

    public DateTime? CompletedDate { get; set; }

    public string Description { get; set; }

    public string EnteredBy { get; set; }

    public string Responsibility { get; set; }

    public string Comment { get; set; }
}
