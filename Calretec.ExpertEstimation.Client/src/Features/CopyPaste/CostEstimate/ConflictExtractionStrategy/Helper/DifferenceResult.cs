using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate.ConflictExtractionStrategy.Helper
{
    /// <summary>
    /// A pasted item with the text of how it differs from the project's item of the same name:
    /// what the project has and what the paste brings.
    /// </summary>
    public class DifferenceResult<T>
    {
        public DifferenceResult(T clipboardModel, string existingDifferences, string newDifferences)
        {
            ClipboardModel = clipboardModel;
            ExistingDifferences = existingDifferences;
            NewDifferences = newDifferences;
        }

        public T ClipboardModel { get; set; }

        public string ExistingDifferences { get; set; }

        public string NewDifferences { get; set; }

        /// <summary>
        /// Takes the differences the comparer found (its first item is the pasted one, its second
        /// the project's) and clears them, so the comparer can be used for the next item.
        /// </summary>
        public void FillInAndClearEvaluator(ILogic evaluator)
        {
            NewDifferences = evaluator.FirstItemDifferences.ToString();
            ExistingDifferences = evaluator.SecondItemDifferences.ToString();
            evaluator.ClearDifferences();
        }
    }
}
