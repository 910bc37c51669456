/*
 * Holds the Guid of the quotation comparison whose resources screen is to be opened. The Guid is
 * set once in the constructor and is read-only afterwards.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;

namespace Calretec.ExpertEstimation.Client.ViewActivators.QuotationComparisons
{
    /// <summary>
    /// Opens the resources screen of a quotation comparison.
    /// </summary>
    public class QuotationComparisonManageResourcesActivationContext : IActivationContext
    {
        public QuotationComparisonManageResourcesActivationContext(Guid quotationComparisonId)
        {
            QuotationComparisonId = quotationComparisonId;
        }

        public Guid QuotationComparisonId { get; }
    }
}
