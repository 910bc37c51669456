/*
 * Builds the quotation comparisons summary report model from its DTO, with one item per comparison
 * plus the report header from the injected report information factory. BuildModel reads the
 * display roundings from the options and hands them to CreateComparisonModels, which converts each
 * item through CreateComparisonModel.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisons;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisons;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

public class QuotationComparisonsReportModelFactory : IQuotationComparisonsReportModelFactory
{
   private readonly IReportInformationModelFactory _reportInformationModelFactory;

   public QuotationComparisonsReportModelFactory(IReportInformationModelFactory reportInformationModelFactory)
   {
      _reportInformationModelFactory = reportInformationModelFactory;
   }

   public QuotationComparisonsReportModel BuildModel(QuotationComparisonsReportDto reportDto,
      QuotationComparisonsReportOptionsViewModel optionsViewModel)
   {
      DisplayRoundings roundings = optionsViewModel.DisplayRoundings;

      IEnumerable<QuotationComparisonsReportItemModel> comparisonsModels = CreateComparisonModels(reportDto.Comparisons, roundings);

      // Comparisons are not sorted here, unlike in the details report; they appear in the order
      // the DTO supplies them.
      return new QuotationComparisonsReportModel
      {
         Comparisons = comparisonsModels,
         ReportInformation = _reportInformationModelFactory.BuildModel(reportDto.HasProjectWarnings,
            reportDto.HasProjectErrors, reportDto.ProjectTenderNumber, optionsViewModel.ReportOptionsModel)
      };
   }

   private IEnumerable<QuotationComparisonsReportItemModel> CreateComparisonModels(
      IEnumerable<QuotationComparisonsItemReportDto> comparisons, DisplayRoundings roundings)
   {
      // ToArray converts every item immediately, so the model holds a finished array instead of a
      // query that would rebuild the items on each enumeration.
      return comparisons.Select(c => { return CreateComparisonModel(c, roundings); }).ToArray();
   }

   private QuotationComparisonsReportItemModel CreateComparisonModel(QuotationComparisonsItemReportDto comparisonDto,
      DisplayRoundings roundings)
   {
      // Only the selected quoter's total is rounded, using the ReportTotal setting and an extra
      // false argument. PercentDifference is copied unchanged instead of being rounded, and the
      // name, description, resource count and both statuses are also copied as they are.
      return new QuotationComparisonsReportItemModel
      {
         Name = comparisonDto.Name,
         Description = comparisonDto.Description,
         ResourceCount = comparisonDto.ResourceCount,
         SelectedQuoterName = comparisonDto.SelectedQuoterName,
         SelectedQuoterTotal = comparisonDto.SelectedQuoterTotal.RoundAndToString(roundings.ReportTotal, false),
         SelectedQuoterStatus = comparisonDto.SelectedQuoterStatus,
         PercentDifference = comparisonDto.PercentDifference,
         QuotationStatus = comparisonDto.QuotationStatus,
      };
   }
}
