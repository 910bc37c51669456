/*
 * Declares quotation comparison report queries. The summary, details and quote details reports
 * take RequestBase-wrapped requests, while the independent cost estimate report takes a raw
 * project id plus its request.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    using Dtos;
    using Calretec.ExpertEstimation.Dtos.Reports.Query;
    using System;
    using Calretec.ExpertEstimation.Dtos;

    public interface IQuotationComparisonReportsDomainService
    {
        GetQuotationComparisonsReportResponse GetQuotationComparisonsReport(RequestBase<GetQuotationComparisonsReportRequest> request);

        GetQuotationComparisonDetailsReportResponse GetQuotationComparisonDetailsReport(RequestBase<GetQuotationComparisonDetailsReportRequest> request);

        GetQuotationComparisonQuoteDetailsReportResponse GetQuotationComparisonQuoteDetailsReport(RequestBase<GetQuotationComparisonQuoteDetailsReportRequest> request);

        /// <summary>
        /// The project id is passed as its own argument here, so this method doesn't accept the
        /// RequestBase wrapper that the other three take.
        /// </summary>
        GetQuotationComparisonIndependentCostEstimateReportResponse GetQuotationComparisonIndependentCostEstimateReport(Guid projectId, GetQuotationComparisonIndependentCostEstimateReportRequest request);
    }
}
