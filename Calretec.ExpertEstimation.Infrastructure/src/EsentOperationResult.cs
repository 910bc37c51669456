/*
 * Immutable result pair: whether an operation succeeded, and how much data it persisted,
 * defaulting to zero.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Infrastructure
{
    public class EsentOperationResult : IEsentOperationResult
    {
        public bool Success { get; }
        public long DataPersisted { get; }

        public EsentOperationResult(bool success, long dataPersisted = 0L)
        {
            Success = success;
            DataPersisted = dataPersisted;
        }
    }
}
