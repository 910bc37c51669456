/*
 * Reversible change of take off set reference names. It locks the requested ids and sends every
 * request in one UpdateReferenceName call. The server may reject the change because the reference
 * is in use. Any rejection reasons are shown in an error alert, and a failed save returns Stop, so
 * no undo is recorded. On success it returns an operation with the request and undo arrays
 * swapped.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Operations
{
    /// <summary>
    /// Updates a take off sets <see cref="UpdateTakeOffSetReferenceNameRequest.ReferenceName"/> properties.
    /// </summary>
    public class UpdateTakeOffSetReferenceNameOperation : ReversibleTakeOffSetOperation
    {
        private readonly Factory _factory;
        private readonly UpdateTakeOffSetReferenceNameRequest[] _requests;
        private readonly UpdateTakeOffSetReferenceNameRequest[] _undoRequests;

        public UpdateTakeOffSetReferenceNameOperation(
            ITakeOffSetCommandService takeOffSetCommandService,
            IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            Factory factory,
            UpdateTakeOffSetReferenceNameRequest[] requests, 
            UpdateTakeOffSetReferenceNameRequest[] undoRequests,
            Guid lockScope)
            : base(takeOffSetCommandService, clientEventBroker, lockManager, lockScope)
        {
            _factory = factory;
            _requests = requests;
            _undoRequests = undoRequests;
        }

        protected override System.Collections.Generic.IReadOnlyCollection<Guid> IdsToLock =>
            _requests.Select(i => i.Id).ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // An empty request list goes straight to Stop without calling the service.
            if (_requests.Any())
            {
                var updateRequest = new UpdateReferenceNameRequest { UpdateDescriptionRequests = _requests.ToList() };
                var response = TakeOffSetCommandService.UpdateReferenceName(updateRequest);

                // At most 10 reasons are listed, one per line, and a trailing "..." line is added
                // when there are more. With 12 reasons, the alert shows the first 10 followed by
                // "...".
                if (response.ReasonsWhySaveWasRejected.Any())
                {
                    Alert.OfError(
                        "Save",
                        $"The reference name field could not be updated because take off defines with this reference are in use throughout the project:" +
                        $"\n{string.Join("\n", response.ReasonsWhySaveWasRejected.Take(10))}{(response.ReasonsWhySaveWasRejected.Count() > 10 ? "\n..." : string.Empty)}");
                }

                // The alert and the Success check are separate steps: reasons are shown whenever
                // any are returned, but only a false Success stops the undo step.
                if (!response.Success)
                {
                    return Stop;
                }

                return _factory.Invoke(LockScope, _undoRequests, _requests);
            }

            return Stop;
        }

        /// <summary>
        /// Resolved with the undo and forward arrays swapped, so the returned operation reverts the
        /// change and its own result reapplies it.
        /// </summary>
        public delegate UpdateTakeOffSetReferenceNameOperation Factory(
            Guid lockScope, 
            UpdateTakeOffSetReferenceNameRequest[] requests, 
            UpdateTakeOffSetReferenceNameRequest[] undoRequests);
    }
}
