/*
 * Scoped client request carrying the data, options, title and default file name for a code set
 * resources report. It also holds one flag for each resource kind: labour, material, plant,
 * subcontract and other.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.Dtos.Reports;

namespace Calretec.ExpertEstimation.Modules.Reports.Events.Requests;

public class CodeSetResourcesReportDtoClientRequest(Guid scopeId)
    : ScopedClientRequestBase(scopeId)
{
    public CodeSetResourcesReportDto ReportData { get; set; }

    public CodeSetResourcesReportOptionsDto ReportOptions { get; set; }

    public string ReportTitle { get; set; }

    public string DefaultFileName { get; set; }

    public bool ShowOtherResources { get; set; }

    public bool ShowSubcontractResources { get; set; }

    public bool ShowPlantResources { get; set; }

    public bool ShowMaterialResources { get; set; }

    public bool ShowLabourResources { get; set; }
}
