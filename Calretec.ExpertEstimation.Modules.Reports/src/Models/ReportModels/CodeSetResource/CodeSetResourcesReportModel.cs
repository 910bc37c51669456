/*
 * Top-level code set resources report: the code set's name, description and its array of codes.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeSetResource
{
    public class CodeSetResourcesReportModel : ExpertEstimationReportModel
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public CodeForCodeSetResourcesReportModel[] Codes { get; set; }
    }
}
