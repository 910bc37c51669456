/*
 * Converts a cost estimate and its calculation result into a clipboard model, using parent
 * quantity and descriptive text that the caller supplies.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Clipboard
{
    public interface ICostEstimateClipboardDomainService
    {
        /// <summary>
        /// The estimate and its result arrive as separate arguments, so the caller must pair them;
        /// parent context comes in as plain values, not as an entity.
        /// </summary>
        CostEstimateDetailsClipboardModel ToClipboardModel(
            decimal parentQuantity,
            string parentTypeDescription,
            string quantityDescriptiveText,
            ICostEstimate costEstimate,
            ICostEstimateCalculationResult costEstimateResult)
        ;
    }
}
