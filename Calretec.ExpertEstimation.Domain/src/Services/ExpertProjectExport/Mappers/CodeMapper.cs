/*
 * Exports the leaf codes of the context's code set as cost codes. Each one has its path name,
 * description, unit, lookup value, quantity, named resource usage and the four base resource type
 * values. Every exported code must have an entry in CodeSetResultsById. When the code set is null,
 * CostCodes is cleared instead.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers
{
    public class CodeMapper : ICodeMapper
    {
        private readonly IResourceUsageMapper _resourceUsageMapper;

        public CodeMapper(IResourceUsageMapper resourceUsageMapper)
        {
            _resourceUsageMapper = resourceUsageMapper;
        }

        public void MapCodes(ExpertProjectExportContext context)
        {
            if (context.CodeSet != null)
            {
                // A code is a leaf when no item has it as ParentId, and only leaves are exported:
                // with a parent P and a child C, only C is mapped.
                var items = context.CodeSet.Items
                    .Where(code => context.CodeSet.Items.None(c => c.ParentId == code.Id))
                    .Select(c => MapCode(c, context));
                // Select is lazy, so a missing result throws from ToArray here, and CostCodes then
                // keeps its earlier value.
                context.ExportModel.CostCodes = items.ToArray();
            }
            else
            {
                context.ExportModel.CostCodes = null;
            }
        }

        private CostCodeExportModel MapCode(ICode code, ExpertProjectExportContext context)
        {
            // A leaf code without a calculated result fails the whole export rather than being
            // skipped.
            if (!context.CodeSetResultsById.ContainsKey(code.Id))
            {
                throw new ExpertEstimationException($"Code {code.Name} does not have a result.");
            }

            var result = context.CodeSetResultsById[code.Id];

            var resourceUsage = _resourceUsageMapper
                .MapResourceUsage(result.ResourceUsage, context.ResourceNamesById)
                .ToArray();

            var exportModel = new CostCodeExportModel
            {
                Name = code.GetCodeNameWithPath(context.CodesById, '.'),
                Description = code.Description,
                Unit = code.Unit,
                LookupValue = code.LookupValue,
                Quantity = code.Quantity,
                ResourceUsage = resourceUsage
            };

            // The totals are computed with the context's ConvertOtherResourceTypeTo setting, and
            // only the four base types are read from them.
            var resourceTypeTotals = result.ResourceUsage.GetBaseResourceTypeTotals(context.ResourceResultsById, context.ConvertOtherResourceTypeTo);
            exportModel.LabourValue = resourceTypeTotals[Enums.ResourceType.Labour];
            exportModel.MaterialValue = resourceTypeTotals[Enums.ResourceType.Material];
            exportModel.PlantValue = resourceTypeTotals[Enums.ResourceType.Plant];
            exportModel.SubcontractValue = resourceTypeTotals[Enums.ResourceType.Subcontract];

            return exportModel;
        }
    }
}
