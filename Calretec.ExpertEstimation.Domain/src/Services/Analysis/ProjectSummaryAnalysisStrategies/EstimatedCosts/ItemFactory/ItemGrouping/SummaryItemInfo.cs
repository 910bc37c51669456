/*
 * Holds one summary item while grouping builds it: its DTO, the ids of the cost schedule items it
 * covers, their consumed usage, and the resource filters it was made with.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping
{
    public class SummaryItemInfo
    {
        public SummaryItemInfo(SummaryItemDto item, List<Guid> costScheduleItemIds, ResourceType? resourceType, Guid? resourceTypeFolderId = null, Guid? baseResourceId = null, List<Guid> includedResourceTypeFolderIds = null)
        {
            Item = item;
            // The given ids are added to this instance's own list, so later additions do not
            // change the caller's list. A null list throws.
            CostScheduleItemIds.AddRange(costScheduleItemIds);
            ResourceType = resourceType;
            ResourceTypeFolderId = resourceTypeFolderId;
            BaseResourceId = baseResourceId;

            // Included folder ids are optional, and null leaves the list empty.
            if (includedResourceTypeFolderIds != null)
            {
                IncludedResourceTypeFolderIds.AddRange(includedResourceTypeFolderIds);
            }
        }

        /// <summary>
        /// Every instance gets a newly generated id.
        /// </summary>
        public Guid Id { get; } = Guid.NewGuid();
        public List<Guid> IncludedResourceTypeFolderIds { get; } = [];
        public List<Guid> CostScheduleItemIds { get; } = [];
        public Dictionary<Guid, ResourceUsage> ConsumedResourceUsage { get; set; } = [];
        public ResourceType? ResourceType { get; }
        public Guid? ResourceTypeFolderId { get; }
        public Guid? BaseResourceId { get; set; }
        public SummaryItemDto Item { get; }
    }
}
