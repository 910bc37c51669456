/*
 * Maps risk and opportunity lines, pre-margin and post-margin adjustments, and resource type
 * margin settings to DTOs, and totals adjustment values by resource type. It also finds resource
 * folders in a flat list by parent Id. Null amounts become zero in the DTOs and in the totals. The
 * per-resource-type totals find the amount property by reflection, taking each resource type's
 * description as the property name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators.ProjectSummary
{
    public static class Extensions
    {
        public static RiskAndOpportunityDto ToDto(this IRiskAndOpportunity riskAndOpportunity)
        {
            return new RiskAndOpportunityDto
            {
                LineNumber = riskAndOpportunity.LineNumber,
                Comment = riskAndOpportunity.Comment,
                Labour = riskAndOpportunity.Labour ?? 0,
                Material = riskAndOpportunity.Material ?? 0,
                Plant = riskAndOpportunity.Plant ?? 0,
                Subcontract = riskAndOpportunity.Subcontract ?? 0,
                Other = riskAndOpportunity.Other ?? 0,
                PercentageLikely = riskAndOpportunity.PercentageLikely ?? 0
            };
        }
        
        public static PremarginAdjustmentDto ToDto(this IPremarginAdjustment premarginAdjustment)
        {
            return new PremarginAdjustmentDto
            {
                LineNumber = premarginAdjustment.LineNumber,
                Comment = premarginAdjustment.Comment,
                Labour = premarginAdjustment.Labour ?? 0,
                Material = premarginAdjustment.Material ?? 0,
                Plant = premarginAdjustment.Plant ?? 0,
                Subcontract = premarginAdjustment.Subcontract ?? 0,
                Other = premarginAdjustment.Other ?? 0
            };
        }
        
        public static ResourceTypeMarginSettingsDto ToDto(this IResourceTypeMarginSettings resourceTypeMarginSettings, ResourceType resourceType)
        {
            return new ResourceTypeMarginSettingsDto
            {
                ResourceType = resourceType,
                RiskOpportunitiesMarginPercentage = resourceTypeMarginSettings.RiskOpportunitiesMarginPercentage,
                PremarginAdjustmentsMarginPercentage = resourceTypeMarginSettings.PremarginAdjustmentsMarginPercentage
            };
        }

        public static PostmarginAdjustmentDto ToDto(this IPostMarginAdjustment postMarginAdjustment)
        {
            return new PostmarginAdjustmentDto
            {
                LineNumber = postMarginAdjustment.LineNumber,
                Description = postMarginAdjustment.Description,
                Amount = postMarginAdjustment.Amount ?? 0
            };
        }

        public static IDictionary<ResourceType, decimal> GetTotalsByResourceType(this IRiskAndOpportunity[] values)
        {
            var result = new Dictionary<ResourceType, decimal>();

            foreach (var resourceType in CommonConstants.NonGroupResourceTypes)
            {
                var resourceTypeNumericPropertyName = resourceType.ToDescription();
                // Each non-group resource type's description must name a nullable decimal property
                // of the interface. Otherwise GetProperty returns null and the Sum below throws.
                var keyProperty = typeof(IRiskAndOpportunity).GetProperty(resourceTypeNumericPropertyName);

                // Amounts are weighted by a whole-number likelihood: Labour 200 at 50 adds 200 ×
                // 50 / 100 = 100. A null likelihood gives zero.
                result[resourceType] = values.Sum(v => ((decimal?)keyProperty.GetValue(v) ?? 0m) * (v.PercentageLikely ?? 0) / 100m);
            }

            return result;
        }

        public static IDictionary<ResourceType, decimal> GetTotalsByResourceType(this IPremarginAdjustment[] values)
        {
            var result = new Dictionary<ResourceType, decimal>();

            foreach (var resourceType in CommonConstants.NonGroupResourceTypes)
            {
                var resourceTypeNumericPropertyName = resourceType.ToDescription();
                var keyProperty = typeof(IPremarginAdjustment).GetProperty(resourceTypeNumericPropertyName);

                // Same lookup, summed without weighting; an empty array gives zero for each type.
                result[resourceType] = values.Sum(v => (decimal?)keyProperty.GetValue(v) ?? 0m);
            }

            return result;
        }

        public static IEnumerable<IResourceFolder> GetResourceTypeFolders(this IEnumerable<IResourceFolder> folders)
        {
            // Top-level folders are those whose ParentId is Guid.Empty.
            return folders.Where(f => f.ParentId == Guid.Empty);
        }
        
        public static IResourceFolder GetResourceTypeFolder(this IEnumerable<IResourceFolder> folders, ResourceType type)
        {
            // Matches on the enum name, not its description, and First throws
            // InvalidOperationException when no top-level folder has that name.
            return folders.GetResourceTypeFolders().First(f => f.Name == type.ToString());
        }

        /// <summary>
        /// All folders below the given folder, at any depth; the folder itself is not included.
        /// </summary>
        public static IEnumerable<IResourceFolder> GetChildFolders(this IEnumerable<IResourceFolder> folders, IResourceFolder folder)
        {
            // The method is an iterator, so the lookup is built only when enumeration starts. A
            // folder with no children yields an empty group.
            var foldersByParentId = folders.ToLookup(f => f.ParentId);
            // A stack gives depth-first order, with siblings coming out in reverse order. Parent
            // links must form a tree, or a folder would keep coming back.
            var pending = new Stack<IResourceFolder>(foldersByParentId[folder.Id]);
            while (pending.Count > 0)
            {
                var child = pending.Pop();
                yield return child;
                foreach (var grandChild in foldersByParentId[child.Id])
                {
                    pending.Push(grandChild);
                }
            }
        }
    }
}
