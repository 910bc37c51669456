/*
 * Project data provider for quotation comparisons. It offers a try-style lookup by id, a full
 * list, a name check, and finding the comparison tied to a resource.
 */
using System;
using Calretec.ExpertEstimation.Client.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.QuotationComparison;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;

namespace Calretec.ExpertEstimation.Client.Providers
{
    public interface IQuotationComparisonProvider : IProjectModelDataProvider
    {
        bool TryGetComparison(Guid id, out QuotationComparisonDataModel quotationComparisonDataModel);
        QuotationComparisonDataModel[] GetAllComparisons();
        /// <summary>
        /// The name check takes the current comparison id along with the new name.
        /// </summary>
        bool IsQuotationComparisionNameAvailable(Guid currentComparisonId, string newName);
        /// <summary>
        /// Although the name ends in Id, this returns a response model rather than a Guid.
        /// </summary>
        GetQuotationComparisonForResourceResponseModel GetQuotationComparisonIdForResource(Guid resourceId);
    }
}
