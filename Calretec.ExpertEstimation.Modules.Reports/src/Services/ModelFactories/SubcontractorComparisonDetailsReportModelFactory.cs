/*
 * Builds the subcontractor comparison details report model from a report DTO and the user's report
 * options. Create gets the header information from the injected information factory and collects
 * the ids of the comparisons ticked in the items filter. It passes those ids to
 * CreateComparionsModels, which keeps only the matching comparisons and maps each one's
 * subcontractors through CreateSubcontractorModels. The ShowExcludedSubcontractors option is
 * passed down to that last step, which drops excluded subcontractors unless the option is set and
 * then sorts the rest by rank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonDetails;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisonDetails;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

public class SubcontractorComparisonDetailsReportModelFactory(
    IReportInformationModelFactory informationModelFactory)
    : ISubcontractorComparisonDetailsReportModelFactory
{
    private readonly IReportInformationModelFactory _informationModelFactory = informationModelFactory;

    public SubcontractorComparisonDetailsReportModel Create(
        SubcontractorComparisonDetailsReportOptionsViewModel optionsViewModel,
        SubcontractorComparisonDetailsReportDto dto)
    {
        var model = new SubcontractorComparisonDetailsReportModel
        {
            ReportInformation = _informationModelFactory.BuildModel(
                dto.HasProjectWarnings,
                dto.HasProjectErrors,
                dto.ProjectTenderNumber,
                optionsViewModel.ReportOptionsModel,
                "{0}"),
         };

        // The HashSet gives quick lookups for each comparison checked below. A filter with nothing
        // selected yields an empty set, so the report gets no comparisons.
        var selectedIds = optionsViewModel.ItemsFilter.Items.Where(i => i.IsSelected).Select(i => i.Id).ToHashSet();
        var selectedComparisonModels = CreateComparionsModels(dto.Comparisons, selectedIds, optionsViewModel.ShowExcludedSubcontractors);

        model.Comparisons = selectedComparisonModels;

        return model;
    }

    private SubcontractorComparisonDetailsReportComparisonModel[] CreateComparionsModels(
        IReadOnlyCollection<SubcontractorComparisonDetailsReportComparisonDto> comparisonDtos,
        ISet<Guid> selectedIds,
        bool showExcludedSubcontractors)
    {
        // A null or empty collection returns an empty array instead of null, so model.Comparisons
        // is never null from this path.
        if (comparisonDtos.IsNullOrEmpty())
        {
            return [];
        }

        var result = new List<SubcontractorComparisonDetailsReportComparisonModel>(comparisonDtos.Count);

        foreach (var comparisonDto in comparisonDtos)
        {
            // Comparisons whose id was not selected are skipped, and the selected ones keep the
            // order of the DTO collection.
            if (selectedIds.Contains(comparisonDto.Id))
            {
                var comparisonModel = new SubcontractorComparisonDetailsReportComparisonModel
                {
                    Name = comparisonDto.Name,
                    Description = comparisonDto.Description,
                    Status = comparisonDto.Status,
                    Subcontractors = CreateSubcontractorModels(comparisonDto.Subcontractors, showExcludedSubcontractors)
                };
                
                result.Add(comparisonModel);
            }
        }

        return result.ToArray();
    }

    private SubcontractorComparisonDetailsReportSubcontractorModel[] CreateSubcontractorModels(
        IReadOnlyCollection<SubcontractorComparisonDetailsReportSubcontractorDto> subcontractorDtos,
        bool showExcludedSubcontractors)
    {
        if (subcontractorDtos.IsNullOrEmpty())
        {
            return [];
        }

        var subcontractors = new List<SubcontractorComparisonDetailsReportSubcontractorModel>(subcontractorDtos.Count);

        foreach (var subcontractorDto in subcontractorDtos)
        {
            // With the option off, only subcontractors whose IsExcluded is false pass. With it on,
            // every subcontractor passes and the excluded ones keep IsExcluded set in the model.
            if (showExcludedSubcontractors || !subcontractorDto.IsExcluded)
            {
                // Excluded subcontractors get a null Rank whatever rank the DTO carries, which
                // places them after all ranked ones in the sort below.
                var subcontractor = new SubcontractorComparisonDetailsReportSubcontractorModel
                {
                    IsSelected = subcontractorDto.IsSelected,
                    Rank = subcontractorDto.IsExcluded ? null : subcontractorDto.Rank,
                    Name = subcontractorDto.Name,
                    Notes = subcontractorDto.Notes,
                    Status = subcontractorDto.Status,
                    QuotedTotal = subcontractorDto.QuotedTotal,
                    SelfPerformingTotal = subcontractorDto.SelfPerformingTotal,
                    IndependentCostEstimateTotal = subcontractorDto.IndependentCostEstimateTotal,
                    Total = subcontractorDto.Total,
                    PercentDifference = subcontractorDto.PercentDifference,
                    Factor = subcontractorDto.Factor,
                    IsExcluded = subcontractorDto.IsExcluded
                };

                subcontractors.Add(subcontractor);
            }
        }

        // A null rank counts as int.MaxValue, so ranks 2, null, 1 come out as 1, 2, null. OrderBy
        // is stable, so entries with equal or null ranks keep their DTO order.
        return subcontractors.OrderBy(m => m.Rank.GetValueOrDefault(int.MaxValue)).ToArray();
    }
}
