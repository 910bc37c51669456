namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// A clipboard context whose rows can take a copied cost estimate (pasted onto each target
    /// row's estimate).
    /// </summary>
    public interface ICanPerformCostEstimatePaste<TItemViewModel>
    {
        bool CanPasteCostEstimate(PasteData<TItemViewModel> pasteData);

        void PasteCostEstimate(PasteData<TItemViewModel> pasteData);
    }
}
