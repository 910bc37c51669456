/*
 * Replaces the lines and prorata requests of each TakeOff set by calling the take-off service once
 * per set, in collection order. After every call succeeds, it returns itself with the request and
 * undo lists swapped as the undo. A rejected save throws an exception that names the set and the
 * server's reasons. Sets updated earlier in the loop are not reverted by this method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.TakeOff;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Operations
{
  public sealed class UpdateTakeOffSetLinesOperation : ReversibleTakeOffSetOperation
  {
    /// <summary>
    /// A separate take-off service from the base class's set service; all updates here go through
    /// this one.
    /// </summary>
    private readonly ITakeOffCommandService _takeOffCommandService;
    private readonly Factory _factory;
    private readonly IReadOnlyCollection<UpdateTakeOffSetLinesOperationModel> _requests;
    private readonly IReadOnlyCollection<UpdateTakeOffSetLinesOperationModel> _undoRequests;

    public UpdateTakeOffSetLinesOperation(
      IClientEventBroker clientEventBroker,
      ITakeOffSetCommandService takeOffSetCommandService,
      ITakeOffCommandService takeOffCommandService,
      ILockManager lockManager,
      Factory factory,
      Guid lockScope,
      IReadOnlyCollection<UpdateTakeOffSetLinesOperationModel> requests,
      IReadOnlyCollection<UpdateTakeOffSetLinesOperationModel> undoRequests) : base(takeOffSetCommandService, clientEventBroker, lockManager, lockScope)
    {
      _factory = factory;
      _requests = requests;
      _undoRequests = undoRequests;
      _takeOffCommandService = takeOffCommandService;
    }

    /// <summary>
    /// Locks every set named in the requests.
    /// </summary>
    protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(i => i.TakeOffSetId).ToArray();

    protected override IReversibleOperation ExecuteWithLocks()
    {
      // Each set is saved in its own request, so a failure stops the loop midway.
      foreach (var request in _requests)
      {
        var response = _takeOffCommandService.UpdateTakeOff(new UpdateTakeOffRequest
        {
          TakeOffSetId = request.TakeOffSetId,
          UpdatedTakeOff = new UpdateTakeOffDto { Lines = request.Lines },
          ProrataRequests = request.ProrataRequests.ToList()
        });

        // All rejection reasons are joined with commas into the exception message.
        if (!response.Success)
        {
          var message = string.Join(", ", response.ReasonsWhySaveWasRejected);
          throw new ExpertEstimationException(
            $"Failed to update TakeOffSet {request.TakeOffSetId}: {message}");
        }
      }

      // Only reached when every update succeeded. The undo receives the old models as its requests
      // and these models as its undo.
      return _factory.Invoke(LockScope, _undoRequests, _requests);
    }

    public delegate UpdateTakeOffSetLinesOperation Factory(Guid lockScope,
      IReadOnlyCollection<UpdateTakeOffSetLinesOperationModel> requests,
      IReadOnlyCollection<UpdateTakeOffSetLinesOperationModel> undoRequests);
  }
}
