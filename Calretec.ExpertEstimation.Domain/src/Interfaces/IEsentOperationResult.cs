/*
 * Operation result: whether it succeeded, and a long DataPersisted amount.
 */
namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public interface IEsentOperationResult
    {
        bool Success { get; }
        long DataPersisted { get; }
    }
}
