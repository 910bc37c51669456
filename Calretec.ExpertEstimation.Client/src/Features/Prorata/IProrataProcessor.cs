/*
 * Declares how prorata-capable items become quantity update requests, taking new quantities either
 * as a separate sequence or from the items themselves.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Client.Features.Prorata
{
    /// <summary>
    /// Computes prorata quantity updates before persistence.
    /// </summary>
    public interface IProrataProcessor
    {
        /// <summary>
        /// Items and new quantities arrive as two separate sequences, and each quantity may be
        /// null.
        /// </summary>
        IEnumerable<UpdateQuantityRequestDto> Process(
            IEnumerable<IAmProrataCapable> items,
            IEnumerable<decimal?> newQuantities);

        IEnumerable<UpdateQuantityRequestDto> ProcessWithQuantity(IEnumerable<IAmProrataCapableWithQuantity> items);
    }
}
