/*
 * Turns a spread allocations report DTO into the report model, once per Create call. The header
 * comes from the information model factory. The options decide which of two focus views is filled,
 * and that view's rows are built by its own factory from the matching DTO section. The other
 * view's item list is not assigned here, so it keeps whatever default the model gives it.
 */
using System;
using Calretec.ExpertEstimation.Dtos.Reports.Spread.SpreadAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadAllocations.AllocatedItemFocus;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadAllocations.DirectFocus;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadAllocation;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

/// <summary>
/// Builds the spread allocations report for the report data supplied at construction. The focus
/// chosen in the options picks the view: only that view's items are filled, by its own factory.
/// </summary>
public class SpreadAllocationsReportModelFactory : ISpreadAllocationsReportModelFactory
{
    private readonly IReportInformationModelFactory _informationModelFactory;
    /// <summary>
    /// The two focus factories each handle one DTO section. Each Create call uses only the one that
    /// matches the chosen focus.
    /// </summary>
    private readonly IDirectFocusSpreadAllocationsReportModelFactory _directFocusModelFactory;
    private readonly IAllocatedItemFocusSpreadAllocationsReportModelFactory _allocatedItemFocusModelFactory;
    private readonly SpreadAllocationsReportDto _dto;
    private readonly string _reportName;

    public SpreadAllocationsReportModelFactory(
        IReportInformationModelFactory informationModelFactory,
        IDirectFocusSpreadAllocationsReportModelFactory directFocusModelFactory,
        IAllocatedItemFocusSpreadAllocationsReportModelFactory allocatedItemFocusModelFactory,
        SpreadAllocationsReportDto dto,
        string reportName)
    {
        _informationModelFactory = informationModelFactory;
        _directFocusModelFactory = directFocusModelFactory;
        _allocatedItemFocusModelFactory = allocatedItemFocusModelFactory;
        _dto = dto;
        _reportName = reportName;
    }

    /// <summary>
    /// isSpreadOutOfDate is copied onto the model unchanged; this factory does not check the spread
    /// itself.
    /// </summary>
    public SpreadAllocationsReportModel Create(SpreadAllocationsReportOptionsViewModel optionsViewModel, bool isSpreadOutOfDate)
    {
        var model = new SpreadAllocationsReportModel
        {
            ReportInformation            = _informationModelFactory.BuildModel(_dto.HasProjectWarnings, _dto.HasProjectErrors, _dto.ProjectTenderNumber, optionsViewModel.ReportOptionsModel),
            IsSpreadOutOfDate            = isSpreadOutOfDate,
            AllocatedItemFocus           = optionsViewModel.AllocatedItemFocus,
            OnlyShowItemsWithAllocations = optionsViewModel.OnlyShowItemsWithAllocations,
        };

        // A view the data does not hold gives no rows rather than a null list.
        if (model.AllocatedItemFocus)
        {
            // OnlyShowItemsWithAllocations is passed only to the allocated item focus factory. The
            // direct focus view is built without it, so the flag has no effect on the rows when
            // AllocatedItemFocus is false.
            model.AllocatedItemFocusItems = _dto.AllocatedItemFocusSpreadAllocationsReport == null
                ? Array.Empty<AllocatedItemFocusSpreadAllocationsItemReportModel>()
                : _allocatedItemFocusModelFactory.CreateAllocatedItemFocusSpreadAllocationsItemModels(_dto.AllocatedItemFocusSpreadAllocationsReport, model.OnlyShowItemsWithAllocations);
        }
        else
        {
            model.DirectFocusItems = _dto.DirectFocusSpreadAllocationsReport == null
                ? Array.Empty<DirectFocusSpreadAllocationsItemReportModel>()
                : _directFocusModelFactory.CreateDirectFocusSpreadAllocationsItemModels(_dto.DirectFocusSpreadAllocationsReport);
        }

        // Exactly one of the two item lists has been assigned by this point, as chosen by
        // AllocatedItemFocus.
        return model;
    }
}
