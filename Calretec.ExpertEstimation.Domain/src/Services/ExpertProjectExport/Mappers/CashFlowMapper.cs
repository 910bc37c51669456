/*
 * Converts the daily cash flow results into the export model's CashFlow array, one entry per
 * result. Each entry carries the period end date, the named resource usage, the total income and
 * the totals per base resource type. Nothing is written when the export has no cash flow scenario
 * id or no results by item.
 */
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers
{
    public class CashFlowMapper : ICashFlowMapper
    {
        private readonly IResourceUsageMapper _resourceUsageMapper;

        public CashFlowMapper(IResourceUsageMapper resourceUsageMapper)
        {
            _resourceUsageMapper = resourceUsageMapper;
        }

        public void MapCashFlow(ExpertProjectExportContext context)
        {
            if (!context.CashFlowScenarioId.HasValue)
            {
                return;
            }

            if (context.CashFlowResults?.ItemsById == null)
            {
                return;
            }

            // CashFlow is replaced as a whole, in the enumeration order of ItemsById.Values.
            var cashFlowResults = context.CashFlowResults.ItemsById.Values.Select(r => { return MapCashFlowResult(r, context); }).ToArray();
            context.ExportModel.CashFlow = cashFlowResults;
        }

        private CashFlowExportModel MapCashFlowResult(ICashFlowScenarioDailyResult result, ExpertProjectExportContext context)
        {
            // Resource names come from ResourceNamesById, so each usage line is exported under its
            // resource's name.
            var resourceUsage = _resourceUsageMapper.MapResourceUsage(result.SummarisedCostResourceUsage, context.ResourceNamesById);

            var cashFlowResult = new CashFlowExportModel
            {
                Date = result.PeriodEndDate.ToExportableFormat(),
                ResourceUsage = resourceUsage.ToArray(),
                Income = result.TotalIncome,
            };
            // A base type total is set only when that type is present in ResourceTypeTotals;
            // otherwise the field keeps its default.
            if (result.ResourceTypeTotals.TryGetValue(Enums.ResourceType.Labour, out var labour))
            {
                cashFlowResult.LabourTotal = labour;
                // The Other total is added to whichever base type ConvertOtherResourceTypeTo
                // names, and a missing Other entry adds the default value: Labour 100 with Other
                // 20 gives LabourTotal 120. If the chosen type is itself absent, Other is not
                // added to any total.
                if (context.ConvertOtherResourceTypeTo == Enums.ResourceType.Labour)
                {
                    cashFlowResult.LabourTotal += result.ResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Other);
                }
            }

            if (result.ResourceTypeTotals.TryGetValue(Enums.ResourceType.Material, out var material))
            {
                cashFlowResult.MaterialTotal = material;
                if (context.ConvertOtherResourceTypeTo == Enums.ResourceType.Material)
                {
                    cashFlowResult.MaterialTotal += result.ResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Other);
                }
            }

            if (result.ResourceTypeTotals.TryGetValue(Enums.ResourceType.Plant, out var plant))
            {
                cashFlowResult.PlantTotal = plant;
                if (context.ConvertOtherResourceTypeTo == Enums.ResourceType.Plant)
                {
                    cashFlowResult.PlantTotal += result.ResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Other);
                }
            }

            if (result.ResourceTypeTotals.TryGetValue(Enums.ResourceType.Subcontract, out var subcontract))
            {
                cashFlowResult.SubcontractTotal = subcontract;
                if (context.ConvertOtherResourceTypeTo == Enums.ResourceType.Subcontract)
                {
                    cashFlowResult.SubcontractTotal += result.ResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Other);
                }
            }

            return cashFlowResult;
        }
    }
}
