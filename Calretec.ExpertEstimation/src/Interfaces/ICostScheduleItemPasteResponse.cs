/*
 * Paste response carrying a settable code sets paste context.
 */
using Calretec.ExpertEstimation.Dtos.CodeSets;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ICostScheduleItemPasteResponse
    {
        CodeSetsPasteContext CodeSetsPasteContext { get; set; }
    }
}
