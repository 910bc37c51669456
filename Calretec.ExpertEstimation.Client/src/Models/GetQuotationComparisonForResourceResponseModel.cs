using System;

namespace Calretec.ExpertEstimation.Client.Models
{
    /// <summary>
    /// The quotation comparison a resource belongs to; QuotationComparisonId is null when the
    /// resource is in no comparison.
    /// </summary>
    public class GetQuotationComparisonForResourceResponseModel
    {
        public Guid ResourceId { get; set; }

        public Guid? QuotationComparisonId { get; set; }
    }
}
