/*
 * Scoped client request pairing cost estimates report data with a direct cost estimates options
 * view model; the scope id passes to the base request.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.DirectCostEstimates;

namespace Calretec.ExpertEstimation.Modules.Reports.Events.Requests;

public class CostScheduleEstimateReportModelClientRequest(Guid scopeId)
    : ScopedClientRequestBase(scopeId)
{
    public CostEstimatesReportDto Model { get; set; }

    public IDirectCostEstimatesReportOptionsViewModel OptionsViewModel { get; set; }
}
