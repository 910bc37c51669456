/*
 * Passes the project id and the IQuotationResource straight to QuotationResourceRelatedFact. It
 * adds no members, so only its type sets it apart from the base.
 */
using System;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationResources
{
    public class QuotationResourceResourceChanged : QuotationResourceRelatedFact
    {
        public QuotationResourceResourceChanged(Guid projectId,
                                                IQuotationResource quotationResource)
            : base(projectId, quotationResource)
        {
        }
    }
}
