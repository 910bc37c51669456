/*
 * Builds the printable cost-estimate report model from a CostEstimatesReportDto and the options
 * chosen for either the overhead or the direct cost-estimate report. A Create overload copies the
 * options into instance fields and then calls CreateReport, which filters and orders the schedule
 * items and turns each one into an item model. Those fields, together with the resource and matrix
 * lookups built from the DTO, are the state every helper reads. An item's estimate lines come
 * either from the matrix item it points to or from its own resource plus its own lines. The static
 * line builder recurses through nested matrix items and group resources, scaling quantities as it
 * descends and passing the visibility, rounding and depth options down to every level.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.DirectCostEstimates;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.OverheadCostEstimates;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    /// <summary>
    /// One instance is tied to one DTO, while the option fields are overwritten by each Create
    /// call, so a Create call must finish before the next one starts on the same instance.
    /// </summary>
    public class CostEstimatesReportModelFactory : CostEstimateReportModelFactoryBase, ICostEstimatesReportModelFactory
    {
        private readonly IReportInformationModelFactory _informationModelFactory;
        private readonly CostEstimatesReportDto _dto;
        /// <summary>
        /// Resources keyed by ResourceName; the line builders look resources up here by name, so
        /// every name a line uses must be present.
        /// </summary>
        private readonly Dictionary<string, ResourceForReportDto> _resources;

        /// <summary>
        /// These fields stay null until a Create overload assigns them, and CreateReport and the
        /// item helpers dereference them, so they must be set before CreateReport runs.
        /// </summary>
        private CostEstimatesReportDisplayOptionsModel _reportDisplayOptionsModel;
        private DisplayRoundings _roundSettings;
        private CostScheduleItemSelectionViewModel _itemsFilter;
        private ISet<string> _unitsToSummarise;
        private ISet<string> _unitsToDisplay;
        private ISet<string> _userDefinedColumnNamesToDisplay;

        public CostEstimatesReportModelFactory(
            IReportInformationModelFactory informationModelFactory,
            CostEstimatesReportDto dto)
        {
            _informationModelFactory = informationModelFactory;
            _dto = dto;
            // ToDictionary throws ArgumentException if two resources share a ResourceName, so the
            // DTO must carry unique resource names.
            _resources = _dto.Resources.ToDictionary(r => r.ResourceName);
        }

        /// <summary>
        /// Copies the overhead report's options into the shared fields, then builds the report from
        /// them.
        /// </summary>
        public CostEstimatesReportModel Create(OverheadCostEstimatesReportOptionsViewModel optionsViewModel)
        {
            _reportDisplayOptionsModel = optionsViewModel.ReportOptionsModel;
            _roundSettings = optionsViewModel.DisplayRoundings;
            _itemsFilter = optionsViewModel.ItemsFilter;
            _unitsToSummarise = optionsViewModel.UnitsToSummarise.SelectedItemNames;
            _unitsToDisplay = optionsViewModel.UnitsToDisplay.SelectedItemNames;
            _userDefinedColumnNamesToDisplay = optionsViewModel.UserDefinedColumnsToDisplay.SelectedItemNames;
            return CreateReport();
        }

        /// <summary>
        /// Same mapping as the overhead overload, repeated because the direct report's options
        /// arrive as a separate view-model type.
        /// </summary>
        public CostEstimatesReportModel Create(DirectCostEstimatesReportOptionsViewModel optionsViewModel)
        {
            _reportDisplayOptionsModel = optionsViewModel.ReportOptionsModel;
            _roundSettings = optionsViewModel.DisplayRoundings;
            _itemsFilter = optionsViewModel.ItemsFilter;
            _unitsToSummarise = optionsViewModel.UnitsToSummarise.SelectedItemNames;
            _unitsToDisplay = optionsViewModel.UnitsToDisplay.SelectedItemNames;
            _userDefinedColumnNamesToDisplay = optionsViewModel.UserDefinedColumnsToDisplay.SelectedItemNames;
            return CreateReport();
        }

        private CostEstimatesReportModel CreateReport()
        {
            var report = new CostEstimatesReportModel
            {
                ReportInformation = _informationModelFactory.BuildModel(
                _dto.HasProjectWarnings,
                _dto.HasProjectErrors,
                _dto.ProjectTenderNumber,
                _reportDisplayOptionsModel)
            };


            // Descriptions of the DTO's resource types, kept in the order the DTO lists them.
            report.ResourceTypeNames = _dto.ResourceTypes.Select(t => t.ToDescription()).ToArray();

            // Only items ticked in the filter survive; an empty selection gives a report with no
            // items.
            var selectedIds = _itemsFilter.Items.Where(i => i.IsSelected).Select(i => i.Id).ToArray();
            // Keyed by matrix name plus matrix item name; a repeated pair in UsedMatrixItems makes
            // ToDictionary throw ArgumentException.
            var matrixItemsById = _dto.UsedMatrixItems.ToDictionary(k => new MatrixItemIdentifier(k.MatrixName, k.MatrixItemName), v => v);

            report.DisplayedUnitColumns = _unitsToDisplay.ToArray();
            report.UserDefinedColumns = _userDefinedColumnNamesToDisplay;

            // A null KnownUserDefinedColumns gives an empty map, so
            // MapUserDefinedColumnValuesToName then drops every item's user-defined values.
            var userDefinedColumnNamesById = _dto?.KnownUserDefinedColumns?.ToDictionary(k => k.Id, v => v.Name) ?? new Dictionary<Guid, string>();

            // Items are sorted by LineNumber before filtering, so the report follows schedule
            // order whatever order the filter lists them in.
            report.Items = _dto.Items
                .OrderBy(i => i.LineNumber)
                .Where(i => selectedIds.Contains(i.Id))
                .Select(i => CreateCostScheduleItemReportModel(i, matrixItemsById, userDefinedColumnNamesById))
                .ToList();

            // Every visibility except NoCostEstimates shows the estimate section; NoCostEstimates
            // also hides every line in IsLineVisible.
            report.ShowCostEstimate = _reportDisplayOptionsModel.CostEstimateLineVisibility != Enums.CostEstimateLineVisibility.NoCostEstimates;
            report.ItemNotesImageMode = _reportDisplayOptionsModel.ItemNotesImageMode;

            return report;
        }

        /// <summary>
        /// Turns one schedule item into its report model: it copies the header fields, takes the
        /// estimate mode from a linked matrix item when one is known, builds the totals row and the
        /// estimate lines, and then adds unit summaries, the resource list and notes.
        /// </summary>
        private CostScheduleItemReportModel CreateCostScheduleItemReportModel(
            CostScheduleItemReportDto itemDto,
            Dictionary<MatrixItemIdentifier, MatrixItemReportDto> matrixItemsById,
            Dictionary<Guid, string> userDefinedColumnNamesById)
        {
            // The null-conditional chain lets an item without resource usage fall back to an empty
            // UnitTotals below.
            var unitQuantities = itemDto?.ResourceUsage?.UnitQuantities;
            var userDefinedColumns = itemDto?.UserDefinedColumnValues;
            var mappedUserDefinedColumns = userDefinedColumns == null ? new Dictionary<string, string>() : MapUserDefinedColumnValuesToName(userDefinedColumns, userDefinedColumnNamesById);

            // HasPreceedingPageBreak is true only when the item has a break and the options allow
            // user-defined page breaks. UnitTotals is a fresh copy, so the model does not share
            // the DTO's dictionary.
            var report = new CostScheduleItemReportModel
            {
                LineNumber = itemDto.LineNumber,
                Path = itemDto.Path,
                ItemNumber = itemDto.ItemNumber,
                Description = itemDto.Description,
                Unit = itemDto.Unit,
                Quantity = itemDto.Quantity,
                IsRateOnly = itemDto.ItemType == CostScheduleItemType.RateOnly,
                Mode = itemDto.Mode.ToDescription(),
                IsExcluded = itemDto.IsExcluded,
                HasPreceedingPageBreak = _reportDisplayOptionsModel.UseUserDefinedPageBreaks && itemDto.HasPreceedingPageBreak,
                UnitTotals = unitQuantities == null ? new Dictionary<string, decimal>() : new Dictionary<string, decimal>(unitQuantities),
                UserDefinedColumnValues = mappedUserDefinedColumns
            };

            // An item counts as matrix-linked only if its identifier is also a key among the used
            // matrix items; an identifier with no entry is treated as if it were absent.
            var matrixKnown = itemDto.MatrixIdentifier != null && matrixItemsById.ContainsKey(itemDto.MatrixIdentifier);
            if (matrixKnown)
            {
                report.CostEstimateTotalRepresents = matrixItemsById[itemDto.MatrixIdentifier].CostEstimateRepresents;
                report.CostEstimateCalulationMode = matrixItemsById[itemDto.MatrixIdentifier].CostEstimateMode;
                report.MatrixName = matrixItemsById[itemDto.MatrixIdentifier].MatrixName;
                report.MatrixItemName = matrixItemsById[itemDto.MatrixIdentifier].MatrixItemName;
            }
            else
            {
                // Without a known matrix the item's own representation and mode apply, and
                // MatrixName and MatrixItemName stay unset.
                report.CostEstimateTotalRepresents = itemDto.CostEstimateTotalRepresents;
                report.CostEstimateCalulationMode = itemDto.CostEstimateCalulationMode;
            }

            // Each resource-type total is null when the item has no entry for that type, which
            // keeps an absent type apart from a zero total. For example, an item holding only
            // Labour 120 gets LabourTotal 120 and null for the other four types.
            var totals = new CostScheduleItemReportTotalsModel
            {
                EstimatedRate = itemDto.EstimatedRate,
                EstimatedTotal = itemDto.EstimatedTotal,
                LabourTotal = itemDto.ResourceTypeTotals.ContainsKey(ResourceType.Labour) ? itemDto.ResourceTypeTotals[ResourceType.Labour] : (decimal?)null,
                MaterialTotal = itemDto.ResourceTypeTotals.ContainsKey(ResourceType.Material) ? itemDto.ResourceTypeTotals[ResourceType.Material] : (decimal?)null,
                PlantTotal = itemDto.ResourceTypeTotals.ContainsKey(ResourceType.Plant) ? itemDto.ResourceTypeTotals[ResourceType.Plant] : (decimal?)null,
                SubcontractTotal = itemDto.ResourceTypeTotals.ContainsKey(ResourceType.Subcontract) ? itemDto.ResourceTypeTotals[ResourceType.Subcontract] : (decimal?)null,
                OtherTotal = itemDto.ResourceTypeTotals.ContainsKey(ResourceType.Other) ? itemDto.ResourceTypeTotals[ResourceType.Other] : (decimal?)null,
                CostEstimateCalculationMode = report.CostEstimateCalulationMode.ToDescription()
            };
            // Totals are held as a list, and each item contributes exactly one row.
            report.CostScheduleItemTotals = new List<CostScheduleItemReportTotalsModel>
            {
                totals
            };

            // A matrix-linked item shows the matrix item's lines instead of its own, starting
            // again at resource depth 0. Any other item gets its own resource line plus its own
            // lines.
            report.CostEstimateLines = matrixKnown
                ?  CreateMatrixCostEstimateLines(
                    matrixItemsById[itemDto.MatrixIdentifier],
                    itemDto.IsExcluded,
                    matrixItemsById,
                    _resources,
                    _reportDisplayOptionsModel.CostEstimateLineVisibility,
                    _reportDisplayOptionsModel.SubstituteLineResourceDescription,
                    _reportDisplayOptionsModel.ShowDefineValue,
                    _reportDisplayOptionsModel.GroupResourceDepth,
                     _roundSettings.ReportQuantity)
                :  CreateScheduleCostEstimateLines(itemDto, matrixItemsById);

            // && binds tighter than ||, so this reads as (Standard with a quantity) or TextOnly. A
            // Standard item without a quantity, and every other mode, leaves UnitSummaries and
            // ResourceList unset.
            if (itemDto.Mode == CostScheduleItemMode.Standard && itemDto.Quantity is not null
                || itemDto.Mode == CostScheduleItemMode.TextOnly)
            {
                report.UnitSummaries = GetUnitSummaries(itemDto);
                report.ResourceList = GetResourceList(itemDto);
            }

            report.ItemNotes = GetItemNotes(itemDto);

            return report;
        }

        /// <summary>
        /// Returns null rather than an empty list, both when notes are switched off and when the
        /// item has none. Otherwise notes are sorted by Priority, with Created breaking ties.
        /// </summary>
        private IList<ItemNoteReportModel> GetItemNotes(CostScheduleItemReportDto itemDto)
        {
            if (!_reportDisplayOptionsModel.ShowItemNotes)
            {
                return null;
            }

            if (itemDto.ItemNotes is null || !itemDto.ItemNotes.Any())
            {
                return null;
            }

            return itemDto.ItemNotes.OrderBy(n => n.Priority).ThenBy(n => n.Created)
                .Select(n => new ItemNoteReportModel()
                {
                    Title = n.Title,
                    Content = n.Content,
                    Created = n.Created,
                    CreatedBy = n.CreatedBy,
                }).ToList();
        }

        /// <summary>
        /// Re-keys user-defined column values from column id to column name. A value whose id has
        /// no known name is dropped, and two ids that share one name make Add throw
        /// ArgumentException.
        /// </summary>
        private Dictionary<string, string> MapUserDefinedColumnValuesToName(Dictionary<Guid, string> userDefinedColumnValuesById, Dictionary<Guid, string> userDefinedColumnNamesById)
        {
            var result = new Dictionary<string, string>();
            foreach (var col in userDefinedColumnValuesById)
            {
                if (userDefinedColumnNamesById.ContainsKey(col.Key))
                {
                    result.Add(userDefinedColumnNamesById[col.Key], col.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// Matrix lines always start at depth 0 with quantity factor 1, whether the matrix item
        /// hangs off a schedule item or off a nested line, so group-resource depth counting
        /// restarts inside each matrix item. reportQuality carries the report quantity rounding on
        /// to define conversion.
        /// </summary>
        private static IList<CostEstimateLineReportModel> CreateMatrixCostEstimateLines(
            MatrixItemReportDto matrixItem,
            bool isExcluded,
            Dictionary<MatrixItemIdentifier, MatrixItemReportDto> matrixItemsById,
            Dictionary<string, ResourceForReportDto> resourcesByName,
            CostEstimateLineVisibility costEstimateLineVisibility,
            bool substituteLineResourceDescription,
            bool showDefineValue,
            int groupResourceDepth,
            int reportQuality)
        {
            return CreateCostEstimateLineReportModels(
                matrixItem.CostEstimateLines,
                0,
                matrixItem.CostEstimateMode,
                isExcluded,
                matrixItemsById,
                resourcesByName,
                costEstimateLineVisibility,
                substituteLineResourceDescription,
                showDefineValue,
                groupResourceDepth,
                reportQuality);
        }

        private IList<CostEstimateLineReportModel> CreateScheduleCostEstimateLines(
            CostScheduleItemReportDto itemDto,
            Dictionary<MatrixItemIdentifier, MatrixItemReportDto> matrixItemsById)
        {
            var lines = new List<CostEstimateLineReportModel>();

            // Resource
            var resource = !string.IsNullOrWhiteSpace(itemDto.ResourceName) && _resources.ContainsKey(itemDto.ResourceName)
                ? _resources[itemDto.ResourceName]
                : null;
            if (resource != null)
            {
                // Defines in the formula are converted with an empty referenced-define map.
                // Production and Number are fixed at 1 unless the mode is Quantity, where both are
                // null. Total is the quantity times the calculated rate, and it is null when the
                // quantity is null. For example, quantity 8 and rate 25 give 200, and the group
                // resource is expanded from depth 0 using 8, or 0 when the quantity is null.
                var resourceLineModel = new CostEstimateLineReportModel
                {
                    LineNumber = 0,
                    Name = string.Empty,
                    Formula = _reportDisplayOptionsModel.ShowDefineValue
                    ? DisplayDefineValue.ConvertDefine(itemDto.Formula, new Dictionary<string, ReferencedDefineDto>(), _roundSettings.ReportQuantity)
                    : itemDto.Formula,
                    Quantity = itemDto.Quantity,
                    Production = itemDto.CostEstimateCalulationMode != CostEstimateCalculationMode.Quantity
                        ? 1
                        : (decimal?)null,
                    Number = itemDto.CostEstimateCalulationMode != CostEstimateCalculationMode.Quantity
                        ? 1
                        : (decimal?)null,
                    ResourceName = resource.ResourceName,
                    ResourceUnit = resource.Unit,
                    ResourceRate = resource.CalculatedRate,
                    Total = (itemDto.Quantity * resource.CalculatedRate),
                    LabourTotal = CalculateResourceTypeValueForLineZero(ResourceType.Labour, resource.BaseResourceTypeTotals, itemDto.Quantity),
                    MaterialTotal = CalculateResourceTypeValueForLineZero(ResourceType.Material, resource.BaseResourceTypeTotals, itemDto.Quantity),
                    PlantTotal = CalculateResourceTypeValueForLineZero(ResourceType.Plant, resource.BaseResourceTypeTotals, itemDto.Quantity),
                    SubcontractTotal = CalculateResourceTypeValueForLineZero(ResourceType.Subcontract, resource.BaseResourceTypeTotals, itemDto.Quantity),
                    OtherTotal = CalculateResourceTypeValueForLineZero(ResourceType.Other, resource.BaseResourceTypeTotals, itemDto.Quantity),
                    GroupResource = CreateResourceReportModel(
                        resource, 
                        0, 
                        itemDto.Quantity.GetValueOrDefault(),
                        itemDto.IsExcluded,
                        matrixItemsById,
                        _resources,
                        _reportDisplayOptionsModel.CostEstimateLineVisibility,
                        _reportDisplayOptionsModel.SubstituteLineResourceDescription,
                        _reportDisplayOptionsModel.ShowDefineValue,
                       _reportDisplayOptionsModel.GroupResourceDepth,
                        _roundSettings.ReportQuantity)
                    ,
                    IsExcluded = itemDto.IsExcluded
                };

                lines.Add(resourceLineModel);
            }

            // Line 1 - n
            lines.AddRange(
                CreateCostEstimateLineReportModels(
                    itemDto.CostEstimateLines,
                    0,
                    itemDto.CostEstimateCalulationMode,
                    itemDto.IsExcluded,
                    matrixItemsById,
                    _resources,
                    _reportDisplayOptionsModel.CostEstimateLineVisibility,
                    _reportDisplayOptionsModel.SubstituteLineResourceDescription,
                    _reportDisplayOptionsModel.ShowDefineValue,
                    _reportDisplayOptionsModel.GroupResourceDepth,
                    _roundSettings.ReportQuantity));

            return lines;
        }

        /// <summary>
        /// Scales a resource's per-unit total for one type by the item quantity. A null quantity
        /// gives null; a type missing from the map reads as null, and null times a quantity stays
        /// null. For example, Labour 12.5 with quantity 4 gives 50.
        /// </summary>
        private static decimal? CalculateResourceTypeValueForLineZero(
            ResourceType resType,
            IDictionary<ResourceType, decimal?> resTypeTotals,
            decimal? itemQuantity)
        {
            if (!itemQuantity.HasValue)
            {
                return null;
            }

            var resTypeValue = resTypeTotals.GetValueOrDefault(resType);
            var itemQty = itemQuantity.Value;

            return resTypeValue * itemQty;
        }

        /// <summary>
        /// Builds the report lines for one level of an estimate and recurses into nested matrix
        /// items and group resources. quantityFactor scales quantities and totals to the parent's
        /// quantity, and it is 1 at top level and inside matrix items. No lines gives an empty
        /// list.
        /// </summary>
        public static IList<CostEstimateLineReportModel> CreateCostEstimateLineReportModels(
            IReadOnlyCollection<CostEstimateLineReportDto> lineDtos,
            int currentResourceDepth,
            CostEstimateCalculationMode estimateMode,
            bool isParentExcluded,
            Dictionary<MatrixItemIdentifier, MatrixItemReportDto> matrixItemsById,
            Dictionary<string, ResourceForReportDto> resourcesByName,
            CostEstimateLineVisibility costEstimateLineVisibility,
            bool substituteLineResourceDescription,
            bool showDefineValue,
            int groupResourceDepth,
            int reportQuality,
            decimal quantityFactor = 1.0m)
        {
            if (lineDtos.IsNullOrEmpty())
            {
                return new List<CostEstimateLineReportModel>();
            }

            // Hidden lines are filtered out before ordering, so their nested matrix items and
            // group resources are never built.
            return
                lineDtos
                    .Where(l => IsLineVisible(l, costEstimateLineVisibility))
                    .OrderBy(l => l.LineNumber)
                    .Select(lineDto =>
                    {
                        var matrixKnown = lineDto.MatrixIdentifier != null && matrixItemsById.ContainsKey(lineDto.MatrixIdentifier);
                        var unitQuantities = lineDto?.ResourceUsage?.UnitQuantities;

                        // Production appears only in Production mode, and Number appears in every
                        // mode except Quantity. Exclusion is inherited: a line is excluded if it
                        // or any ancestor is, and that flag is passed down to its matrix item and
                        // group resource.
                        var model = new CostEstimateLineReportModel
                        {
                            LineNumber = lineDto.LineNumber,
                            Name = GetReportLineName(lineDto, substituteLineResourceDescription),
                            Formula = showDefineValue
                                ? DisplayDefineValue.ConvertDefine(lineDto.Formula, lineDto.ReferencedDefines, reportQuality)
                                : lineDto.Formula,
                            Quantity = lineDto.Quantity * quantityFactor,
                            Production = estimateMode == CostEstimateCalculationMode.Production
                                ? lineDto.Production
                                : (decimal?)null,
                            Number = estimateMode != CostEstimateCalculationMode.Quantity
                                ? lineDto.Number
                                : (decimal?)null,
                            ResourceName = lineDto.ResourceName,
                            ResourceRate = lineDto.ResourceRate,
                            ResourceUnit = lineDto.ResourceUnit,                            
                            Total = lineDto.Total.Factor(quantityFactor),
                            LabourTotal = CalulateLineResourceTypeTotal(ResourceType.Labour, lineDto.ResourceUsage, quantityFactor),
                            MaterialTotal = CalulateLineResourceTypeTotal(ResourceType.Material, lineDto.ResourceUsage, quantityFactor),
                            PlantTotal = CalulateLineResourceTypeTotal(ResourceType.Plant, lineDto.ResourceUsage, quantityFactor),
                            SubcontractTotal = CalulateLineResourceTypeTotal(ResourceType.Subcontract, lineDto.ResourceUsage, quantityFactor),
                            OtherTotal = CalulateLineResourceTypeTotal(ResourceType.Other, lineDto.ResourceUsage, quantityFactor),
                            CostEstimateCalulationMode = estimateMode.ToDescription(),
                            IsExcluded = isParentExcluded || lineDto.IsExcluded,
                            IsBold = lineDto.IsBold,
                            IsItalics = lineDto.IsItalics,
                            IsUnderlined = lineDto.IsUnderlined,
                            Highlight = lineDto.Highlight,
                            MatrixItem = matrixKnown
                                ? new MatrixItemReportModel
                                {
                                    MatrixName = lineDto.MatrixIdentifier.MatrixName,
                                    MatrixItemName = lineDto.MatrixIdentifier.MatrixItemName,
                                    CostEstimateCalulationMode = matrixItemsById[lineDto.MatrixIdentifier].CostEstimateMode,
                                    CostEstimateLines = CreateMatrixCostEstimateLines(
                                        matrixItemsById[lineDto.MatrixIdentifier], 
                                        isParentExcluded || lineDto.IsExcluded, 
                                        matrixItemsById, 
                                        resourcesByName,
                                        costEstimateLineVisibility,
                                        substituteLineResourceDescription,
                                        showDefineValue,
                                        groupResourceDepth,
                                        reportQuality)
                                }
                                : null,
                            UnitTotals = GetUnitTotals(unitQuantities, quantityFactor)
                        };

                        // Every non-blank ResourceName must be a key in resourcesByName, or the
                        // indexer throws KeyNotFoundException. The group resource opens one level
                        // deeper, and its quantity is the line's resource quantity times the
                        // current factor, with a missing quantity read as 0. For example, resource
                        // quantity 3 under factor 2 passes 6.
                        if (!string.IsNullOrWhiteSpace(lineDto.ResourceName))
                        {
                            model.GroupResource = CreateResourceReportModel(
                                resourcesByName[lineDto.ResourceName], 
                                currentResourceDepth + 1,
                                lineDto.ResourceQuantity.GetValueOrDefault(decimal.Zero) * quantityFactor,
                                model.IsExcluded,
                                matrixItemsById,
                                resourcesByName,
                                costEstimateLineVisibility,
                                substituteLineResourceDescription,
                                showDefineValue,
                                groupResourceDepth,
                                reportQuality);
                        }

                        return model;
                    })
                .ToList();
        }

        /// <summary>
        /// A non-blank Name wins. Otherwise the resource description is used only when substitution
        /// is on, and the blank name is kept when it is off.
        /// </summary>
        private static string GetReportLineName(CostEstimateLineReportDto dto, bool substituteLineResourceDescription)
        {
            if (!string.IsNullOrWhiteSpace(dto.Name))
            {
                return dto.Name;
            }

            if (!substituteLineResourceDescription)
            {
                return dto.Name;
            }

            return dto.ResourceDescription;
        }

        /// <summary>
        /// Returns null when the usage, its totals map or the requested type is missing, so an
        /// absent type stays blank rather than zero. Otherwise it returns the stored total scaled
        /// by the factor.
        /// </summary>
        private static decimal? CalulateLineResourceTypeTotal(
            ResourceType resourceType,
            ResourceUsagesForReportsDto resourceUsage,
            decimal quantityFactor)
        {
            if (resourceUsage == null || resourceUsage.ResourceTypeTotals == null || !resourceUsage.ResourceTypeTotals.ContainsKey(resourceType))
            {
                return null;
            }

            return resourceUsage.ResourceTypeTotals[resourceType].Factor(quantityFactor);
        }

        /// <summary>
        /// Returns null for a plain resource, so only group resources produce a nested model. When
        /// the depth is beyond groupResourceDepth, or groupResourceDepth is 0 or less, the model
        /// keeps its header fields and gets no lines.
        /// </summary>
        private static GroupResourceReportModel CreateResourceReportModel(
            ResourceForReportDto resourceDto,
            int depth,
            decimal parentQuantity,
            bool isParentExcluded,
            Dictionary<MatrixItemIdentifier, MatrixItemReportDto> matrixItemsById,
            Dictionary<string, ResourceForReportDto> resources,
            CostEstimateLineVisibility costEstimateLineVisibility,
            bool substituteLineResourceDescription,
            bool showDefineValue,
            int groupResourceDepth,
            int reportQuality)
        {
            if (!resourceDto.IsGroupResource)
            {
                return null;
            }

            var rm =  new GroupResourceReportModel
            {
                Name = resourceDto.ResourceName,
                Description = resourceDto.Description,
                Unit = resourceDto.Unit,
                UseInProject = resourceDto.UseInProject,
                IsExcluded = isParentExcluded
            };

            // With groupResourceDepth 2, a group on a top-level line (depth 1) and a group inside
            // it (depth 2) are expanded, but a third nested level (depth 3) is not. The factor is
            // the parent quantity divided by the group's base quantity, which defaults to 1:
            // parent 10 over base 5 gives 2 and doubles every child line. A base quantity of 0
            // makes the decimal division throw DivideByZeroException.
            if (groupResourceDepth > 0 && depth <= groupResourceDepth)
            {
                rm.CostEstimateLines = CreateCostEstimateLineReportModels(
                    resourceDto.CostEstimateLines,
                    depth,
                    resourceDto.CostEstimateCalulationMode,
                    isParentExcluded,
                    matrixItemsById,
                    resources,
                    costEstimateLineVisibility,
                    substituteLineResourceDescription,
                    showDefineValue,
                    groupResourceDepth,
                    reportQuality,
                    parentQuantity / resourceDto.BaseQuantity.GetValueOrDefault(1.0m)).ToArray();
            }

            return rm;
        }

        /// <summary>
        /// Returns null when no units are selected for summary. Only selected units that appear in
        /// the item's usage are listed, so ResourceUsage and its UnitQuantities must be non-null
        /// here. Each summary also receives the item quantity and the quantity rounding.
        /// </summary>
        private IList<UnitSummaryReportModel> GetUnitSummaries(CostScheduleItemReportDto itemDto)
        {
            if (_unitsToSummarise.IsNullOrEmpty())
            {
                return null;
            }

            return
                itemDto
                    .ResourceUsage
                    .UnitQuantities
                    .Where(uq => _unitsToSummarise.Contains(uq.Key))
                    .Select(uq => new UnitSummaryReportModel(uq.Key, uq.Value, itemDto.Quantity, _roundSettings.ReportQuantity))
                    .ToList();
        }

        /// <summary>
        /// Returns null when the option is off. Otherwise it inner-joins the item's resource
        /// quantities, keyed by resource id, with the DTO's resources, drops quantities whose id
        /// has no matching resource, and sorts by resource type and then by name.
        /// </summary>
        private IList<ResourceListItemModel> GetResourceList(CostScheduleItemReportDto itemDto)
        {
            if (!_reportDisplayOptionsModel.ShowResourceList)
            {
                return null;
            }

            return
                itemDto
                    .ResourceUsage
                    .ResourceQuantities
                    .Join(
                        _dto.Resources,
                        q => q.Key,
                        r => r.ResourceId,
                        (q, r) => new { q, r })
                    .OrderBy(a => a.r.ResourceType)
                    .ThenBy(a => a.r.ResourceName)
                    .Select(a => new ResourceListItemModel(a.r, a.q.Value))
                    .ToList();
        }

        /// <summary>
        /// A line numbered 0 with no resource is always hidden, whatever the option says. Otherwise
        /// All shows every line, AllExceptExcluded checks only the line's own excluded flag and not
        /// inherited exclusion, Summary keeps only summary lines, and NoCostEstimates hides all
        /// lines. An undefined enum value throws ArgumentOutOfRangeException.
        /// </summary>
        private static bool IsLineVisible(CostEstimateLineReportDto line, CostEstimateLineVisibility costEstimateLineVisibility)
        {
            if (line.LineNumber == 0 && string.IsNullOrWhiteSpace(line.ResourceName))
            {
                return false;
            }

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
                    throw new ArgumentOutOfRangeException(nameof(costEstimateLineVisibility));
            }
        }
    }
}
