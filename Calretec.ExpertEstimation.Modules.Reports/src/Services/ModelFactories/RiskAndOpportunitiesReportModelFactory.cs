/*
 * Maps the risks and opportunities report DTO held since construction into a printable report
 * model, building a fresh model on each call to Create with the user's options. The header block
 * comes from the information model factory, which is fed the DTO's warning flag, error flag and
 * tender number together with the chosen report options. The rows are copied field for field from
 * the DTO items.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.RiskAndOpportunities;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.RiskAndOpportunities;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

/// <summary>
/// Builds the risks and opportunities report for the report data supplied at construction: one
/// row per risk or opportunity, in the order of the data.
/// </summary>
public class RiskAndOpportunitiesReportModelFactory : IRiskAndOpportunitiesReportModelFactory
{
    private readonly IReportInformationModelFactory _informationModelFactory;
    private readonly RiskAndOpportunitiesReportDto _dto;
    private readonly string _reportName;

    /// <summary>
    /// All three values are stored as given, with no checks. Create reads the DTO again on every
    /// call, so repeated calls build separate models from the same data.
    /// </summary>
    public RiskAndOpportunitiesReportModelFactory(IReportInformationModelFactory informationModelFactory, RiskAndOpportunitiesReportDto dto, string reportName)
    {
        _informationModelFactory = informationModelFactory;
        _dto = dto;
        _reportName = reportName;
    }

    public RiskAndOpportunitiesReportModel Create(RiskAndOpportunitiesReportOptionsViewModel optionsViewModel)
    {
        // Each row keeps its DTO line number and Total exactly as given, and nothing is re-sorted
        // or recalculated here. For example, DTO items with line numbers 3, 1, 2 give rows 3, 1,
        // 2.
        return new RiskAndOpportunitiesReportModel
        {
            ReportInformation = _informationModelFactory.BuildModel(_dto.HasProjectWarnings, _dto.HasProjectErrors, _dto.ProjectTenderNumber, optionsViewModel.ReportOptionsModel),
            // The model's totals sum over Items, so it is never left null.
            Items = _dto.Items.IsNullOrEmpty()
                ? Array.Empty<RiskAndOpportunitiesReportItemModel>()
                : _dto.Items.Select(i => new RiskAndOpportunitiesReportItemModel
                {
                    LineNumber       = i.LineNumber,
                    Comment          = i.Comment,
                    Labour           = i.Labour,
                    Plant            = i.Plant,
                    Material         = i.Material,
                    Subcontract      = i.Subcontract,
                    Other            = i.Other,
                    PercentageLikely = i.PercentageLikely,
                    Total            = i.Total,
                }).ToArray()
        };
    }
}
