/*
 * Adds a new child code under a given parent in a code set through the code command service. It
 * returns, as the way to undo that add, a remove operation aimed at the newly created code. The
 * lock scope given at construction is passed on to that remove operation, so both operations share
 * one scope.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Code;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Operations;

public class AddCodeOperation : ReversibleCodeOperation
{
    /// <summary>
    /// Builds the undo step once the server has reported the id of the added code.
    /// </summary>
    private readonly RemoveItemOperation.Factory _removeOperationFactory;

    private readonly Guid _codeSetId;
    private readonly Guid _parentId;

    public AddCodeOperation(
        ILockManager lockManager,
        RemoveItemOperation.Factory removeOperationFactory,
        ICodeCommandService codeCommandService,
        Guid codeSetId,
        Guid parentId,
        Guid lockScope) : base(lockManager, lockScope, codeCommandService)
    {
        _removeOperationFactory = removeOperationFactory;
        _codeSetId = codeSetId;
        _parentId = parentId;
    }

    /// <summary>
    /// This is an empty collection, so no ids are named for locking. The new code's id is only
    /// known after AddCode returns.
    /// </summary>
    protected override IReadOnlyCollection<Guid> IdsToLock => Array.Empty<Guid>();

    protected override IReversibleOperation ExecuteWithLocks()
    {
        var newCode = CodeCommandService.AddCode(new AddCodeRequest {ParentId = this._parentId, CodeSetId = _codeSetId});
        // The remove operation targets exactly the one id from the AddCode response, in the same
        // code set and lock scope, so reversing the add deletes that code.
        return _removeOperationFactory.Invoke(LockScope, new List<Guid> {newCode.NewCode.Id}, _codeSetId);
    }

    /// <summary>
    /// Hides the base Factory delegate. Its parameter order is lockScope, parentId, codeSetId,
    /// unlike the constructor, which takes codeSetId before parentId.
    /// </summary>
    public new delegate AddCodeOperation Factory(Guid lockScope, Guid parentId, Guid codeSetId);
}
