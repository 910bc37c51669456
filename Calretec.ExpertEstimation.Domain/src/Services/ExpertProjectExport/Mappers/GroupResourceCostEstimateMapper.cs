/*
 * Builds a cost estimate for each group resource in the resource schedule using the base
 * MapCostEstimate and that group's calculation result. The estimate is attached to the group's
 * resource export model, which must already exist and is found by name. A per-line callback adds
 * the base resource type totals when a line points to a resource, and adds the cost code from the
 * code set that lists the line under this group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.Domain.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers
{
    public class GroupResourceCostEstimateMapper : CostEstimateMapper, IGroupResourceCostEstimateMapper
    {
        public void MapCostEstimates(ExpertProjectExportContext context)
        {
            var groupResources = context.ResourceSchedule.GetResourcesOfType<IGroupResource>().ToArray();
            // The lookup is built from resource models that are already mapped, and each group
            // resource needs a model with the same name.
            var exportModelsByName = context.ExportModel.Resources.Where(i => i.Type == ResourceType.Group).ToDictionaryWithCapacity(i => i.ResourceName, i => i);

            groupResources.ForEach(r =>
            {
                var resourceModel = exportModelsByName[r.Name];

                var costEstimateModel = new CostEstimateExportModel();

                // The cast relies on a group resource's result being an
                // IGroupResourceCalculationResult, and the lambda captures r so the callback knows
                // which group owns the line.
                MapCostEstimate(context, ref costEstimateModel, r.CostEstimate, ((IGroupResourceCalculationResult)context.ResourceResultsById[r.Id]).CostEstimateCalculationResult,
                    (exportContext, line, exportModel) => MapCostEstimateLineCallback(exportContext, r, line, exportModel));

                resourceModel.CostEstimate = costEstimateModel;
            });
        }

        private void MapCostEstimateLineCallback(ExpertProjectExportContext context, IGroupResource resource, ICostEstimateLine costEstimateLine, CostEstimateLineExportModel costEstimateLineModel)
        {
            // Lines with no resource keep their rate fields unset.
            if (costEstimateLine.ResourceId.IsNotNullOrEmpty())
            {
                // The referenced resource's usage is split into base types, with other types
                // converted as ConvertOtherResourceTypeTo sets, and these totals are stored as
                // rates without any division.
                var totals = context.ResourceResultsById.GetValueOrDefault(costEstimateLine.ResourceId.Value)
                .ResourceUsage.GetBaseResourceTypeTotals(context.ResourceResultsById, context.ConvertOtherResourceTypeTo);

                costEstimateLineModel.LabourRate = totals[ResourceType.Labour];
                costEstimateLineModel.MaterialRate = totals[ResourceType.Material];
                costEstimateLineModel.PlantRate = totals[ResourceType.Plant];
                costEstimateLineModel.SubcontractRate = totals[ResourceType.Subcontract];
            }

            // The code is the first one whose lines for this group include this line's id. It is
            // looked up through context.CodesById, and a missing code set or no match leaves
            // CostCode unset.
            var code = context.CodeSet?.Items.FirstOrDefault(c => c.GroupResourceCostEstimateLines.ContainsKey(resource.Id) && c.GroupResourceCostEstimateLines[resource.Id].Contains(costEstimateLine.Id));


            if (code != null)
            {
                var codeNameWithPath = code.GetCodeNameWithPath(context.CodesById);

                costEstimateLineModel.CostCode = codeNameWithPath;
            }
        }
    }
}
