/*
 * Paste response carrying a settable code sets paste context.
 */
using Calretec.ExpertEstimation.Dtos.CodeSets;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ICostScheduleCostEstimatePasteResponse
    {
        CodeSetsPasteContext CodeSetsPasteContext { get; set; }
    }
}
