/*
 * An operation with a lock scope, run through Execute, which returns a ReversibleOperationResult.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Operations
{
    public interface IReversibleOperation : IHaveLockScopeBase
    {
        ReversibleOperationResult Execute();
    }
}
