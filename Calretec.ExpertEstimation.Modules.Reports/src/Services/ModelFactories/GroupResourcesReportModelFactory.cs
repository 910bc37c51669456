/*
 * Builds group-resource report models from a project report DTO and report options, in two forms:
 * one driven by code-allocation options and one by the standard group-resources options. Each
 * Create overload filters the project's resources to the selected ones, sorts them by name and
 * turns each into a tree. A cost estimate line whose resource name matches a project resource gets
 * that resource nested beneath it, built one depth level deeper. The name lookup built in Create
 * and the options are passed unchanged down every level of the recursion. Quantities flow downward
 * as a factor, the parent's line quantity divided by the nested resource's base quantity, which
 * scales each nested line's quantity and totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;
using CostEstimateLineReportModel = Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource.CostEstimateLineReportModel;
using GroupResourceReportModel = Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource.GroupResourceReportModel;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.GroupResource;
using DisplayDefineValue = Calretec.ExpertEstimation.ClientInfrastructure.DisplayDefineValue;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.GroupResourceCodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Resource;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

/// <summary>
/// Relies on the inherited GetUnitTotals for per-line unit totals. All tree building is done by
/// static helpers, so the only instance state is the information model factory used for report
/// headers.
/// </summary>
public class GroupResourcesReportModelFactory : CostEstimateReportModelFactoryBase, IGroupResourcesReportModelFactory
{
    /// <summary>
    /// Builds the report information header. It is the only dependency, and both Create overloads
    /// use it with different title formats.
    /// </summary>
    private readonly IReportInformationModelFactory _informationModelFactory;

    public GroupResourcesReportModelFactory(IReportInformationModelFactory informationModelFactory)
    {
        _informationModelFactory = informationModelFactory;
    }

    /// <summary>
    /// Code-allocation variant: resources are selected by ResourceId rather than name. An optional
    /// setting restricts both resources and lines to those carrying a code allocation. No unit
    /// summaries, user column names, units or carbon factors are set on the result.
    /// </summary>
    public GroupResourcesReportModel Create(ProjectGroupResourcesReportDto dto,
                                            GroupResourceCodeAllocationsReportOptionsViewModel optionsViewModel)
    {
        // Name-keyed lookup of every project resource, not only the selected ones, so lines can
        // nest resources that were not ticked in the filter.
        var resourcesByName = dto.ProjectResources.ToDictionaryWithCapacity(resource => resource.ResourceName);

        // Only ticked filter items count. Resources whose id is absent from this set are dropped
        // by FilterResourceCodeAllocations.
        var selectedResourceById = optionsViewModel.ItemsFilter.Items
                                                   .Where(item => item.IsSelected)
                                                   .Select(item => item.ResourceId)
                                                   .ToHashSet();

        // Options are read once here and passed down the whole recursion, so every nesting level
        // uses the same settings.
        var substituteLineResourceDescription = optionsViewModel.ReportOptionsModel.SubstituteLineResourceDescription;
        var showDefineValue = optionsViewModel.ReportOptionsModel.ShowDefineValue;
        var groupResourceDepth = optionsViewModel.ReportOptionsModel.GroupResourceDepth;
        var costEstimateLineVisibility = optionsViewModel.ReportOptionsModel.CostEstimateLineVisibility;

        // Each top-level resource starts at depth 0 with its own base quantity as the parent
        // quantity, so its line factor is base/base = 1, or 0 when the base quantity is null or
        // zero. An empty unit set is passed, so GetUnitSummaries returns null for every resource.
        // Resources that are not group resources come out of CreateGroupResourceModel as null
        // entries in the array.
        return new GroupResourcesReportModel
        {
            ReportInformation = _informationModelFactory.BuildModel(dto.HasProjectWarnings,
                                                                                       dto.HasProjectErrors,
                                                                                       dto.ProjectTenderNumber,
                                                                                       optionsViewModel
                                                                                          .ReportOptionsModel,
                                                                                       "{0} - {1}",
                                                                                       optionsViewModel.GetCodeSetName()),
            GroupResources = dto.ProjectResources.Where(FilterResourceCodeAllocations)
                                                 .OrderBy(resource => resource.ResourceName)
                                                 .Select(gr => CreateGroupResourceModel(gr,
                                                                                        substituteLineResourceDescription,
                                                                                        showDefineValue,
                                                                                        groupResourceDepth,
                                                                                        costEstimateLineVisibility,
                                                                                        0,
                                                                                        gr.BaseQuantity.GetValueOrDefault(),
                                                                                        new HashSet<string>(),
                                                                                        resourcesByName,
                                                                                        dto.UserDefinedColumns,
                                                                                        optionsViewModel.DisplayRoundings, optionsViewModel.ReportOptionsModel.OnlyShowResourcesWithAllocationsOrCostEstimateAllocations))
                                                 .ToArray(),
        };

        // Local filter closing over the options and selected id set. Without the allocation
        // option, only selection matters.
        bool FilterResourceCodeAllocations(ResourceForReportDto resource)
        {
            if (!optionsViewModel.ReportOptionsModel.OnlyShowResourcesWithAllocationsOrCostEstimateAllocations)
            {
                return selectedResourceById.Contains(resource.ResourceId);
            }

            // With the option on, a selected resource is kept only if it has a non-blank code
            // allocation itself or at least one of its own lines has one. Nested resources are not
            // checked here.
            return selectedResourceById.Contains(resource.ResourceId) && (resource.CodeAllocation.IsNotNullOrWhiteSpace() || resource.CostEstimateLines.Any(line => line.CodeAllocation.IsNotNullOrWhiteSpace()));
        }
    }

    /// <summary>
    /// Standard variant: resources are selected by name, and the result also carries the chosen
    /// user-defined column names, displayed units and carbon factors. The allocation-only filtering
    /// is left at its default of false.
    /// </summary>
    public GroupResourcesReportModel Create(ProjectGroupResourcesReportDto dto,
                                            GroupResourcesReportOptionsViewModel optionsViewModel)
    {
        // Same name lookup as the other overload. Nested lines resolve their resources through it
        // whatever the selection.
        var resourcesByName = dto.ProjectResources.ToDictionaryWithCapacity(r => r.ResourceName);
        // Column names in the order the options list them, stored on the report alongside each
        // resource's name-keyed column values.
        var userColumnNames = optionsViewModel.UserDefinedColumns.SelectedItemNames.ToArray();
        // Selection here is by ResourceName, so the selected names must match the keys of the
        // lookup above.
        var selectedResourceNames = optionsViewModel.ItemsFilter.Items
                                                    .Where(i => i.IsSelected)
                                                    .Select(i => i.ResourceName)
                                                    .ToHashSet();

        // Units whose quantities are summed per group resource in GetUnitSummaries. If none are
        // selected, no summaries are built.
        var unitsToSummarise = optionsViewModel.UnitsToSummarise.SelectedItemNames;
        var substituteLineResourceDescription = optionsViewModel.ReportOptionsModel.SubstituteLineResourceDescription;
        var showDefineValue = optionsViewModel.ReportOptionsModel.ShowDefineValue;
        var groupResourceDepth = optionsViewModel.ReportOptionsModel.GroupResourceDepth;
        var costEstimateLineVisibility = optionsViewModel.ReportOptionsModel.CostEstimateLineVisibility;

        // Same recursion as the other overload: depth 0 and the resource's own base quantity as
        // parent quantity, giving a top-level factor of 1 when the base quantity is non-zero.
        var groupResources = dto.ProjectResources
                                .Where(r => selectedResourceNames.Contains(r.ResourceName))
                                .OrderBy(r => r.ResourceName)
                                .Select(gr => CreateGroupResourceModel(gr,
                                                                       substituteLineResourceDescription,
                                                                       showDefineValue,
                                                                       groupResourceDepth,
                                                                       costEstimateLineVisibility,
                                                                       0,
                                                                       gr.BaseQuantity.GetValueOrDefault(),
                                                                       unitsToSummarise,
                                                                       resourcesByName,
                                                                       dto.UserDefinedColumns,
                                                                       optionsViewModel.DisplayRoundings))
                                .ToArray();

        // The title uses a single placeholder with no extra argument. A null FactorsToDisplay
        // yields an empty collection rather than null.
        return new GroupResourcesReportModel
        {
            ReportInformation = _informationModelFactory.BuildModel(dto.HasProjectWarnings,
                                                                                       dto.HasProjectErrors,
                                                                                       dto.ProjectTenderNumber,
                                                                                       optionsViewModel
                                                                                          .ReportOptionsModel,
                                                                                       "{0}",
                                                                                       null),
            GroupResources = groupResources,
            UserDefinedColumnValues = userColumnNames,
            SelectedUnits = optionsViewModel.UnitsToDisplay.SelectedItemNames.ToArray(),
            DisplayedCarbonFactors = optionsViewModel.FactorsToDisplay?.GetSelectedItems() ?? []
        };
    }

    /// <summary>
    /// Builds one group resource node and, while within the depth limit, its lines and per-type
    /// totals. Recursion happens through CreateCostEstimateLine, which calls back here at
    /// currentResourceDepth + 1 for any line that names a project resource. Returns null for
    /// resources that are not group resources, so plain resources never become nodes.
    /// </summary>
    private static GroupResourceReportModel CreateGroupResourceModel(ResourceForReportDto resourceDto,
                                                                     bool substituteLineResourceDescription,
                                                                     bool showDefineValue,
                                                                     int groupResourceDepth,
                                                                     CostEstimateLineVisibility costEstimateLineVisibility,
                                                                     int currentResourceDepth,
                                                                     decimal parentQuantity,
                                                                     ISet<string> unitsToSummarise,
                                                                     IDictionary<string, ResourceForReportDto>
                                                                         resourcesByName,
                                                                     Dictionary<Guid, string> userDefinedColumnsById,
                                                                     DisplayRoundings displayRoundings, bool onlyShowResourcesWithAllocationsOrCostEstimateAllocations = false)
    {
        // A non-group resource has no sub-lines to show, so the caller gets null. For a line this
        // leaves GroupResource unset.
        if (!resourceDto.IsGroupResource)
        {
            return null;
        }

        // Header fields are copied unscaled from the DTO, including BaseQuantity and
        // CalculatedRate, at every depth.
        var model = new GroupResourceReportModel
        {
            Name = resourceDto.ResourceName,
            Description = resourceDto.Description,
            Unit = resourceDto.Unit,
            Rate = resourceDto.CalculatedRate,
            BaseQuantity = resourceDto.BaseQuantity,
            UseInProject = resourceDto.UseInProject,
            CostEstimateCalulationMode = resourceDto.CostEstimateCalulationMode,
            UnitSummaries = GetUnitSummaries(resourceDto, unitsToSummarise, displayRoundings),
            UserDefinedColumnValues = CreateUserDefinedColumnDictionary(resourceDto, userDefinedColumnsById),
            UnitQuantities = resourceDto.UnitQuantities,
            CodeAllocation = resourceDto.CodeAllocation,
            CarbonFactorUsage = resourceDto.CarbonFactorUsage,
        };

        // Depth is inclusive. With groupResourceDepth 1, the top level (0) and its nested
        // resources (1) get lines and totals, while resources at depth 2 get only the header
        // fields above, which also stops the recursion.
        if (currentResourceDepth <= groupResourceDepth)
        {
            // The factor is parentQuantity / BaseQuantity, or 0 when the base quantity is null or
            // zero. Example: a parent line uses 10 of a nested resource whose base quantity is 2,
            // so the factor is 5 and each nested line's quantity and totals are multiplied by 5.
            model.CostEstimateLines = CreateCostEstimateLines(resourceDto.CostEstimateLines,
                                                              substituteLineResourceDescription,
                                                              showDefineValue,
                                                              groupResourceDepth,
                                                              costEstimateLineVisibility,
                                                              currentResourceDepth,
                                                              resourceDto.CostEstimateCalulationMode,
                                                              unitsToSummarise,
                                                              resourcesByName,
                                                              userDefinedColumnsById,
                                                              displayRoundings,
                                                              onlyShowResourcesWithAllocationsOrCostEstimateAllocations,
                                                              resourceDto.BaseQuantity.IsNotNullOrZero() ?
                                                                  parentQuantity / resourceDto.BaseQuantity.GetValueOrDefault() :
                                                                  0);

            // Per-type totals come from the unscaled base totals, so unlike line totals they
            // ignore parentQuantity. A type missing from the dictionary gives null rather than 0.
            model.LabourTotal = resourceDto.BaseResourceTypeTotals.ContainsKey(ResourceType.Labour) ?
                                    resourceDto.BaseResourceTypeTotals[ResourceType.Labour] :
                                    null;

            model.MaterialTotal = resourceDto.BaseResourceTypeTotals.ContainsKey(ResourceType.Material) ?
                                      resourceDto.BaseResourceTypeTotals[ResourceType.Material] :
                                      null;

            model.PlantTotal = resourceDto.BaseResourceTypeTotals.ContainsKey(ResourceType.Plant) ?
                                   resourceDto.BaseResourceTypeTotals[ResourceType.Plant] :
                                   null;

            model.SubcontractTotal = resourceDto.BaseResourceTypeTotals.ContainsKey(ResourceType.Subcontract) ?
                                         resourceDto.BaseResourceTypeTotals[ResourceType.Subcontract] :
                                         null;

            model.OtherTotal = resourceDto.BaseResourceTypeTotals.ContainsKey(ResourceType.Other) ?
                                   resourceDto.BaseResourceTypeTotals[ResourceType.Other] :
                                   null;

            // Sums every value in the dictionary, so an empty dictionary gives 0 and any type key
            // other than the five above is still counted.
            model.Total = resourceDto.BaseResourceTypeTotals.Values.Sum();
        }

        return model;
    }

    /// <summary>
    /// Re-keys the resource's user-defined column values from column id to column name for display.
    /// </summary>
    private static Dictionary<string, string> CreateUserDefinedColumnDictionary(
        ResourceForReportDto resourceDto,
        IDictionary<Guid, string> userColumnNamesById)
    {
        // Neither side has columns, so an empty dictionary is returned rather than null.
        if (resourceDto.UserDefinedColumns.IsNullOrEmpty() && userColumnNamesById.IsNullOrEmpty())
        {
            return new Dictionary<string, string>();
        }

        // The resource has no values, so every known column name maps to an empty string and the
        // report still shows each column.
        if (resourceDto.UserDefinedColumns.IsNullOrEmpty())
        {
            return userColumnNamesById.Values.ToDictionaryWithCapacity(k => k, v => string.Empty);
        }

        // Only the resource's own columns appear, with their values. Each of its column ids must
        // be in userColumnNamesById, because the indexer throws KeyNotFoundException for a missing
        // id.
        return resourceDto.UserDefinedColumns.ToDictionaryWithCapacity(k => userColumnNamesById[k.Key],
                                                                       v => v.Value);
    }

    /// <summary>
    /// Filters the lines by visibility and the allocation setting, orders them by LineNumber and
    /// converts each with CreateCostEstimateLine at the same depth. The caller always supplies
    /// quantityFactor, so the default of 1 is not used from CreateGroupResourceModel.
    /// </summary>
    private static IReadOnlyCollection<CostEstimateLineReportModel> CreateCostEstimateLines(
        IEnumerable<CostEstimateLineReportDto> lineDtos,
        bool substituteLineResourceDescription,
        bool showDefineValue,
        int groupResourceDepth,
        CostEstimateLineVisibility costEstimateLineVisibility,
        int currentResourceDepth,
        CostEstimateCalculationMode estimateMode,
        ISet<string> unitsToSummarise,
        IDictionary<string, ResourceForReportDto> resourcesByName,
        Dictionary<Guid, string> userDefinedColumnsById,
        DisplayRoundings displayRoundings,
        bool onlyShowResourcesWithAllocationsOrCostEstimateAllocations,
        decimal quantityFactor = 1m)
    {
        // A resource with no line collection yields an empty list, so the model's
        // CostEstimateLines is never null once the depth check passes.
        if (lineDtos == null)
        {
            return [];
        }

        // Filtering runs before ordering and conversion, so hidden lines never produce nested
        // resources. Line order in the report follows LineNumber, not the DTO's order.
        return lineDtos.Where(line => FilterCostEstimateLines(line, costEstimateLineVisibility, onlyShowResourcesWithAllocationsOrCostEstimateAllocations))
                       .OrderBy(l => l.LineNumber)
                       .Select(lineDto => CreateCostEstimateLine(substituteLineResourceDescription,
                                                                 showDefineValue,
                                                                 groupResourceDepth,
                                                                 costEstimateLineVisibility,
                                                                 currentResourceDepth,
                                                                 estimateMode,
                                                                 quantityFactor,
                                                                 lineDto,
                                                                 unitsToSummarise,
                                                                 resourcesByName,
                                                                 userDefinedColumnsById,
                                                                 displayRoundings, onlyShowResourcesWithAllocationsOrCostEstimateAllocations))
                       .ToList();
    }

    /// <summary>
    /// Converts one line, scaling quantity, total and per-type totals by quantityFactor while
    /// leaving ResourceRate as given. If the line's resource name is found in the lookup, it nests
    /// that resource one level deeper, using the scaled line quantity as the nested parent
    /// quantity.
    /// </summary>
    public static CostEstimateLineReportModel CreateCostEstimateLine(bool substituteLineResourceDescription,
                                                                      bool showDefineValue,
                                                                      int groupResourceDepth,
                                                                      CostEstimateLineVisibility costEstimateLineVisibility,
                                                                      int currentResourceDepth,
                                                                      CostEstimateCalculationMode estimateMode,
                                                                      decimal quantityFactor,
                                                                      CostEstimateLineReportDto lineDto,
                                                                      ISet<string> unitsToSummarise,
                                                                      IDictionary<string, ResourceForReportDto>
                                                                          resourcesByName,
                                                                      Dictionary<Guid, string> userDefinedColumnsById,
                                                                      DisplayRoundings displayRoundings, bool onlyShowResourcesWithAllocationsOrCostEstimateAllocations)
    {
        // Quantity is nullable here. A null line quantity stays null and is passed on as 0 to the
        // nested resource, which then gets a factor of 0.
        var adjustedLineQuantity = lineDto.Quantity * quantityFactor;
        // Blank resource names are skipped before lookup. An unknown name gives null, so the line
        // has no ResourceUnit and no nested resource.
        var resource = !string.IsNullOrWhiteSpace(lineDto.ResourceName) && resourcesByName.TryGetValue(lineDto.ResourceName,
                                                                       out var resourceDto) ?
                           resourceDto :
                           null;
        // Production is shown only in Production mode, and Number in every mode except Quantity.
        // Both take the parent resource's calculation mode, not the line's own resource's mode.
        // CarbonFactorUsage starts empty for every line.
        var costEstimateLineReportModel = new CostEstimateLineReportModel
        {
            LineNumber = lineDto.LineNumber,
            Name = GetReportLineName(lineDto, substituteLineResourceDescription),
            Formula = showDefineValue ?
                          DisplayDefineValue.ConvertDefine(lineDto.Formula,
                                                          lineDto.ReferencedDefines,
                                                          displayRoundings.ReportQuantity) :
                          lineDto.Formula,
            Quantity = adjustedLineQuantity,
            Production =
                estimateMode == CostEstimateCalculationMode.Production ?
                    lineDto.Production :
                    null,
            Number = estimateMode != CostEstimateCalculationMode.Quantity ? lineDto.Number : null,
            ResourceName = lineDto.ResourceName,
            ResourceDescription = lineDto.ResourceDescription,
            ResourceUnit = resource?.Unit,
            ResourceRate = lineDto.ResourceRate,
            Total = lineDto.Total.Factor(quantityFactor),
            LabourTotal = CalculateLineResourceTypeTotal(ResourceType.Labour,
                                                         lineDto.ResourceUsage,
                                                         quantityFactor),
            MaterialTotal = CalculateLineResourceTypeTotal(ResourceType.Material,
                                                           lineDto.ResourceUsage,
                                                           quantityFactor),
            PlantTotal = CalculateLineResourceTypeTotal(ResourceType.Plant,
                                                        lineDto.ResourceUsage,
                                                        quantityFactor),
            SubcontractTotal = CalculateLineResourceTypeTotal(ResourceType.Subcontract,
                                                              lineDto.ResourceUsage,
                                                              quantityFactor),
            OtherTotal = CalculateLineResourceTypeTotal(ResourceType.Other,
                                                        lineDto.ResourceUsage,
                                                        quantityFactor),
            CostEstimateCalulationMode = estimateMode.ToDescription(),
            IsExcluded = lineDto.IsExcluded,
            IsSummaryLine = lineDto.IsSummaryLine,
            IsBold = lineDto.IsBold,
            IsItalics = lineDto.IsItalics,
            IsUnderlined = lineDto.IsUnderlined,
            Highlight = lineDto.Highlight,
            CodeAllocation = lineDto.CodeAllocation,
            UnitTotals = GetUnitTotals(lineDto.ResourceUsage.UnitQuantities, quantityFactor),
            CarbonFactorUsage = new Dictionary<Guid, decimal>(),
        };

        // A resource that is found but is not a group resource still returns null from
        // CreateGroupResourceModel. Nesting also ends once the depth limit is passed, because
        // deeper nodes get no lines.
        if (resource != null)
        {
            costEstimateLineReportModel.GroupResource = CreateGroupResourceModel(resource,
                                                                                 substituteLineResourceDescription,
                                                                                 showDefineValue,
                                                                                 groupResourceDepth,
                                                                                 costEstimateLineVisibility,
                                                                                 currentResourceDepth + 1,
                                                                                 adjustedLineQuantity.GetValueOrDefault(),
                                                                                 unitsToSummarise,
                                                                                 resourcesByName,
                                                                                 userDefinedColumnsById,
                                                                                 displayRoundings, onlyShowResourcesWithAllocationsOrCostEstimateAllocations);
        }

        return
            costEstimateLineReportModel;
    }

    /// <summary>
    /// Picks the text shown as the line name. A non-blank line name always wins over the resource
    /// description.
    /// </summary>
    private static string GetReportLineName(CostEstimateLineReportDto dto, bool substituteLineResourceDescription)
    {
        if (dto.Name.IsNotNullOrWhiteSpace())
        {
            return dto.Name;
        }

        // With substitution off, a blank name is returned unchanged, whether null, empty or
        // whitespace.
        if (!substituteLineResourceDescription)
        {
            return dto.Name;
        }

        // Substitution is on and the name is blank, so the resource description stands in. It may
        // itself be null.
        return dto.ResourceDescription;
    }

    /// <summary>
    /// Gives null when the line has no usage, no type totals or no entry for this type. Otherwise
    /// it returns the type's total passed through Factor with the quantity factor, the same way the
    /// line's Total is scaled.
    /// </summary>
    private static decimal? CalculateLineResourceTypeTotal(ResourceType resourceType,
                                                           ResourceUsagesForReportsDto resourceUsage,
                                                           decimal quantityFactor)
    {
        return resourceUsage?.ResourceTypeTotals == null || !resourceUsage.ResourceTypeTotals.ContainsKey(resourceType) ?
                   null :
                   resourceUsage.ResourceTypeTotals[resourceType].Factor(quantityFactor);
    }

    /// <summary>
    /// A line must pass both the visibility setting and the allocation filter. Lines failing either
    /// are dropped before any nesting.
    /// </summary>
    private static bool FilterCostEstimateLines(CostEstimateLineReportDto line,
                                                                  CostEstimateLineVisibility costEstimateLineVisibility, bool onlyShowResourcesWithAllocationsOrCostEstimateAllocations)
    {
        return IsLineVisible(line, costEstimateLineVisibility) && ShowOnlyLinesWithAllocations(line, onlyShowResourcesWithAllocationsOrCostEstimateAllocations);
    }

    /// <summary>
    /// Checks only the line's own code allocation. A nested resource's allocations do not keep its
    /// parent line.
    /// </summary>
    private static bool ShowOnlyLinesWithAllocations(CostEstimateLineReportDto line, bool onlyShowResourcesWithAllocationsOrCostEstimateAllocations)
    {
        if (!onlyShowResourcesWithAllocationsOrCostEstimateAllocations) return true;
        return line.CodeAllocation.IsNotNullOrWhiteSpace();
    }

    private static bool IsLineVisible(CostEstimateLineReportDto line,
                                      CostEstimateLineVisibility costEstimateLineVisibility)
    {
        // line zero gets added for some reason, filter it immediately
        if (line.LineNumber == 0 && string.IsNullOrWhiteSpace(line.ResourceName))
        {
            return false;
        }

        // Summary keeps only summary lines. NoCostEstimates hides every line, yet
        // CreateGroupResourceModel still fills the per-type totals, so resources show totals with
        // an empty line list.
        switch (costEstimateLineVisibility)
        {
            case CostEstimateLineVisibility.All:
                return true;

            case CostEstimateLineVisibility.AllExceptExcluded:
                return !line.IsExcluded;

            case CostEstimateLineVisibility.Summary:
                return line.IsSummaryLine;

            case CostEstimateLineVisibility.NoCostEstimates:
                return false;

            default:
                // Values outside the four handled cases, such as an undefined cast integer, fail
                // loudly rather than hiding or showing lines.
                throw new ArgumentOutOfRangeException(nameof(costEstimateLineVisibility));
        }
    }

    /// <summary>
    /// Sums each selected unit's quantities over all of the resource's own lines, unfiltered by
    /// visibility or allocation and unscaled by any parent factor. Returns null when no units are
    /// selected or the resource is not a group resource.
    /// </summary>
    private static IList<UnitSummaryReportModel> GetUnitSummaries(ResourceForReportDto resourceDto,
                                                                  ISet<string> unitsToSummarise,
                                                                  DisplayRoundings displayRoundings)
    {
        if (unitsToSummarise.IsNullOrEmpty() || !resourceDto.IsGroupResource)
        {
            return null;
        }

        // Keyed by unit name, so each unit yields at most one summary however many lines use it.
        var unitSummaries = new Dictionary<string, UnitSummaryReportModel>();

        // Every line's ResourceUsage is dereferenced here, so each line is expected to carry usage
        // with a unit quantity map.
        foreach (var line in resourceDto.CostEstimateLines)
        {
            foreach (var unitQuantity in line.ResourceUsage.UnitQuantities)
            {
                if (unitsToSummarise.Contains(unitQuantity.Key))
                {
                    if (unitSummaries.ContainsKey(unitQuantity.Key))
                    {
                        // Repeat occurrences add to the existing summary. Example: two lines
                        // reporting "m3" as 4 and 6 give one summary with quantity 10.
                        unitSummaries[unitQuantity.Key].Quantity += unitQuantity.Value;
                    }
                    else
                    {
                        // The first occurrence creates the summary with the resource's base
                        // quantity and the report quantity rounding. Later lines only add to the
                        // quantity.
                        unitSummaries.Add(unitQuantity.Key,
                                          new UnitSummaryReportModel(unitQuantity.Key,
                                                                     unitQuantity.Value,
                                                                     resourceDto.BaseQuantity,
                                                                     displayRoundings.ReportQuantity));
                    }
                }
            }
        }

        // Order follows the dictionary's enumeration, with no explicit sort by unit name.
        return unitSummaries.Values.ToList();
    }
}
