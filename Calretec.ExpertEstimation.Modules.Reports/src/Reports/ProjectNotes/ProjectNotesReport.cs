using System.Text;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectNotes;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.ProjectNotes
{
    /// <summary>
    /// Project notes report: the project's notes (rich text) across the page width. A report
    /// without notes prints only its header and footer.
    /// </summary>
    public class ProjectNotesReport : ExpertEstimationReport
    {
        private readonly XRRichText _notes;

        public ProjectNotesReport(ProjectNotesReportModel reportModel)
            : base(reportModel)
        {
            DataSource = new[] { reportModel };

            _notes = new XRRichText
            {
                Dpi = 254F,
                Name = "ProjectNotesText",
                CanGrow = true,
                SizeF = new System.Drawing.SizeF(PageWidth - Margins.Left - Margins.Right, 60F)
            };
            if (reportModel.ProjectNotes != null && reportModel.ProjectNotes.Length > 0)
            {
                _notes.Rtf = Encoding.UTF8.GetString(reportModel.ProjectNotes);
            }

            Detail.HeightF = _notes.HeightF;
            Detail.Controls.Add(_notes);
        }
    }
}
