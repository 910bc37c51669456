/*
 * Turns a submission schedule report DTO and the user's options into the report model: it copies
 * display flags and project totals, then maps each selected schedule item. The DTO comes in
 * through the constructor, while the options arrive with each Create call. Create stores the
 * options in _reportOptionsVm, which CreateSubmissionScheduleItemReportModel reads with the
 * null-forgiving operator, so Create has to run before item models are built. The
 * DisplayedSellTotal option decides, at project and item level, whether sell rates, sell totals
 * and resource type totals come from the excluding-tax or the including-tax values. Per-resource
 * tax totals are always the difference between the two.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ItemSelectionModels;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubmissionSchedule;
using System.Linq;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubmissionSchedule;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

public class SubmissionScheduleReportModelFactory(
    IReportInformationModelFactory informationModelFactory,
    string reportName,
    SubmissionScheduleReportDto dto)
    : ISubmissionScheduleReportModelFactory
{
    private readonly IReportInformationModelFactory _informationModelFactory = informationModelFactory;
    private readonly SubmissionScheduleReportDto _dto = dto;
    /// <summary>
    /// Set by Create on every call, so a later Create call replaces the options used for any item
    /// models built afterwards.
    /// </summary>
    private SubmissionScheduleReportOptionsViewModel? _reportOptionsVm;

    public SubmissionScheduleReportModel Create(
        SubmissionScheduleReportOptionsViewModel optionsViewModel,
        bool isSpreadOutOfDate)
    {
        _reportOptionsVm = optionsViewModel;

        var userDefinedColumns = _reportOptionsVm.UserDefinedColumns.SelectedItemNames.ToArray();

        // SellTotalsExcludingTax is set here from DisplayedSellTotal and is read back from the
        // model by every later sell-total choice in this method. A SalesTaxRate of 0.2 in the DTO
        // becomes 20 on the model.
        var model = new SubmissionScheduleReportModel
        {
            ReportInformation = _informationModelFactory.BuildModel (
                hasProjectWarnings: _dto.HasProjectWarnings,
                hasProjectErrors: _dto.HasProjectErrors,
                projectTenderNumber: _dto.ProjectTenderNumber,
                reportOptionsModel: optionsViewModel.ReportOptionsModel,
                titleFormat: "{0}"
            ),

            ResourceTypeNames = [.. CommonConstants.NonGroupResourceTypes.Select(t => t.ToString())],

            ShowResourceTypeValues = _reportOptionsVm.ReportOptionsModel.ShowResourceTypeValues,
            ShowSignature = _reportOptionsVm.ReportOptionsModel.ShowSignature,
            ShowWitness = _reportOptionsVm.ReportOptionsModel.ShowWitness,
            ShowProjectTotal = _reportOptionsVm.ReportOptionsModel.ShowProjectTotal,
            ShowExcludeSalesTaxStatement = _reportOptionsVm.ReportOptionsModel.ShowExcludeSalesTaxStatement,
            ShowSalesTaxTotals = _reportOptionsVm.ReportOptionsModel.ShowSalesTaxTotals,
            SellTotalsExcludingTax = _reportOptionsVm.ReportOptionsModel.DisplayedSellTotal == SpreadResultsDisplayedSellTotal.SellTotalExcludingTax,
            ShowTermsAndConditions = _reportOptionsVm.ReportOptionsModel.ShowTermsAndConditions,

            IsSpreadOutOfDate = isSpreadOutOfDate,

            SalesTaxRate = _dto.SalesTaxRate * 100, // Calculate tax percentage amount
            SalesTaxName = _dto.SalesTaxName,

            UseUserDefinedPageBreaks = optionsViewModel.ReportOptionsModel.UseUserDefinedPageBreaks,
            HideProvisionalSuffixFromProvisionalItemDescriptions = optionsViewModel.ReportOptionsModel.HideProvisionalSuffixFromProvisionalItemDescriptions,
            ShowPercentageCvColumn = optionsViewModel.ReportOptionsModel.ShowPercentageCvColumn,
            UserDefinedColumns = [.. userDefinedColumns]
        };

        // Project totals are copied as they are, whatever the excluding-tax display choice, unlike
        // the resource type totals that follow.
        model.ProjectTotalExcludingTax = _dto.SellTotal;
        model.ProjectTaxAmount = _dto.TaxAmount;
        model.ProjectTotalIncludingTax = _dto.SellTotalIncludingTax;

        // Resource type totals can be null
        model.ResourceTypeProjectTotals = CommonConstants.NonGroupResourceTypes
            .Select(t => GetResourceTypeTotal(model.SellTotalsExcludingTax ? _dto.ResourceTypeSellTotals : _dto.ResourceTypeSellTotalsIncludingTax, t))
            .ToArray();

        // Each named resource total reads from the dictionary picked by the display option. Zero
        // or missing totals become null through GetResourceTypeTotal.
        model.LabourTotal = GetResourceTypeTotal(model.SellTotalsExcludingTax ? _dto.ResourceTypeSellTotals : _dto.ResourceTypeSellTotalsIncludingTax, ResourceType.Labour);
        model.MaterialTotal = GetResourceTypeTotal(model.SellTotalsExcludingTax ? _dto.ResourceTypeSellTotals : _dto.ResourceTypeSellTotalsIncludingTax, ResourceType.Material);
        model.PlantTotal = GetResourceTypeTotal(model.SellTotalsExcludingTax ? _dto.ResourceTypeSellTotals : _dto.ResourceTypeSellTotalsIncludingTax, ResourceType.Plant);
        model.SubcontractTotal = GetResourceTypeTotal(model.SellTotalsExcludingTax ? _dto.ResourceTypeSellTotals : _dto.ResourceTypeSellTotalsIncludingTax, ResourceType.Subcontract);
        model.OtherTotal = GetResourceTypeTotal(model.SellTotalsExcludingTax ? _dto.ResourceTypeSellTotals : _dto.ResourceTypeSellTotalsIncludingTax, ResourceType.Other);

        // Tax totals always use both dictionaries, whatever the display option. For example,
        // Labour at 1000 excluding tax and 1150 including tax gives 150.
        model.LabourTaxTotal = CalculateResourceTypeTaxTotal(_dto.ResourceTypeSellTotals, _dto.ResourceTypeSellTotalsIncludingTax, ResourceType.Labour);
        model.MaterialTaxTotal = CalculateResourceTypeTaxTotal(_dto.ResourceTypeSellTotals, _dto.ResourceTypeSellTotalsIncludingTax, ResourceType.Material);
        model.PlantTaxTotal = CalculateResourceTypeTaxTotal(_dto.ResourceTypeSellTotals, _dto.ResourceTypeSellTotalsIncludingTax, ResourceType.Plant);
        model.SubcontractTaxTotal = CalculateResourceTypeTaxTotal(_dto.ResourceTypeSellTotals, _dto.ResourceTypeSellTotalsIncludingTax, ResourceType.Subcontract);
        model.OtherTaxTotal = CalculateResourceTypeTaxTotal(_dto.ResourceTypeSellTotals, _dto.ResourceTypeSellTotalsIncludingTax, ResourceType.Other);

        model.TermsAndConditions = _dto.TermsAndConditions;

        // All other model values come from the costSchedule dto
        var selectedIds = _reportOptionsVm.ItemsFilter.Items.Where(i => i.IsSelected).Select(i => i.Id).ToArray();

        // Items are sorted by LineNumber before filtering, so the report keeps schedule order.
        // Items whose id is not ticked in the items filter are dropped, and each remaining item is
        // mapped with the display, page-break and provisional-suffix choices already stored on the
        // model.
        model.Items = _dto.Items
            .OrderBy(i => i.LineNumber)
            .Where(i => selectedIds.Contains(i.Id))
            .Select(i => CreateSubmissionScheduleItemReportModel(i, model.SellTotalsExcludingTax, model.UseUserDefinedPageBreaks, model.HideProvisionalSuffixFromProvisionalItemDescriptions))
            .ToList();

        // Unit and carbon factor totals pass through from the DTO unfiltered; the options below
        // only choose which unit names and factors are shown as columns.
        model.UnitTotals = _dto.UnitTotals;
        model.FactorTotals = _dto.CarbonFactorTotals;
        
        model.DisplayedUnitColumns = [.. optionsViewModel.UnitsToDisplay.SelectedItemNames];
        model.DisplayedFactorColumns = optionsViewModel.FactorsToDisplay.GetSelectedItems();

        return model;
    }

    /// <summary>
    /// A missing key counts as zero on either side, so a type present only in the including-tax
    /// dictionary with 115 gives 115. A difference of zero returns null instead of 0.
    /// </summary>
    private decimal? CalculateResourceTypeTaxTotal(IDictionary<ResourceType, decimal> resourceTypeSellTotals, IDictionary<ResourceType, decimal> resourceTypeSellTotalsIncludingTax, ResourceType resourceType)
    {
        var excludingTaxTotal = resourceTypeSellTotals.ContainsKey(resourceType) ? resourceTypeSellTotals[resourceType] : decimal.Zero;
        var includingTaxTotal = resourceTypeSellTotalsIncludingTax.ContainsKey(resourceType) ? resourceTypeSellTotalsIncludingTax[resourceType] : decimal.Zero;
        var taxTotal = includingTaxTotal - excludingTaxTotal;

        return taxTotal.IsZero() ? null : taxTotal;
    }

    /// <summary>
    /// Returns null for a missing item, a text-only mode or a null SellRate. The SellRate check
    /// applies even when the including-tax rate is the one chosen for display.
    /// </summary>
    private decimal? EvaluateDisplayedSellRate(SubmissionScheduleItemReportDto? itemDto, bool showSellTotalsExcludingTax)
    {
        if (itemDto == null || itemDto.Mode == CostScheduleItemMode.TextOnly || itemDto.SellRate == null)
        {
            return null;
        }

        return showSellTotalsExcludingTax ? itemDto.SellRate : itemDto.SellRateIncludingTax;
    }

    /// <summary>
    /// Mirrors EvaluateDisplayedSellRate for totals: the null check is on SellTotal, and
    /// SellTotalIncludingTax is returned only when the including-tax display is chosen.
    /// </summary>
    private decimal? EvaluateDisplayedSellTotal(SubmissionScheduleItemReportDto? itemDto, bool showSellTotalsExcludingTax)
    {
        if (itemDto == null || itemDto.Mode == CostScheduleItemMode.TextOnly || itemDto.SellTotal == null)
        {
            return null;
        }

        return showSellTotalsExcludingTax ? itemDto.SellTotal : itemDto.SellTotalIncludingTax;
    }

    /// <summary>
    /// Builds one report row. The sell values, unit and carbon totals and resource type totals all
    /// depend on whether the item is text-only or rate-only. HasPreceedingPageBreak is kept only
    /// when user-defined page breaks are enabled.
    /// </summary>
    public SubmissionScheduleItemReportModel CreateSubmissionScheduleItemReportModel(
        SubmissionScheduleItemReportDto itemDto,
        bool showSellTotalsExcludingTax,
        bool usePageBreaks,
        bool hideProvisionalSuffix)
    {
        var itemModel = new SubmissionScheduleItemReportModel
        {
            ItemNumber = itemDto.ItemNumber,
            Description = BuildItemDescription(itemDto.Description, itemDto.Mode == CostScheduleItemMode.Provisional, hideProvisionalSuffix),
            Unit = itemDto.Unit,
            Quantity = itemDto.Quantity,
            ItemType = itemDto.ItemType.ToDescription(),
            Mode = itemDto.Mode.ToDescription(),
            SellRate = EvaluateDisplayedSellRate(itemDto, showSellTotalsExcludingTax),
            SellTotal = EvaluateDisplayedSellTotal(itemDto, showSellTotalsExcludingTax),
            IsTextOnly = itemDto.IsTextOnly,
            IsRateOnly = IsRateOnly(itemDto),
            ZeroSellText = itemDto.ZeroSellText,
            ShowZeroSellText = ShowZeroSellText(itemDto),
            IsSummation = itemDto.IsSummation,
            UnitTotals = GenerateUnitTotals(_reportOptionsVm!, itemDto),
            CarbonTotals = GenerateCarbonFactorTotals(_reportOptionsVm!, itemDto),
            UserDefinedColumnValues = CreateUserDefinedColumnValueLookup(_dto.UserDefinedColumns, itemDto.UserDefinedColumnValues),
            IsExcluded = itemDto.IsExcluded,
            IsBold = itemDto.IsBold,
            IsItalics = itemDto.IsItalics,
            IsUnderlined = itemDto.IsUnderlined,
            Highlight = itemDto.Highlight,
            HasPreceedingPageBreak = usePageBreaks && itemDto.HasPreceedingPageBreak,
            CvPercentage = itemDto.CvPercentage
        };

        // Text-only and rate-only items leave the five resource totals unset. Other items take
        // them from the dictionary chosen by showSellTotalsExcludingTax, with zero or absent types
        // as null.
        if (itemDto.IsTextOnly || itemDto.ItemType == CostScheduleItemType.RateOnly)
        {
            return itemModel;
        }

        itemModel.LabourTotal = GetResourceTypeTotal(showSellTotalsExcludingTax ? itemDto.ResourceTypeSellTotals : itemDto.ResourceTypeSellTotalsIncludingTax, ResourceType.Labour);
        itemModel.MaterialTotal = GetResourceTypeTotal(showSellTotalsExcludingTax ? itemDto.ResourceTypeSellTotals : itemDto.ResourceTypeSellTotalsIncludingTax, ResourceType.Material);
        itemModel.PlantTotal = GetResourceTypeTotal(showSellTotalsExcludingTax ? itemDto.ResourceTypeSellTotals : itemDto.ResourceTypeSellTotalsIncludingTax, ResourceType.Plant);
        itemModel.SubcontractTotal = GetResourceTypeTotal(showSellTotalsExcludingTax ? itemDto.ResourceTypeSellTotals : itemDto.ResourceTypeSellTotalsIncludingTax, ResourceType.Subcontract);
        itemModel.OtherTotal = GetResourceTypeTotal(showSellTotalsExcludingTax ? itemDto.ResourceTypeSellTotals : itemDto.ResourceTypeSellTotalsIncludingTax, ResourceType.Other);

        return itemModel;
    }

    /// <summary>
    /// An item counts as rate-only only when its type is RateOnly and its mode is not TextOnly, so
    /// a rate-only item in text-only mode returns false.
    /// </summary>
    private bool IsRateOnly(SubmissionScheduleItemReportDto itemDto)
    {
        return itemDto.Mode != CostScheduleItemMode.TextOnly && itemDto.ItemType == CostScheduleItemType.RateOnly;
    }

    /// <summary>
    /// True when ZeroSellText is not blank and either the sell total equals zero or the item is
    /// rate-only. A null SellTotal does not equal zero, so such items qualify only through the
    /// rate-only case. For example, SellTotal 0 with text "Included" gives true.
    /// </summary>
    private bool ShowZeroSellText(SubmissionScheduleItemReportDto itemDto)
    {
        return (itemDto.SellTotal == decimal.Zero || IsRateOnly(itemDto)) && !string.IsNullOrWhiteSpace(itemDto.ZeroSellText);
    }

    /// <summary>
    /// Only provisional items get the suffix, and only when hiding it is off: "Excavation" becomes
    /// "Excavation (Provisional)".
    /// </summary>
    private string BuildItemDescription(string description, bool isProvisional, bool hideProvisionalSuffix)
    {
        return isProvisional && !hideProvisionalSuffix
            ? $"{description} (Provisional)"
            : description;
    }

    /// <summary>
    /// Rate-only and text-only items get a new empty dictionary. All other items return the item's
    /// own UnitQuantities dictionary.
    /// </summary>
    private IReadOnlyDictionary<string, decimal> GenerateUnitTotals(SubmissionScheduleReportOptionsViewModel reportOptionsVm, SubmissionScheduleItemReportDto itemDto)
    {
        if (itemDto.ItemType == CostScheduleItemType.RateOnly || itemDto.IsTextOnly)
        {
            return new Dictionary<string, decimal>();
        }

        return itemDto.UnitQuantities;
    }

    /// <summary>
    /// Applies the same rule as GenerateUnitTotals to the item's carbon factor totals, which are
    /// keyed by factor id.
    /// </summary>
    private IReadOnlyDictionary<Guid, decimal> GenerateCarbonFactorTotals(SubmissionScheduleReportOptionsViewModel reportOptionsVm, SubmissionScheduleItemReportDto itemDto)
    {
        if (itemDto.ItemType == CostScheduleItemType.RateOnly || itemDto.IsTextOnly)
        {
            return new Dictionary<Guid, decimal>();
        }

        return itemDto.CarbonFactorTotals;
    }

    /// <summary>
    /// Maps each known column's name to this item's value for it. A null column list gives an empty
    /// dictionary, and a column with no item value maps to an empty string. Two known columns with
    /// the same name make ToDictionary throw an ArgumentException.
    /// </summary>
    private Dictionary<string, string> CreateUserDefinedColumnValueLookup(
        IDictionary<Guid, string>? knownUserDefinedColumns,
        IDictionary<Guid, string> itemUserDefinedColumnValues)
    {
        return knownUserDefinedColumns?.ToDictionary(
            kvp => kvp.Value,
            kvp => itemUserDefinedColumnValues?.IsNullOrEmpty() == false && itemUserDefinedColumnValues.ContainsKey(kvp.Key) ? itemUserDefinedColumnValues[kvp.Key] : string.Empty)
            ?? [];
    }

    /// <summary>
    /// Returns null both when the type is absent and when its total is zero, so the model cannot
    /// tell a zero total from a missing one.
    /// </summary>
    private static decimal? GetResourceTypeTotal(IDictionary<ResourceType, decimal> resourceTypeTotals, ResourceType type)
    {
        return resourceTypeTotals.ContainsKey(type) && !resourceTypeTotals[type].IsZero() ? resourceTypeTotals[type] : (decimal?)null;
    }
}
