/*
 * Builds the detailed quotation comparison report model from its DTO, turning each comparison's
 * quoters into rows whose totals and percentage are rounded with the display roundings from the
 * report options. BuildModel reads the roundings once and passes them down through
 * CreateComparisonDetailsModels and CreateQuoteReportModels to CreateQuoteReportModel, so all rows
 * of one report share the same settings. Comparisons are ordered by name, quoters by rank, and the
 * report header comes from the injected report information factory.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonDetails;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonDetails;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

public class QuotationComparisonDetailsReportModelFactory : IQuotationComparisonDetailsReportModelFactory
{
   private readonly IReportInformationModelFactory _reportInformationModelFactory;

   public QuotationComparisonDetailsReportModelFactory(IReportInformationModelFactory reportInformationModelFactory)
   {
      _reportInformationModelFactory = reportInformationModelFactory;
   }

   public QuotationComparisonsDetailsReportModel BuildModel(QuotationComparisonsDetailsReportDto reportDto,
      QuotationComparisonDetailsReportOptionsViewModel optionsViewModel)
   {
      DisplayRoundings roundings = optionsViewModel.DisplayRoundings;

      var comparisonsModels = CreateComparisonDetailsModels(reportDto.Comparisons, roundings);

      // OrderBy is deferred and stable, so Comparisons is re-sorted from the materialized array on
      // each enumeration, and comparisons with equal names keep their input order.
      return new QuotationComparisonsDetailsReportModel
      {
         Comparisons = comparisonsModels.OrderBy(cd => cd.Name),
         ReportInformation = _reportInformationModelFactory.BuildModel(reportDto.HasProjectWarnings,
            reportDto.HasProjectErrors, reportDto.ProjectTenderNumber, optionsViewModel.ReportOptionsModel)
      };
   }

   private IEnumerable<QuotationComparisonDetailsReportModel> CreateComparisonDetailsModels(
      IEnumerable<QuotationComparisonDetailsReportDto> comparisonDtos, DisplayRoundings roundings)
   {
      // ToArray builds every comparison and its quoters at once, so later enumerations don't
      // repeat the conversion.
      return comparisonDtos.Select(c =>
      {
         // Equal ranks keep their DTO order; for example, ranks 2, 1, 2 become 1, 2, 2, with the
         // two rank-2 quoters in their original sequence.
         IEnumerable<QuotationComparisonDetailsReportQuoterModel> quoters =
            CreateQuoteReportModels(c.Quoters, roundings).OrderBy(q => q.Rank).ToArray();

         var model = new QuotationComparisonDetailsReportModel
         {
            Name = c.ComparisonName,
            Description = c.ComparisonDescription,
            Quoters = quoters,
         };

         return model;

      }).ToArray();
   }

   private IEnumerable<QuotationComparisonDetailsReportQuoterModel> CreateQuoteReportModels(
      IEnumerable<QuotationComparisonDetailQuoterReportDto> quoters, DisplayRoundings roundings)
   {
      return quoters.Select(q => { return CreateQuoteReportModel(q, roundings); }).ToArray();
   }

   private QuotationComparisonDetailsReportQuoterModel CreateQuoteReportModel(
      QuotationComparisonDetailQuoterReportDto quoterDto, DisplayRoundings roundings)
   {
      // The three totals use the ReportTotal rounding and the percentage uses ReportPercentage, so
      // changing one setting leaves the other kind of value unaffected; all other fields are
      // copied as they are.
      return new QuotationComparisonDetailsReportQuoterModel
      {
         IsSelected = quoterDto.IsSelected,
         Rank = quoterDto.Rank,
         QuoterName = quoterDto.QuoterName,
         Notes = quoterDto.Notes,
         CalculatedTotal = quoterDto.CalculatedTotal.RoundAndToString(roundings.ReportTotal),
         IndependentCostEstimateTotal = quoterDto.IndependentCostEstimateTotal.RoundAndToString(roundings.ReportTotal),
         QuoteTotal = quoterDto.QuoteTotal.RoundAndToString(roundings.ReportTotal),
         PercentDifference = quoterDto.PercentDifference.RoundAndToString(roundings.ReportPercentage),
         Status = quoterDto.Status,
      };
   }
}
