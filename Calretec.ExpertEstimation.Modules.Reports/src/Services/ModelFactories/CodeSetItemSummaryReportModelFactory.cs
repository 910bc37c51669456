/*
 * Turns one code set item summary DTO into a report model for a chosen set of options. Create
 * stores the options, asks the information factory for the report header, and maps every non-level
 * code through CreateCodeAllocationModels, sorted by path. Each code's schedule and overhead items
 * become item models. Their estimate lines, and the lines nested inside each line's resource, come
 * from CreateEstimateLineModels and CreateGroupResourceModel calling each other down to a depth
 * limit. Every helper reads the options field and every sequence is materialized at once, so each
 * build finishes inside its Create call.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeSetItemSummary;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CodeSetItemSummary;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

using Enums = Calretec.ExpertEstimation.Enums;

public class CodeSetItemSummaryReportModelFactory(
	CodeSetItemSummaryReportDto dto,
	IReportInformationModelFactory informationModelFactory) : ICodeSetItemSummaryReportModelFactory
{
	private readonly CodeSetItemSummaryReportDto _dto = dto;
	private readonly IReportInformationModelFactory _informationModelFactory = informationModelFactory;
	/// <summary>
	/// Null until Create sets it. The helpers read it without a null check, so they only work when
	/// called from inside Create.
	/// </summary>
	private CodeSetItemSummaryReportOptionsViewModel _reportOptionsVm;
	/// <summary>
	/// Resource type names are copied once here. Every report built by this instance uses the same
	/// columns.
	/// </summary>
	private readonly IList<string> _resourceTypes = dto.ResourceTypes.ToList();

	public CodeSetItemSummaryReportModel Create(CodeSetItemSummaryReportOptionsViewModel optionsViewModel)
	{
		// Helpers read the options from this field, so it must be set before any model is built. A
		// later Create call overwrites it for every helper.
		_reportOptionsVm = optionsViewModel;

		// Level codes are dropped before mapping, and the remaining code models are sorted by
		// Path. ResourceTypeNames hands out the list held by this instance, not a new copy. The
		// format string and the report name go to the information factory along with the warning
		// and error flags.
		return new CodeSetItemSummaryReportModel
		{
			ReportInformation = _informationModelFactory.BuildModel(
				_dto.HasProjectWarnings,
				_dto.HasProjectErrors,
				_dto.ProjectTenderNumber,
				optionsViewModel.ReportOptionsModel,
				"{0} - {1}", [_dto.Name]),
			Name = _dto.Name,
			Description = _dto.Description,
			Unit = _dto.Unit,
			Rate = _dto.Rate,
			Codes = CreateCodeAllocationModels(_dto.Codes.Where(c => !c.IsLevel)).OrderBy(c => c.Path).ToList(),
			ResourceTypeNames = _resourceTypes,
			ShowEstimateLines = optionsViewModel.ReportOptionsModel.ShowEstimateLines
		};
	}

	/// <summary>
	/// Called for each estimate line with the SubstituteLineResourceDescription option. For
	/// example, with the option on, a description of three spaces and a resource named Crane gives
	/// Crane. With the option off, the three spaces are kept.
	/// </summary>
	private string GetReportLineName(EstimateLineForCodeSetItemSummaryReportDto dto, bool substituteLineResourceDescription)
	{
		// The resource name replaces the description only when the option is on, the description
		// is blank or whitespace, and a resource exists. Otherwise the description is used as is,
		// even if it is null.
		return substituteLineResourceDescription && string.IsNullOrWhiteSpace(dto.Description) && dto.Resource is not null
			? dto.Resource.ResourceName
			: dto.Description;
	}

	/// <summary>
	/// Builds one model per code in input order, and Create sorts them afterwards. The result is an
	/// array, so all nested models exist before Create returns.
	/// </summary>
	private IEnumerable<CodeForCodeSetItemSummaryReportModel> CreateCodeAllocationModels(IEnumerable<CodeForCodeSetItemSummaryReportDto> codes)
	{
		var reportModels = new List<CodeForCodeSetItemSummaryReportModel>();

		foreach (var codeDto in codes)
		{
			// Schedule items come first, then overhead items, in one list. A null list counts as
			// empty.
			var scheduleItems = new List<ScheduleItemForCodeSetItemSummaryReportDto>();
			if (codeDto.ScheduleItems is not null)
			{
				scheduleItems.AddRange(codeDto.ScheduleItems);
			}

			if (codeDto.OverheadItems is not null)
			{
				scheduleItems.AddRange(codeDto.OverheadItems);
			}

			// ScheduleItems stays null rather than empty when a code has neither schedule nor
			// overhead items. ResourceTypeTotals is read without a null check, so every code DTO
			// needs a map. TotalSummary always holds exactly one entry.
			var codeModel = new CodeForCodeSetItemSummaryReportModel
			{
				Name = codeDto.Name,
				Path = codeDto.Path,
				Description = codeDto.Description,
				Quantity = codeDto.Quantity,
				Unit = codeDto.Unit,
				Rate = codeDto.Rate,
				TotalSummary =
				[
					new CodeTotalSummaryModel
					{
						// A resource type missing from the totals map gives null, not zero, so
						// that column stays blank rather than showing 0.
						Rate = codeDto.Rate,
						Total = codeDto.Total,
						LabourTotal = codeDto.ResourceTypeTotals.ContainsKey(Enums.ResourceType.Labour) ? codeDto.ResourceTypeTotals[Enums.ResourceType.Labour] : null,
						MaterialTotal = codeDto.ResourceTypeTotals.ContainsKey(Enums.ResourceType.Material) ? codeDto.ResourceTypeTotals[Enums.ResourceType.Material] : null,
						PlantTotal = codeDto.ResourceTypeTotals.ContainsKey(Enums.ResourceType.Plant) ? codeDto.ResourceTypeTotals[Enums.ResourceType.Plant] : null,
						SubcontractTotal = codeDto.ResourceTypeTotals.ContainsKey(Enums.ResourceType.Subcontract) ? codeDto.ResourceTypeTotals[Enums.ResourceType.Subcontract] : null,
						OtherTotal = codeDto.ResourceTypeTotals.ContainsKey(Enums.ResourceType.Other) ? codeDto.ResourceTypeTotals[Enums.ResourceType.Other] : null				
					}
				],
				ScheduleItems = scheduleItems.Any() ? CreateAllocatedScheduleModels(scheduleItems).ToList() : null
			};

			reportModels.Add(codeModel);
		}

		return reportModels.ToArray();
	}

	private IEnumerable<ScheduleItemForCodeSetItemSummaryReportModel> CreateAllocatedScheduleModels(IEnumerable<ScheduleItemForCodeSetItemSummaryReportDto> scheduleItemDtos)
	{
		var reportModels = new List<ScheduleItemForCodeSetItemSummaryReportModel>();

		// AddRange enumerates the Select at once, so the options field is read during this call.
		// Estimate lines are built only when ShowEstimateLines is on and the item has a line list.
		// They start at resource depth 1 and take the item's estimate mode and IsExcluded flag.
		reportModels.AddRange(scheduleItemDtos.Select(itemDto => new ScheduleItemForCodeSetItemSummaryReportModel
		{
			IsOverhead = itemDto.IsOverhead,
			LineNumber = itemDto.LineNumber,
			ItemNumber = itemDto.ItemNumber,
			Description = itemDto.Description,
			Quantity = itemDto.Quantity,
			Unit = itemDto.Unit,
			Highlight = itemDto.Highlight,
			IsExcluded = itemDto.IsExcluded,
			TotalSummary =
			[
				new ScheduleItemTotalSummaryModel
				{
					// Per-type totals use the same lookup as for codes, so a missing resource type
					// gives null.
					Rate = itemDto.Rate,
					Total = itemDto.Total,
					LabourTotal = itemDto.ResourceTypeTotals.ContainsKey(Enums.ResourceType.Labour) ? itemDto.ResourceTypeTotals[Enums.ResourceType.Labour] : null,
					MaterialTotal = itemDto.ResourceTypeTotals.ContainsKey(Enums.ResourceType.Material) ? itemDto.ResourceTypeTotals[Enums.ResourceType.Material] : null,
					PlantTotal = itemDto.ResourceTypeTotals.ContainsKey(Enums.ResourceType.Plant) ? itemDto.ResourceTypeTotals[Enums.ResourceType.Plant] : null,
					SubcontractTotal = itemDto.ResourceTypeTotals.ContainsKey(Enums.ResourceType.Subcontract) ? itemDto.ResourceTypeTotals[Enums.ResourceType.Subcontract] : null,
					OtherTotal = itemDto.ResourceTypeTotals.ContainsKey(Enums.ResourceType.Other) ? itemDto.ResourceTypeTotals[Enums.ResourceType.Other] : null
				}
			],
			CostEstimateTotalRepresents = itemDto.CostEstimateTotalRepresents,
			EstimateLines = _reportOptionsVm.ReportOptionsModel.ShowEstimateLines && itemDto.EstimateLines is not null
				? CreateEstimateLineModels(itemDto.EstimateLines, 1, itemDto.EstimateMode, itemDto.IsExcluded).ToList()
				: null
		}));

		return reportModels.ToArray();
	}

	/// <summary>
	/// Works recursively with CreateGroupResourceModel, where each line's resource can carry its
	/// own lines one depth deeper. With GroupResourceDepth 2, item lines sit at depth 1. Their
	/// resources expand (1 is not above 2) into lines at depth 2, and those resources expand (2 is
	/// not above 2) into lines at depth 3. Resources on depth 3 lines are not expanded. With a
	/// limit of 0, no resource lines are shown.
	/// </summary>
	private IEnumerable<EstimateLineForCodeSetItemSummaryReportModel> CreateEstimateLineModels(IEnumerable<EstimateLineForCodeSetItemSummaryReportDto> estimateLines, int currentResourceDepth, global::Calretec.ExpertEstimation.Enums.CostEstimateCalculationMode estimateMode, bool parentIsExcluded)
	{
		// Null input returns null. Callers check for null before calling ToList on the result.
		if (estimateLines is not null)
		{
			// Production is kept only in Production mode, and Number only when the mode is not the
			// enum's default value. IsExcluded is the OR of the line's own flag and its parent's,
			// and that combined flag is passed down, so everything nested under an excluded line
			// or item is marked excluded too.
			return estimateLines.Select(lineDto => new EstimateLineForCodeSetItemSummaryReportModel
			{
				LineNumber = lineDto.LineNumber,
				Description = GetReportLineName(lineDto, _reportOptionsVm.ReportOptionsModel.SubstituteLineResourceDescription),
				Quantity = lineDto.Quantity,
				Production = estimateMode == Enums.CostEstimateCalculationMode.Production ? lineDto.Production : null,
				Number = estimateMode != default(Enums.CostEstimateCalculationMode) ? lineDto.Number : null,
				Rate = lineDto.Rate,
				Total = lineDto.Total,
				ResourceName = lineDto.Resource?.ResourceName ?? string.Empty,
				ResourceUnit = lineDto.Resource?.Unit ?? string.Empty,
				LabourTotal = lineDto.ResourceTypeTotals.ContainsKey(Enums.ResourceType.Labour) ? lineDto.ResourceTypeTotals[Enums.ResourceType.Labour] : null,
				MaterialTotal = lineDto.ResourceTypeTotals.ContainsKey(Enums.ResourceType.Material) ? lineDto.ResourceTypeTotals[Enums.ResourceType.Material] : null,
				PlantTotal = lineDto.ResourceTypeTotals.ContainsKey(Enums.ResourceType.Plant) ? lineDto.ResourceTypeTotals[Enums.ResourceType.Plant] : null,
				SubcontractTotal = lineDto.ResourceTypeTotals.ContainsKey(Enums.ResourceType.Subcontract) ? lineDto.ResourceTypeTotals[Enums.ResourceType.Subcontract] : null,
				OtherTotal = lineDto.ResourceTypeTotals.ContainsKey(Enums.ResourceType.Other) ? lineDto.ResourceTypeTotals[Enums.ResourceType.Other] : null,
				IsExcluded = lineDto.IsExcluded | parentIsExcluded,
				IsBold = lineDto.IsBold,
				IsItalics = lineDto.IsItalics,
				IsUnderlined = lineDto.IsUnderlined,
				GroupResource = CreateGroupResourceModel(lineDto.Resource, currentResourceDepth, lineDto.IsExcluded | parentIsExcluded),
				Highlight = lineDto.Highlight
			}).ToArray();
		}

		return null;
	}

	/// <summary>
	/// Nested lines use the resource's own EstimateMode, not the mode of the line that holds it.
	/// </summary>
	private ResourceForCodeSetItemSummaryReportModel CreateGroupResourceModel(ResourceForCodeSetItemSummaryReportDto resource, int depth, bool parentIsExcluded)
	{
		// Lines without a resource have no group resource.
		if (resource is null)
		{
			return null;
		}

		// CostEstimateLines is null when the resource has no line list, the list is empty, or
		// depth has passed GroupResourceDepth.
		return new ResourceForCodeSetItemSummaryReportModel
		{
			Name = resource.ResourceName,
			Unit = resource.Unit,
			CostEstimateLines = resource.EstimateLines is not null && resource.EstimateLines.Any() && depth <= _reportOptionsVm.ReportOptionsModel.GroupResourceDepth
				? CreateEstimateLineModels(resource.EstimateLines, depth + 1, resource.EstimateMode, parentIsExcluded).ToList()
				: null
		};
	}
}
