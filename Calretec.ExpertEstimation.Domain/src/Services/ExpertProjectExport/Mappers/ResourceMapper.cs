/*
 * Builds one export row per resource in the schedule. Group and base resources take different
 * paths after a shared common step. MapResources first ranks group resources by how far other
 * group resources build on them, then maps each resource with its calculation result looked up by
 * id. MapResourceCommon fills the fields both kinds share. Base resources then add a single buy
 * rate for their type, while group resources add base quantity, level and buy rates totalled by
 * base type.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers
{
    public class ResourceMapper : IResourceMapper
    {
        public void MapResources(ExpertProjectExportContext context)
        {
            var groupResources = context.ResourceSchedule.GetResourcesOfType<IGroupResource>().ToArray();
            // The level table is built once, before any row is mapped, because every group row
            // reads from it.
            var groupResourceLevels = CalculateGroupResourceLevels(groupResources);

            var resourceModels = context.ResourceSchedule.ItemsById.Values.Select(r => MapAnyResource(r, groupResourceLevels, context));
            context.ExportModel.Resources = resourceModels.ToArray();
        }

        private ResourceExportModel MapAnyResource(IResource resource, IDictionary<Guid, int> groupResourceLevels, ExpertProjectExportContext context)
        {
            ResourceExportModel resourceModel;
            if (resource is IGroupResource groupResource)
            {
                // A group resource's result must be an IGroupResourceCalculationResult, and a
                // non-group resource must be an IBaseResource with an IResourceCalculationResult;
                // otherwise these casts throw InvalidCastException.
                var groupResourceResult = (IGroupResourceCalculationResult)context.ResourceResultsById[resource.Id];

                resourceModel = MapGroupResource(groupResource, groupResourceResult, groupResourceLevels, context);
            }
            else
            {
                var resourceResult = (IResourceCalculationResult)context.ResourceResultsById[resource.Id];

                resourceModel = MapBaseResource((IBaseResource)resource, resourceResult, context);
            }
            return resourceModel;
        }

        private ResourceExportModel MapBaseResource(IBaseResource resource, IResourceCalculationResult baseResourceResult, ExpertProjectExportContext context)
        {
            var model = MapResourceCommon(resource, baseResourceResult, context);

            model.Supplier = resource.Supplier;
            model.SellRate = resource.SellRate;

            // Type already has Other replaced by the context's target, so the calculated rate
            // lands in at most one buy rate field and the others keep their defaults.
            switch (model.Type)
            {
                case Enums.ResourceType.Labour:
                    model.BuyLabourRate = baseResourceResult.CalculatedRate;
                    break;
                case Enums.ResourceType.Material:
                    model.BuyMaterialRate = baseResourceResult.CalculatedRate;
                    break;
                case Enums.ResourceType.Plant:
                    model.BuyPlantRate = baseResourceResult.CalculatedRate;
                    break;
                case Enums.ResourceType.Subcontract:
                    model.BuySubcontractRate = baseResourceResult.CalculatedRate;
                    break;
            }

            return model;
        }

        private ResourceExportModel MapGroupResource(IGroupResource resource, IGroupResourceCalculationResult groupResourceResult, IDictionary<Guid, int> groupResourceLevels, ExpertProjectExportContext context)
        {
            var model = MapResourceCommon(resource, groupResourceResult, context);

            model.BaseQuantity = resource.BaseQuantity;
            // Levels are keyed by id, but the id is fetched through ResourceIdsByName, so the
            // resource's name must have an entry there.
            model.GroupResourceLevel = groupResourceLevels[context.ResourceIdsByName[resource.Name]];

            // All four base types are read by key from the group's usage totals.
            var groupResourceResourceTypeTotals = groupResourceResult.ResourceUsage.GetBaseResourceTypeTotals(context.ResourceResultsById, context.ConvertOtherResourceTypeTo);
            model.BuyLabourRate = groupResourceResourceTypeTotals[Enums.ResourceType.Labour];
            model.BuyMaterialRate = groupResourceResourceTypeTotals[Enums.ResourceType.Material];
            model.BuyPlantRate = groupResourceResourceTypeTotals[Enums.ResourceType.Plant];
            model.BuySubcontractRate = groupResourceResourceTypeTotals[Enums.ResourceType.Subcontract];

            return model;
        }

        private ResourceExportModel MapResourceCommon(IResource resource, IResourceCalculationResult resourceResult, ExpertProjectExportContext context)
        {
            // A resource unused by direct or overhead costs gets zero instead of an error.
            var directCostResourceUsage = context.DirectCostResults.ResourceUsage.ResourceQuantities.ContainsKey(resource.Id) ? context.DirectCostResults.ResourceUsage.ResourceQuantities[resource.Id] : decimal.Zero;
            var overheadCostResourceUsage = context.OverheadCostResults.ResourceUsage.ResourceQuantities.ContainsKey(resource.Id) ? context.OverheadCostResults.ResourceUsage.ResourceQuantities[resource.Id] : decimal.Zero;
            var resourceName = resource.Name;

            var model = new ResourceExportModel
            {
                ResourceName = resourceName,
                Description = resource.Description,
                Type = resource.ResourceType == Enums.ResourceType.Other ? context.ConvertOtherResourceTypeTo : resource.ResourceType,
                Unit = resource.Unit,
                DirectCostResourceUsage = directCostResourceUsage,
                OverheadCostResourceUsage = overheadCostResourceUsage,
                RateLastChanged = resourceResult.RateLastChanged.ToExportableFormat(),
            };

            var resourcesFolderHierarchy = context.ResourceSchedule.GetFolders(resource.FolderId);

            // Folder element 0 is never exported. For example, folders A, B, C give MajorSort B
            // and MinorSort C, and a shorter path leaves these unset.
            if (resourcesFolderHierarchy.Length > 1)
            {
                model.MajorSort = resourcesFolderHierarchy[1];
            }
            
            if (resourcesFolderHierarchy.Length > 2)
            {
                model.MinorSort = resourcesFolderHierarchy[2];
            }

            // With no code set the cost code stays unset. Otherwise the first code listing this
            // resource's id is used, with '.' as the path separator.
            var resourceCode = context.CodeSet?.Items.FirstOrDefault(c => c.ResourceIds.Contains(resource.Id));
            if (resourceCode != null)
            {
                var codeString = resourceCode.GetCodeNameWithPath(context.CodesById, '.');
                model.CostCode = codeString;
            }
            
            return model;
        }

        /// <summary>
        /// Every group resource starts at level 1 and the result is multiplied by ten, giving 10,
        /// 20, 30 and so on. Checked arithmetic turns overflow into OverflowException.
        /// </summary>
        private IDictionary<Guid, int> CalculateGroupResourceLevels(IGroupResource[] groupResources)
        {
            var toReturn = new Dictionary<Guid, int>();
            foreach (var groupResource in groupResources)
            {
                var startingLevel = 1;
                CalculateGroupResourceLevel(groupResource, groupResources, ref startingLevel);
                toReturn[groupResource.Id] = checked(startingLevel * 10);
            }
            return toReturn;

        }
        /// <summary>
        /// Finds group resources whose cost estimate lines use this one and adds one if any exist,
        /// then recurses into each of them. Level is shared by ref across branches, so each such
        /// set found anywhere adds one. If A is used by B and B by C, A reaches 3 and is stored as
        /// 30, while C stays at 10.
        /// </summary>
        private void CalculateGroupResourceLevel(IGroupResource groupResource, IGroupResource[] allGroupResources, ref int level)
        {
            var childGroupResource = allGroupResources.Where(gr => gr.CostEstimate != null && gr.CostEstimate.Lines.Any(l => l.ResourceId == groupResource.Id)).ToArray();
            if (childGroupResource.Any())
            {
                level = checked(level + 1);
                foreach (var childResource in childGroupResource)
                {
                    CalculateGroupResourceLevel(childResource, allGroupResources, ref level);
                }
            }
        }
    }
}
