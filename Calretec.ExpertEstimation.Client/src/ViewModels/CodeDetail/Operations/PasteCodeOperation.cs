/*
 * Sends the new codes to the code command service in one paste request. On success it returns its
 * undo: a remove operation over the ids the server reports as created. An empty list or a failed
 * request returns Stop, and a failure first alerts the user to the errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.WebServices.Code;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Operations;

/// <summary>
/// Pastes new codes into a code set; the undo removes the codes the server created.
/// </summary>
public class PasteCodeOperation : ReversibleCodeOperation
{
    private readonly RemoveItemOperation.Factory _removeOperationFactory;
    private readonly Guid _codeSetId;
    private readonly List<CodeDto> _codes;

    public PasteCodeOperation(
        ILockManager lockManager,
        ICodeCommandService codeCommandService,
        RemoveItemOperation.Factory removeOperationFactory,
        Guid lockScope,
        Guid codeSetId,
        List<CodeDto> codes) : base(lockManager, lockScope, codeCommandService)
    {
        _removeOperationFactory = removeOperationFactory;
        _codeSetId = codeSetId;
        // A null list becomes empty, which ExecuteWithLocks turns into Stop without calling the
        // server.
        _codes = codes ?? new List<CodeDto>();
    }

    /// <summary>
    /// The pasted codes are new, so there is nothing to lock.
    /// </summary>
    protected override IReadOnlyCollection<Guid> IdsToLock => Array.Empty<Guid>();

    protected override IReversibleOperation ExecuteWithLocks()
    {
        if (!_codes.Any())
        {
            return Stop;
        }

        // ToList sends a copy, so the request does not share the stored list.
        var response = CodeCommandService.PasteCodes(new PasteCodesRequest
        {
            CodeSetId = _codeSetId,
            CodesToPaste = _codes.ToList()
        });

        if (!response.Success)
        {
            AlertUserOfErrors(response);
            return Stop;
        }

        // The undo removes codes by the ids in the server's response, not by the ids of the pasted
        // DTOs, so it covers exactly the codes the server reports as created.
        return _removeOperationFactory(LockScope, response.PastedCodeIds.ToList(), _codeSetId);
    }

    /// <summary>
    /// Lets the container create the operation with its services filled in;
    /// CodeSpecialPasteOperationBuilder supplies these three arguments.
    /// </summary>
    public delegate PasteCodeOperation Factory(Guid lockScope, Guid codeSetId, List<CodeDto> codes);
}
