/*
 * Root model of the resource usage tree report: the common report fields plus the tree nodes to
 * print, each one a usage model.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ResourceUsage
{
    public class ResourceUsageTreeReportModel : ExpertEstimationReportModel
    {
        public IEnumerable<ResourceUsageTreeReportUsageModel> ReportedResources { get; set; }
    }
}
