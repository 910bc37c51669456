/*
 * Searches one project's read-only aggregates for text matches and returns them as result DTOs.
 * Each method loads a single aggregate with GetForRead(projectId, false) from its repository. It
 * tests chosen string fields with SearchWithin, ignoring case under the invariant culture, and
 * emits one result per matching field, tagged with a Field enum value that names the field. Most
 * methods list all matches of one field before the next, while the managed-defines search groups
 * its results by define. The methods share only the injected repositories and need no call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Search;
using Calretec.ExpertEstimation.Enums.Search;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
	public partial class SearchQueryDomainService : DomainService, ISearchQueryDomainService
	{
		/// <summary>
		/// Searches the name, description, reference and spreadsheet named reference of managed
		/// defines in matrix cost estimate templates, reporting each hit with its matrix and
		/// template.
		/// </summary>
		public MatrixCostEstimateTemplateCostEstimatesManagedDefinesSearchResultsDto SearchMatrixCostEstimateTemplateCostEstimatesManagedDefines(
			Guid projectId,
			string searchString)
		{
			var matrices = _matricesRepository.GetForRead(projectId, false);
			// Pools the templates of every matrix into one lookup by Id, so an item can resolve a
			// template that is listed under any matrix.
			var templatesById = matrices.ItemsById.Values.SelectMany(i => i.MatrixCostEstimateTemplateList.Items)
				.ToDictionaryWithCapacity(k => k.Id);
			// A matrix qualifies when at least one of its items points to a template with a
			// non-empty defines list. The ContainsKey test makes items whose template Id is not in
			// the lookup count as non-matching rather than throw.
			var itemsWithCostParts = matrices.ItemsById.Values.Where(matrix => matrix.MatrixItemList.Items
				.Any(item =>
					templatesById.ContainsKey(item.MatrixCostEstimateTemplateId) &&
					!templatesById[item.MatrixCostEstimateTemplateId].CostEstimate.ManagedDefines.Defines
						.IsNullOrEmpty())).ToArray();
			var results = new List<MatrixCostEstimateTemplateCostEstimatesManagedDefinesSearchResultDto>();
			// Walks the qualifying matrix's own template list, not just the templates its items
			// reference, so once a matrix qualifies, every template it holds is searched.
			foreach (var matrix in itemsWithCostParts)
				foreach (var template in matrix.MatrixCostEstimateTemplateList.Items)
				foreach (var managedDefine in template.CostEstimate.ManagedDefines.Defines)
				{
					// A define can yield up to four results, in the order Name, Description,
					// Reference, NamedCell. Each result repeats the define's name so that a hit in
					// another field can still be traced to its define.
					if (managedDefine.Name.SearchWithin(searchString,
						StringComparison.InvariantCultureIgnoreCase))
						results.Add(new MatrixCostEstimateTemplateCostEstimatesManagedDefinesSearchResultDto
						{
							Content = managedDefine.Name,
							ManagedDefineName = managedDefine.Name,
							MatrixName = matrix.Name,
							MatrixId = matrix.Id,
							CostEstimateTemplateName = template.Name,
							CostEstimateTemplateId = template.Id,
							Field = MatrixItemCostEstimateManagedDefinesSearchResultField.Name
						});
					if (managedDefine.Description.SearchWithin(searchString,
						StringComparison.InvariantCultureIgnoreCase))
						results.Add(new MatrixCostEstimateTemplateCostEstimatesManagedDefinesSearchResultDto
						{
							Content = managedDefine.Description,
							ManagedDefineName = managedDefine.Name,
							MatrixName = matrix.Name,
							MatrixId = matrix.Id,
							CostEstimateTemplateName = template.Name,
							CostEstimateTemplateId = template.Id,
							Field = MatrixItemCostEstimateManagedDefinesSearchResultField.Description
						});
					if (managedDefine.Reference.SearchWithin(searchString,
						StringComparison.InvariantCultureIgnoreCase))
						results.Add(new MatrixCostEstimateTemplateCostEstimatesManagedDefinesSearchResultDto
						{
							Content = managedDefine.Reference,
							ManagedDefineName = managedDefine.Name,
							MatrixName = matrix.Name,
							MatrixId = matrix.Id,
							CostEstimateTemplateName = template.Name,
							CostEstimateTemplateId = template.Id,
							Field = MatrixItemCostEstimateManagedDefinesSearchResultField.Reference
						});
					// A hit in the spreadsheet named reference is reported under the NamedCell
					// field.
					if (managedDefine.SpreadsheetNamedReference.SearchWithin(searchString,
						StringComparison.InvariantCultureIgnoreCase))
						results.Add(new MatrixCostEstimateTemplateCostEstimatesManagedDefinesSearchResultDto
						{
							Content = managedDefine.SpreadsheetNamedReference,
							ManagedDefineName = managedDefine.Name,
							MatrixName = matrix.Name,
							MatrixId = matrix.Id,
							CostEstimateTemplateName = template.Name,
							CostEstimateTemplateId = template.Id,
							Field = MatrixItemCostEstimateManagedDefinesSearchResultField.NamedCell
						});
				}

			return new MatrixCostEstimateTemplateCostEstimatesManagedDefinesSearchResultsDto
			{
				Results = results
			};
		}

		/// <summary>
		/// Searches the description and formula of every calculation sheet line in the project's
		/// resource calculation templates.
		/// </summary>
		public ResourceCalculationTemplateCalculationSheetSearchResultsDto SearchResourceCalculationTemplateCalculationSheets(
			Guid projectId,
			string searchString)
		{
			var templates = _calculationTemplatesRepository.GetForRead(projectId, false);
			// The Any filter only drops templates with empty sheets. This query and the formula
			// query are deferred and run when AddRange enumerates them.
			var templateDescriptionSearchResults = templates.Items
				.Where(template => template.CalculationSheet.Lines.Any())
				.SelectMany(template =>
					template.CalculationSheet.Lines.Select(line => new { template, line }))
				.Where(a => a.line.Description.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
				.Select(a => new ResourceCalculationTemplateCalculationSheetSearchResultDto
				{
					Content = a.line.Description,
					ResourceCalculationTemplateId = a.template.Id,
					ResourceCalculationTemplateName = a.template.Name,
					CalculationSheetLineId = a.line.Id,
					CalculationSheetLineNumber = a.line.LineNumber,
					Field = ResourceCalculationTemplateCalculationSheetSearchResultField.Description
				});
			
			var templateFormulaSearchResults = templates.Items
				.Where(template => template.CalculationSheet.Lines.Any())
				.SelectMany(template =>
					template.CalculationSheet.Lines.Select(line => new { template, line }))
				.Where(a => a.line.Formula.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
				.Select(a => new ResourceCalculationTemplateCalculationSheetSearchResultDto
				{
					Content = a.line.Formula,
					ResourceCalculationTemplateId = a.template.Id,
					ResourceCalculationTemplateName = a.template.Name,
					CalculationSheetLineId = a.line.Id,
					CalculationSheetLineNumber = a.line.LineNumber,
					Field = ResourceCalculationTemplateCalculationSheetSearchResultField.Formula
				});
			// Description hits come before formula hits. A line matching in both fields appears
			// twice, once under each Field value, with the same line Id and line number.
			var results = new List<ResourceCalculationTemplateCalculationSheetSearchResultDto>();
			results.AddRange(templateDescriptionSearchResults);
			results.AddRange(templateFormulaSearchResults);
			return new ResourceCalculationTemplateCalculationSheetSearchResultsDto
			{
				Results = results
			};
		}

		/// <summary>
		/// Searches the zero-sell text of direct cost schedule items. The result carries the item's
		/// Id and line number.
		/// </summary>
		public SpreadNominationsSearchResultsDto SearchSpreadNominations(Guid projectId, string searchString)
		{
			var directCostSchedule = _directCostScheduleRepository.GetForRead(projectId, false);
			// Only cost items with zero-sell text that is not null or whitespace are tested. Each
			// hit is reported under the ZeroTextValue field.
			var zeroSellResults =
				directCostSchedule.ItemsById.Values.Where(i => i.ZeroSellText.IsNotNullOrWhiteSpace() && i.ZeroSellText.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
					.Select(i => new SpreadNominationsSearchResultDto
					{
						Content = i.ZeroSellText,
						ItemLineNumber = i.LineNumber,
						ItemId = i.Id,
						Field = SpreadNominationsResultField.ZeroTextValue
					});

			// The deferred query runs here, so the list holds only zero-sell hits.
			var results = new List<SpreadNominationsSearchResultDto>();
			results.AddRange(zeroSellResults);

			return new SpreadNominationsSearchResultsDto
			{
				Results = results
			};
		}

		/// <summary>
		/// Searches spread groups by name, description and unit. Every result carries the group's
		/// Id and name so that a description or unit hit can be traced to its group.
		/// </summary>
		public SpreadGroupsSearchResultsDto SearchSpreadGroups(Guid projectId, string searchString)
		{
			var spreadGroups = _spreadGroupsRepository.GetForRead(projectId, false);
			var nameResults = spreadGroups.Items
				.Where(spreadGroup => spreadGroup.Name.SearchWithin(searchString,
					StringComparison.InvariantCultureIgnoreCase)).Select(
					spreadGroup => new SpreadGroupsSearchResultDto
					{
						Content = spreadGroup.Name,
						SpreadGroupId = spreadGroup.Id,
						SpreadGroupName = spreadGroup.Name,
						Field = SpreadGroupsResultField.Name
					});
			var descriptionResults = spreadGroups.Items
				.Where(spreadGroup => spreadGroup.Description.SearchWithin(searchString,
					StringComparison.InvariantCultureIgnoreCase)).Select(
					spreadGroup => new SpreadGroupsSearchResultDto
					{
						Content = spreadGroup.Description,
						SpreadGroupId = spreadGroup.Id,
						SpreadGroupName = spreadGroup.Name,
						Field = SpreadGroupsResultField.Description
					});

			var unitResults = spreadGroups.Items
				.Where(spreadGroup => spreadGroup.Unit.SearchWithin(searchString,
					StringComparison.InvariantCultureIgnoreCase)).Select(
					spreadGroup => new SpreadGroupsSearchResultDto
					{
						Content = spreadGroup.Unit,
						SpreadGroupId = spreadGroup.Id,
						SpreadGroupName = spreadGroup.Name,
						Field = SpreadGroupsResultField.Unit
					});
			
			// Results are ordered by field, then by group order within each field. For example, if
			// one group matches on both Name and Unit and another matches on Description, the list
			// is the first group's Name hit, then the second group's Description hit, then the
			// first group's Unit hit.
			var results = new List<SpreadGroupsSearchResultDto>();
			results.AddRange(nameResults);
			results.AddRange(descriptionResults);
			results.AddRange(unitResults);

			return new SpreadGroupsSearchResultsDto
			{
				Results = results
			};
		}

		/// <summary>
		/// Searches only the comments of the project-level premargin adjustments in the margin
		/// settings. Each hit is identified by the adjustment's line number, since no Id is copied
		/// into the result.
		/// </summary>
		public ProjectSummaryPremarginAdjustmentsSearchResultsDto SearchProjectSummaryPremarginAdjustments(
			Guid projectId,
			string searchString)
		{
			var marginSettings = _marginSettingsRepository.GetForRead(projectId, false);
			var commentResults = marginSettings.ProjectMarginSettings.PremarginAdjustments
				.Where(adjustment => adjustment.Comment.SearchWithin(searchString,
					StringComparison.InvariantCultureIgnoreCase))
				.Select(adjustment =>
					new ProjectSummaryPremarginAdjustmentsSearchResultDto
					{
						Content = adjustment.Comment,
						LineNumber = adjustment.LineNumber,
						Field = ProjectSummaryPremarginAdjustmentsSearchResultField.Comment
					});

			var results = new List<ProjectSummaryPremarginAdjustmentsSearchResultDto>();
			results.AddRange(commentResults);

			return new ProjectSummaryPremarginAdjustmentsSearchResultsDto
			{
				Results = results
			};
		}
	}
}
