/*
 * Kinds of spread allocation, overhead or hidden, with no Description attributes.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.DirectCostSpreadAllocations
{
    public enum SpreadAllocationType
    {
        Overhead,
        Hidden
    }
}
