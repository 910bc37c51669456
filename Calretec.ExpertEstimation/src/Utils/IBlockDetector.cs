/*
 * Splits an array of identifiable items into line range blocks.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Utils
{
    public interface IBlockDetector<TItem> where TItem : IIdentifiable
    {
        LineRangeBlock[] DetectBlocks(TItem[] items);
    }
}
