/*
 * Scoped client request holding cost estimates report data, its option, a title and a default file
 * name, all settable after construction.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.Dtos.Reports;

namespace Calretec.ExpertEstimation.Modules.Reports.Events.Requests;

public class CostScheduleEstimateReportDtoClientRequest(Guid scopeId)
    : ScopedClientRequestBase(scopeId)
{
    public CostEstimatesReportDto ReportData { get; set; }

    public CostEstimateReportOptionDto ReportOption { get; set; }

    public string ReportTitle { get; set; }

    public string DefaultFileName { get; set; }
}
