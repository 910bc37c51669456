/*
 * Builds a cost summary report model from one report DTO, held for the factory's lifetime, and
 * from the direct or overhead options the user picked. Each public Create copies the chosen
 * display options, user columns, unit columns and carbon factors into fields, then calls the
 * shared private Create. That method and its helpers read those fields, so a public Create must
 * run first, and each call overwrites what the last one set. The shared path builds the header
 * information and project totals, filters and sorts the DTO items, and maps each item to a row
 * model. It then sums unit quantities and carbon factor usage over the contributing, non-summation
 * items.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using ExpertEstimation.Dtos.Reports;
    using ExpertEstimation.Enums;
    using ExpertEstimation.Extensions;
    using global::Calretec.ExpertEstimation.ClientInfrastructure;
    using global::Calretec.ExpertEstimation.ClientInfrastructure.Models;
    using global::Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
    using global::Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CostSummary;
    using global::Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostSummary;
    using global::Calretec.ExpertEstimation.Modules.Reports.ViewModels;
    using global::Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostSummary.DirectCostSummary;
    using global::Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostSummary.OverheadCostSummary;

    public sealed class CostSummaryReportModelFactory(
        IReportInformationModelFactory informationModelFactory,
        CostSummaryReportDto dto)
        : ICostSummaryReportModelFactory
    {
        private readonly IReportInformationModelFactory _informationModelFactory = informationModelFactory;
        private readonly CostSummaryReportDto _dto = dto;
        /// <summary>
        /// These fields stay null until a public Create fills them; SortModels and CreateReportItem
        /// read them instead of taking parameters.
        /// </summary>
        private CostSummaryReportDisplayOptionsModel _reportDisplayOptionsModel;
        private ISet<string> _selectedUserColumns;
        private ISet<string> _selectedUnitColumns;
        private IReadOnlyCollection<ItemSelectionModel> _selectedFactors;

        /// <summary>
        /// Both overloads copy the same four option sets; only the options view-model type differs,
        /// so a change to one should be mirrored in the other.
        /// </summary>
        public CostSummaryReportModel Create(DirectCostSummaryReportOptionsViewModel reportOptions)
        {
            this._reportDisplayOptionsModel = reportOptions.ReportOptionsModel;
            this._selectedUserColumns = reportOptions.UserDefinedColumns.SelectedItemNames;
            this._selectedUnitColumns = reportOptions.UnitsToDisplay.SelectedItemNames;
            this._selectedFactors = reportOptions.FactorsToDisplay.GetSelectedItems();

            return this.Create(reportOptions.ItemsFilter, reportOptions.DisplayRoundings);
        }

        public CostSummaryReportModel Create(OverheadCostSummaryReportOptionsViewModel reportOptions)
        {
            this._reportDisplayOptionsModel = reportOptions.ReportOptionsModel;
            this._selectedUserColumns = reportOptions.UserDefinedColumns.SelectedItemNames;
            this._selectedUnitColumns = reportOptions.UnitsToDisplay.SelectedItemNames;
            this._selectedFactors = reportOptions.FactorsToDisplay.GetSelectedItems();

            return this.Create(reportOptions.ItemsFilter, reportOptions.DisplayRoundings);
        }

        /// <summary>
        /// Shared by both public overloads and relies on the fields they set just before calling
        /// it.
        /// </summary>
        private CostSummaryReportModel Create(CostScheduleItemSelectionViewModel itemSelection, DisplayRoundings displayRoundings)
        {
            var result = new CostSummaryReportModel
            {
                ReportInformation = this._informationModelFactory.BuildModel(
                    this._dto.HasProjectWarnings,
                    this._dto.HasProjectErrors,
                    this._dto.ProjectTenderNumber,
                    this._reportDisplayOptionsModel),
                DirectTotal = this._dto.DirectTotal,
                ShowResourceTypeTotals = this._reportDisplayOptionsModel.ShowResourceTypeTotals,
                ShowResourceTypeRates = this._reportDisplayOptionsModel.ShowResourceTypeRates,
                UseUserDefinedPageBreaks = this._reportDisplayOptionsModel.UseUserDefinedPageBreaks,
                UserDefinedColumns = this._selectedUserColumns.ToArray(),
                DisplayedUnitColumns = this._selectedUnitColumns.ToArray(),
                DisplayedCarbonFactors = this._selectedFactors,
                ShowAnticipatedTotals = this._reportDisplayOptionsModel.ShowAnticipatedTotals,
            };

            // Project-wide resource type totals are filled only when the option is on; otherwise
            // they keep their default values.
            if (this._reportDisplayOptionsModel.ShowResourceTypeTotals)
            {
                result.LabourTotal = GetResourceTypeTotal(this._dto.ResourceUsage.ResourceTypeTotals, ResourceType.Labour);
                result.MaterialTotal = GetResourceTypeTotal(this._dto.ResourceUsage.ResourceTypeTotals, ResourceType.Material);
                result.PlantTotal = GetResourceTypeTotal(this._dto.ResourceUsage.ResourceTypeTotals, ResourceType.Plant);
                result.SubcontractTotal = GetResourceTypeTotal(this._dto.ResourceUsage.ResourceTypeTotals, ResourceType.Subcontract);
                result.OtherTotal = GetResourceTypeTotal(this._dto.ResourceUsage.ResourceTypeTotals, ResourceType.Other);
            }

            // Only ticked items are kept; if nothing is selected the report has no rows, though
            // the totals computed below still cover the whole DTO.
            var selectedIds = itemSelection.Items
                .Where(i => i.IsSelected)
                .Select(i => i.Id)
                .ToHashSet();

            // The quantity filter tests only HasValue, so an item with Quantity zero still passes
            // while one with a null Quantity is dropped.
            var filteredItems = this._dto.Items
                .Where(i => selectedIds.Contains(i.Id))
                .Where(i => !this._reportDisplayOptionsModel.ShowOnlyItemsWithQuantity || i.Quantity.HasValue);

            // ToList forces the deferred filtering, sorting and mapping to run once here rather
            // than each time Items is enumerated.
            result.Items = this.SortModels(filteredItems)
                .Select(i => CreateReportItem(i, this._reportDisplayOptionsModel, displayRoundings))
                .ToList();

            result.UnitTotals = new Dictionary<string, decimal>();
            result.CarbonFactorUsage = new Dictionary<Guid, decimal>();

            // Totals loop over every DTO item, not filteredItems, so unit totals and carbon usage
            // ignore the selection and the quantity filter. Summation lines and non-contributing
            // item types are left out.
            foreach (var item in this._dto.Items)
            {
                if (!item.IsSummationLine && item.ItemType == CostScheduleItemType.Contributing)
                {
                    result.UnitTotals.MergeDecimalLookups(item.ResourceUsage?.UnitQuantities);
                    result.CarbonFactorUsage.MergeDecimalLookups(item.CarbonFactorUsage);
                }
            }

            return result;
        }

        private IEnumerable<CostSummaryItemReportDto> SortModels(IEnumerable<CostSummaryItemReportDto> models)
        {
            // A null SortBy falls back to ordering by LineNumber.
            var prop = this._reportDisplayOptionsModel.SortBy ?? nameof(CostSummaryItemReportDto.LineNumber);

            // LineNumber is ordered with a typed key, which avoids the reflection path below.
            if (prop == nameof(CostSummaryItemReportDto.LineNumber))
            {
                return this._reportDisplayOptionsModel.SortDescending
                    ? models.OrderByDescending(reportDto => reportDto.LineNumber)
                    : models.OrderBy(reportDto => reportDto.LineNumber);
            }

            // Any other SortBy must name a public property of CostSummaryItemReportDto whose
            // values are mutually comparable, because the boxed values are ordered with the
            // default comparer. OrderBy is stable, so rows with equal keys keep the DTO's order.
            var propInfo = typeof(CostSummaryItemReportDto).GetProperty(prop);

            return this._reportDisplayOptionsModel.SortDescending
                ? models.OrderByDescending(p => propInfo.GetValue(p, null))
                : models.OrderBy(p => propInfo.GetValue(p, null));
        }

        private CostSummaryReportItemModel CreateReportItem(
            CostSummaryItemReportDto reportDto,
            CostSummaryReportDisplayOptionsModel options,
            DisplayRoundings displayRoundings)
        {
            // Only contributing items carry unit totals and carbon usage. For other types,
            // UnitTotals becomes an empty dictionary while CarbonFactorUsage stays null.
            var unitTotals = reportDto.ItemType == CostScheduleItemType.Contributing ? reportDto.ResourceUsage?.UnitQuantities : null;
            var carbonFactorUsage = reportDto.ItemType == CostScheduleItemType.Contributing ? reportDto.CarbonFactorUsage : null;

            // With ShowDefineValue on, the formula's referenced defines are converted for display
            // using the report quantity rounding; otherwise the raw formula is shown.
            var formula = options.ShowDefineValue
                ? DisplayDefineValue.ConvertDefine(reportDto.Formula, reportDto.ReferencedDefines, displayRoundings.ReportQuantity)
                : reportDto.Formula;

            // A row's page break is shown only when both the display option and the item's own
            // flag are true.
            var result = new CostSummaryReportItemModel
            {
                Id = reportDto.Id,
                LineNumber = reportDto.LineNumber,
                Path = reportDto.Path,
                ItemNumber = reportDto.ItemNumber,
                Description = reportDto.Description,
                Formula = formula,
                Unit = reportDto.Unit,
                Quantity = reportDto.Quantity,
                EstimatedRate = reportDto.EstimatedRate,
                EstimatedTotal = reportDto.EstimatedTotal,
                IsSummationLine = reportDto.IsSummationLine,
                ModeItemTypeDescription = GetModelTypeDescription(reportDto),
                IsExcluded = reportDto.ExcludedFromProject,
                IsTextOnly = reportDto.IsTextOnly,
                IsNonContributingFormula = reportDto.IsNonContributingFormula,
                IsBold = reportDto.IsBold,
                IsItalics = reportDto.IsItalics,
                IsUnderlined = reportDto.IsUnderlined,
                Highlight = reportDto.Highlight,
                HasPreceedingPageBreak = options.ShowUserDefinedPageBreaksOption && reportDto.HasPreceedingPageBreak,
                UserDefinedColumnValues = reportDto.UserDefinedColumnValues,
                AnticipatedTotal = reportDto.AnticipatedTotal,
                AnticipatedRate = reportDto.AnticipatedRate,
                AnticipatedPercentageDifference = reportDto.AnticipatedPercentageDifference,
                PositiveValueColor = reportDto.PositiveValueColour,
                NegativeValueColor = reportDto.NegativeValueColor,
                UnitTotals = unitTotals ?? new Dictionary<string, decimal>(),
                CarbonFactorUsage = carbonFactorUsage,
            };

            // This reads the field rather than the options parameter; the two are the same object
            // when called from the shared Create.
            if (this._reportDisplayOptionsModel.ShowResourceTypeTotals && reportDto.ResourceUsage != null)
            {
                // Items without ResourceUsage leave their type totals and rates unset, matching
                // the null-tolerant unit quantity lookup above.
                result.LabourTotal = GetResourceTypeTotal(reportDto.ResourceUsage.ResourceTypeTotals, ResourceType.Labour);
                // Each rate is derived from the matching total and this row's Quantity through
                // DivideBy, so a rate depends on both being present.
                result.LabourRate = result.LabourTotal.DivideBy(result.Quantity);

                result.MaterialTotal = GetResourceTypeTotal(reportDto.ResourceUsage.ResourceTypeTotals, ResourceType.Material);
                result.MaterialRate = result.MaterialTotal.DivideBy(result.Quantity);

                result.PlantTotal = GetResourceTypeTotal(reportDto.ResourceUsage.ResourceTypeTotals, ResourceType.Plant);
                result.PlantRate = result.PlantTotal.DivideBy(result.Quantity);

                result.SubcontractTotal = GetResourceTypeTotal(reportDto.ResourceUsage.ResourceTypeTotals, ResourceType.Subcontract);
                result.SubcontractRate = result.SubcontractTotal.DivideBy(result.Quantity);

                result.OtherTotal = GetResourceTypeTotal(reportDto.ResourceUsage.ResourceTypeTotals, ResourceType.Other);
                result.OtherRate = result.OtherTotal.DivideBy(result.Quantity);
            }

            return result;
        }

        /// <summary>
        /// Returns null both when the type is absent and when it is stored with a null value, so
        /// callers cannot tell the two apart. For example, with Labour mapped to 1200 and no Plant
        /// entry, Labour gives 1200 and Plant gives null.
        /// </summary>
        private static decimal? GetResourceTypeTotal(IDictionary<ResourceType, decimal?> resourceTypeTotals, ResourceType type)
        {
            return !resourceTypeTotals.ContainsKey(type) ? null : resourceTypeTotals[type];
        }

        /// <summary>
        /// Mode is checked before item type. Formula items give "F" when non-contributing and "C"
        /// otherwise, and text-only items give an empty string. Any other mode maps Contributing to
        /// "C" and RateOnly to "R". Every other item type falls through with an empty string.
        /// </summary>
        private static string GetModelTypeDescription(CostSummaryItemReportDto reportDto)
        {
            var abbreviation = string.Empty;

            if (reportDto.Mode == CostScheduleItemMode.Formula)
            {
                abbreviation = reportDto.IsNonContributingFormula ? "F" : "C";
            }
            else if (reportDto.Mode != CostScheduleItemMode.TextOnly)
            {
                switch (reportDto.ItemType)
                {
                    case CostScheduleItemType.Contributing:
                        abbreviation = "C";
                        break;
                    case CostScheduleItemType.RateOnly:
                        abbreviation = "R";
                        break;
                }
            }

            return abbreviation;
        }
    }
}
