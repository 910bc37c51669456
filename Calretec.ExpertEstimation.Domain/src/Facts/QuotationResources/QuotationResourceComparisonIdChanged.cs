/*
 * Passes the project id and the IQuotationResource, here named quotationComparison, straight to
 * QuotationResourceRelatedFact, and adds no members of its own.
 */
using System;
using Autofac;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationResources
{
    public class QuotationResourceComparisonIdChanged : QuotationResourceRelatedFact
    {
        public QuotationResourceComparisonIdChanged(Guid projectId,
                                                    IQuotationResource quotationComparison)
            : base(projectId, quotationComparison)
        {
        }
    }
}
