using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Quotation
{
    /// <summary>
    ///  Message to confirm a QuotationComparison has been created
    /// </summary>
    public class QuotationComparisonCreatedClientMessage : ClientMessageBase
    {
        /// <summary>
        /// Initializes the Session message for new a QuotationComparison
        /// </summary>
        public QuotationComparisonCreatedClientMessage(Guid[] newComparisonIds)
        {
            // The array is kept as passed. Sender and handlers share the same instance, so changes
            // to it are seen by both.
            NewComparisonIds = newComparisonIds;
        }

        /// <summary>
        /// Read-only property, but the array elements can still be changed by anyone holding it.
        /// </summary>
        public Guid[] NewComparisonIds { get; }
    }
}
