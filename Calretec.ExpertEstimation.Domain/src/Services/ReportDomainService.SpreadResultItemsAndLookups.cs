/*
 * Builds the report DTOs for spread results, code sets, resources and resource folders. Each
 * spread item takes its formatting flags from the cost schedule item and then adds estimated,
 * escalation and spread figures, looked up by item id in dictionaries passed in by the caller.
 * When an item has no highlight of its own, a colour is picked from the formatting settings
 * through an ordered chain. Code-set and user-column data is read from repositories by project id.
 * When the requested code set is missing or unknown, the first code set by name is used instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Calretec.ExpertEstimation.APIv2Models;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.Services
{
	public partial class ReportDomainService : DomainService, IReportDomainService
	{
		/// <summary>
		/// Each of the three lookups is optional. If an item has no entry in one of them, the DTO
		/// fields that lookup would fill keep their defaults. ContributesToTotal is false for a
		/// hidden item even when the item itself contributes.
		/// </summary>
		private SpreadResultReportItemDto CreateSpreadResultItem(
			IDirectCostScheduleItem item,
			IDictionary<Guid, IDirectCostScheduleItemCalculationResult> itemResults,
			IDictionary<Guid, SpreadCalculationItemResultDto> itemSpreadResults,
			FormattingDto formatting,
			HashSet<Guid> directParentItems,
			IDictionary<Guid, IEscalationScheduleItemResult> escalationResultsByItemId)
		{
			var spreadResultItem = new SpreadResultReportItemDto
			{
				ContributesToTotal = item.IsContributingItem && !item.IsHidden,
				Id = item.Id,
				LineNumber = item.LineNumber,
				ItemNumber = item.ItemNumber,
				Description = item.Description,
				Quantity = item.Quantity,
				Unit = item.Unit,
				IsRateOnly = item.ItemType == CostScheduleItemType.RateOnly,
				IsTextOnly = item.Mode == CostScheduleItemMode.TextOnly,
				IsProvisional = item.Mode == CostScheduleItemMode.Provisional,
				IsFormula = item.Mode == CostScheduleItemMode.Formula,
				IsBold = item.Bold,
				IsUnderlined = item.Underline,
				IsItalics = item.Italics
			};
			// A highlight set on the item always wins and is stored in its serializable form, so
			// the computed highlight below is skipped for it.
			if (item.Highlight.HasValue)
			{
				spreadResultItem.Highlight = (SerializableColor)item.Highlight;
			}

			if (itemResults.ContainsKey(item.Id))
			{
				spreadResultItem.EstimatedRate = itemResults[item.Id].EstimatedRate;
				spreadResultItem.EstimatedTotal = itemResults[item.Id].EstimatedTotal;

				// A highlight is only computed for items that have a calculation result, so an
				// item with no result and no highlight of its own gets none.
				if (!item.Highlight.HasValue)
				{
					spreadResultItem.Highlight = GetHighlight(item, formatting, itemResults[item.Id].IsSummation, itemResults[item.Id].IsFormula, directParentItems);
				}
			}

			if (escalationResultsByItemId.TryGetValue(item.Id, out var escalationResults))
			{
				// Adds up every value across all dates and resource ids. For example, one resource
				// with values 10 and 5 and another with 3 gives 18.
				spreadResultItem.EscalationTotal = escalationResults.ItemTotalResourceEscalationValues.ResourceValuesPerDatePerId.Sum(e => e.Value.Sum(v => v.Value));
			}

			if (itemSpreadResults.TryGetValue(item.Id, out var itemSpreadResult))
			{
				spreadResultItem.SellRate = itemSpreadResult.SellRate;
				spreadResultItem.SellTotal = itemSpreadResult.SellTotal;
				spreadResultItem.EffectiveMarkup = itemSpreadResult.EffectiveMarkup;
				spreadResultItem.HiddenItemSpread = itemSpreadResult.HiddenItemSpread;
				// ToDictionary copies each spread into a new dictionary, so the DTO does not share
				// the spread result's instances. A null spread stays null.
				spreadResultItem.OverheadSpread = itemSpreadResult.OverheadSpread?.ToDictionary(p => p.Key, p => p.Value);
				spreadResultItem.RiskAndOpportunitySpread = itemSpreadResult.RiskAndOpportunitySpread?.ToDictionary(p => p.Key, p => p.Value);
				spreadResultItem.PreMarginAdjustmentSpread = itemSpreadResult.PreMarginAdjustmentSpread?.ToDictionary(p => p.Key, p => p.Value);
				spreadResultItem.MarginSpread = itemSpreadResult.MarginSpread?.ToDictionary(p => p.Key, p => p.Value);
				spreadResultItem.PostMarginAdjustmentSpread = itemSpreadResult.PostMarginAdjustmentSpread?.ToDictionary(p => p.Key, p => p.Value);
				spreadResultItem.CvPercentage = itemSpreadResult.CvPercentage;
				// Both quantity sources go into one lookup, and a null source is skipped. An item
				// with neither source still gets an empty, non-null dictionary.
				var unitTotals = new Dictionary<string, decimal>();
				if (itemSpreadResult.ItemUnitQuantities != null)
				{
					unitTotals.MergeDecimalLookups(itemSpreadResult.ItemUnitQuantities);
				}
				if (itemSpreadResult.ItemUnitQuantitiesFromSpread != null)
				{
					unitTotals.MergeDecimalLookups(itemSpreadResult.ItemUnitQuantitiesFromSpread);
				}
				spreadResultItem.UnitTotals = unitTotals;

				// Carbon factor quantities are combined the same way as the unit quantities, but
				// keyed by factor id.
				var CarbonFactorTotals = new Dictionary<Guid, decimal>();
				if (itemSpreadResult.ItemCarbonFactorQuantities != null)
				{
					CarbonFactorTotals.MergeDecimalLookups(itemSpreadResult.ItemCarbonFactorQuantities);
				}
				if (itemSpreadResult.ItemCarbonFactorQuantitiesFromSpread != null)
				{
					CarbonFactorTotals.MergeDecimalLookups(itemSpreadResult.ItemCarbonFactorQuantitiesFromSpread);
				}
				spreadResultItem.CarbonFactorTotals = CarbonFactorTotals;
			}

			return spreadResultItem;
		}

		/// <summary>
		/// The checks run in a fixed order: explicit highlight, summation line, top-level parent,
		/// formula line, child, then null. A top-level parent that is also a formula line gets
		/// ParentHighlight. A formula line that has a parent gets the formula highlight, not
		/// ChildHighlight.
		/// </summary>
		private Color? GetHighlight(ICostScheduleItem costScheduleItem, FormattingDto formatting, bool isSummationLine, bool isFormulaLine, HashSet<Guid> parentIds)
		{
			if (costScheduleItem.Highlight.HasValue) return costScheduleItem.Highlight;
			if (isSummationLine) return formatting.SumHighlight;
			if (costScheduleItem.EffectiveParentId == Guid.Empty && parentIds.Contains(costScheduleItem.Id)) return formatting.ParentHighlight;
			if (isFormulaLine) return formatting.CostScheduleFormulaHighlight;
			if (costScheduleItem.EffectiveParentId != Guid.Empty) return formatting.ChildHighlight;

			return null;
		}

		/// <summary>
		/// The DTO always carries the project messages and tender number. Id, name, codes and units
		/// are filled only when the predicate matches a code set and that code set has allocation
		/// results. Otherwise the partly filled DTO is returned early.
		/// </summary>
		public CodeSetReportDto GetCodeSet(Guid projectId, Predicate<ICodeSet> isSuitable)
		{
			var codeSetItemDto = new CodeSetReportDto(GetProjectMessages(projectId), GetProjectTenderNumber(projectId));
			var codeSets = _codeSetRepository.GetForRead(projectId);
			var projectResources = _resourceScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById.Values;
			// Takes the first matching code set in repository order. Any later matches are
			// ignored.
			var targetCodeSet = codeSets.Items.FirstOrDefault(i => isSuitable(i));
			if (targetCodeSet == null) return codeSetItemDto;

			codeSetItemDto.Id = targetCodeSet.Id;
			codeSetItemDto.Name = targetCodeSet.Name;
			codeSetItemDto.Description = targetCodeSet.Description;
			// The summary list covers every code set in the project, not just the target one.
			codeSetItemDto.CodeSets = codeSets.Items.Select(c => new CodeSetSummaryForReportDto
			{
				CodeSetId = c.Id,
				CodeSetName = c.Name
			}).ToList();
			var alloccationResult = _codeSetAllocationsRepository.GetForRead(projectId);
			var targerResults = alloccationResult.Items.FirstOrDefault(i => i.CodeSetId == targetCodeSet.Id);
			if (targerResults == null) return codeSetItemDto;
			// Keeps only codes that have at least one allocation, and pairs each with its first
			// allocation. Further allocations for the same code are not carried into the map.
			var filteredCodes = targetCodeSet.Items
				.Where(c => targerResults.Items.Any(r => r.CodeId == c.Id))
				.ToDictionaryWithCapacity(k => k, v => targerResults.Items.First(r => r.CodeId == v.Id));
			var resourceUsageCalculator = new ResourceUsageCalculator(projectResources.OfType<IBaseResourceCalculationResult>());
			codeSetItemDto.Codes = _codeReportDtoDomainService.MapCodes(filteredCodes, Guid.Empty, string.Empty, resourceUsageCalculator);
			// Collects the distinct unit names across the codes that have resource usage. Codes
			// with null usage are skipped.
			codeSetItemDto.Units = codeSetItemDto.Codes.WithoutNullElements(i => i.ResourceUsage)
				.SelectMany(i => i.ResourceUsage.UnitQuantities.Keys).Distinct().ToList();
			var carbonFactorDtos = GetCarbonFactors(_carbonProfileRepository.GetForRead(projectId));
			codeSetItemDto.CarbonFactors = carbonFactorDtos;
			return codeSetItemDto;
		}

		private ProjectMessageDto[] GetProjectMessages(Guid projectId) => _projectMessagesQueryDomainService.GetProjectMessageDtos(projectId).ProjectMessages.ToArray();

		/// <summary>
		/// Produces the same id and name summaries that GetCodeSet builds inline, but as an array.
		/// </summary>
		private static CodeSetSummaryForReportDto[] GetCodeSetDtos(CodeSets codeSets) =>
			codeSets.Items.Select(codeSet => new CodeSetSummaryForReportDto
			{
				CodeSetId = codeSet.Id,
				CodeSetName = codeSet.Name
			}).ToArray();

		private List<ResourceForReportDto> GetResourceDtos(Guid projectId, Guid? codeSetId, IEnumerable<IUpdatableResource> resources, IResourceCalculationResult[] resourceScheduleCalculationResults, FormattingDto formattingSettings)
		{
			var resourceUsageCalculator = new ResourceUsageCalculator(resourceScheduleCalculationResults.OfType<IBaseResourceCalculationResult>());
			return _resourceReportDtoDomainService.CreateDtos(projectId, resources, resourceScheduleCalculationResults, resourceUsageCalculator, formattingSettings, codeSetId).ToList();
		}

		/// <summary>
		/// Walks the folders depth first, so each folder is followed directly by all of its
		/// descendants. The path prefix grows with a backslash at each level: root "A" with child
		/// "B" gives "A" then "A\B". ResourceNames lists only resources placed directly in that
		/// folder, not in its subfolders.
		/// </summary>
		private ProjectResourcesReportResourceCategoriesDto[] CreateFolderDtos(IEnumerable<FolderDto> immediateFolders, FolderDto[] allFolders, ResourceDto[] resourceDtos, string currentFolderPath)
		{
			List<ProjectResourcesReportResourceCategoriesDto> folderItems = new List<ProjectResourcesReportResourceCategoriesDto>();
			foreach (FolderDto folder in immediateFolders)
			{
				string folderPath = currentFolderPath + folder.Name;

				folderItems.Add(new ProjectResourcesReportResourceCategoriesDto
				{
					FolderId = folder.Id,
					CategoryName = folder.Name,
					CategoryPath = folderPath,
					ResourceNames = resourceDtos.Where(r => r.ResourceFolderId == folder.Id).Select(r => r.Name).ToList()
					}
				);

				var children = allFolders.Where(f => f.ParentId == folder.Id);
				folderItems.AddRange(CreateFolderDtos(children, allFolders, resourceDtos, $"{folderPath}\\"));
			}

			return folderItems.ToArray();
		}

		/// <summary>
		/// Climbs the parent chain and builds the path from the root down. It stops at an empty
		/// parent id or at a parent missing from the lookup. For example, C under B under root A
		/// gives "A\B\C".
		/// </summary>
		private string CreateCategoryPath(Guid parentId, string folderName, Dictionary<Guid, FolderDto> folderDtoLookups)
		{
			if (!folderDtoLookups.ContainsKey(parentId) || parentId == Guid.Empty) return folderName;

			var parentFolderDto = folderDtoLookups[parentId];
			return CreateCategoryPath(parentFolderDto.ParentId, parentFolderDto.Name, folderDtoLookups) + "\\" + folderName;
		}

		/// <summary>
		/// Maps each resource user column id of the project to its display name.
		/// </summary>
		private Dictionary<Guid, string> GetResourceUserColumns(Guid projectId) => 
			_projectRepository.GetForRead(projectId).ProjectUserColumns.ResourceUserColumns.ToDictionaryWithCapacity(item => item.Id, item => item.Name);

		/// <summary>
		/// With no requested id, or an id that matches no code set, this returns the id of the
		/// first code set ordered by name. An empty collection gives null. SingleOrDefault throws
		/// if two code sets share the requested id.
		/// </summary>
		private static Guid? GetValidCodeSetId(CodeSets codeSets, Guid? codeSetId)
		{
			if (!codeSetId.HasValue) return codeSets.Items.OrderBy(item => item.Name).FirstOrDefault()?.Id;
			var codeSet = codeSets.Items.SingleOrDefault(item => item.Id == codeSetId) ?? codeSets.Items.OrderBy(item => item.Name).FirstOrDefault();
			return codeSet?.Id;
		}
	}
}
