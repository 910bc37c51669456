/*
 * Runs a reversible operation's work inside a lock request and turns what happened into a single
 * result. OnExecute hands ExecuteWithLocks to the lock manager together with LockScope and
 * IdsToLock, and gets back a collection of ids reported as locked. A Stop from the work with no
 * locked ids becomes a Stop result. Any locked ids produce an error message built from
 * ItemTypeName and GetLockedItemNames. Otherwise the operation the work returned is wrapped as the
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Operations;

public abstract class ReversibleLockAwareOperationBase : ReversibleOperationBase
{
    private readonly ILockManager _lockManager;

    /// <summary>
    /// Read each time OnExecute runs and passed as the set of ids to lock.
    /// </summary>
    protected abstract HashSet<Guid> IdsToLock { get; }

    protected ReversibleLockAwareOperationBase(Guid lockScope, ILockManager lockManager) : base(lockScope)
    {
        _lockManager = lockManager;
    }

    protected abstract IReversibleOperation ExecuteWithLocks();

    public override ReversibleOperationResult OnExecute()
    {
        // Assigned only inside the callback; if the callback is not invoked it stays null, and
        // with no locked ids that null is what gets wrapped.
        IReversibleOperation successfulOperation = null;

        var lockedItemIds = _lockManager.PerformRequestWithLocks(() =>
        {
            successfulOperation = ExecuteWithLocks();
        }, LockScope, IdsToLock);

        // Stop is honoured only when nothing was locked; a Stop alongside locked ids falls through
        // to the locked-items message.
        if (successfulOperation == Stop && lockedItemIds.None())
        {
            return ReversibleOperationResult.Stop;
        }

        var lockedItemNames = GetLockedItemNames(lockedItemIds).ToArray();

        // Locked ids take precedence over whatever the work returned, including a successful
        // operation.
        if (lockedItemIds.Any())
        {
            // Names are joined with ", ", so two locked items named A and B appear as "A, B" after
            // the item type name and its plural suffix.
            return new ReversibleOperationResult($"This operation cannot be performed while {ItemTypeName}{lockedItemNames.Count().Pluralize("", "s")} {string.Join(", ", lockedItemNames)} {lockedItemNames.Count().PluralizeWithIs()} locked");
        }

        return new ReversibleOperationResult(successfulOperation);
    }

    protected abstract string ItemTypeName { get; }

    protected abstract IEnumerable<string> GetLockedItemNames(IReadOnlyCollection<Guid> lockedItemIds);
}
