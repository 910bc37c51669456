/*
 * Extends the base report model with the project notes held as raw bytes.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectNotes
{
    public class ProjectNotesReportModel : ExpertEstimationReportModel
    {
        public byte[] ProjectNotes { get; set; }
    }
}
