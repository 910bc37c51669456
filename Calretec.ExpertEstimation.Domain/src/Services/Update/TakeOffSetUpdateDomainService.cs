/*
 * Applies updates to the project's take-off sets, loading them for write through the repository
 * with the unit of work from the base class. Each method loads the aggregate itself and changes it
 * in place, so the methods do not depend on being called in any order. Reference-name changes
 * first pass a domain check for references to the affected sets. Take-off line updates also push
 * quantity changes to the direct and overhead cost schedule item services. The only state is the
 * injected repository and services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.TakeOffs;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.WebServices.TakeOff;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;
using TakeOffSetFields = Calretec.ExpertEstimation.Dtos.TakeOffSets.TakeOffSetFields;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class TakeOffSetUpdateDomainService : DomainServiceThatWritesAggregates, ITakeOffSetUpdateDomainService
    {
        private readonly ITakeOffSetRepository _takeOffSetRepository;

        private readonly IDirectCostScheduleItemUpdateDomainService _directCostScheduleItemUpdateDomainService;
        private readonly IOverheadCostScheduleItemUpdateDomainService _overheadCostScheduleItemUpdateDomainService;


        public TakeOffSetUpdateDomainService(IUnitOfWork unitOfWork, ITakeOffSetRepository takeOffSetRepository, IDirectCostScheduleItemUpdateDomainService directCostScheduleItemUpdateDomainService, IOverheadCostScheduleItemUpdateDomainService overheadCostScheduleItemUpdateDomainService) : base(unitOfWork)
        {
            _takeOffSetRepository = takeOffSetRepository;
            _directCostScheduleItemUpdateDomainService = directCostScheduleItemUpdateDomainService;
            _overheadCostScheduleItemUpdateDomainService = overheadCostScheduleItemUpdateDomainService;
        }

        /// <summary>
        /// When IsNullOrEmpty reports true, returns a "No Requests" error before loading anything;
        /// otherwise each rename goes through the collection rather than the individual set.
        /// </summary>
        public UpdateNameResponse UpdateName(Guid projectId,
            IEnumerable<UpdateTakeOffSetNameRequest> requests)
        {
            if(requests.IsNullOrEmpty())
                return new UpdateNameResponse()
                {
                    ErrorMessages = new List<ResponseMessage>() { new ResponseMessage(projectId, "No Requests")}
                };
            var takeOffSets = _takeOffSetRepository.GetForWrite(projectId, UnitOfWork);
            foreach (var request in requests)
            {
                takeOffSets.ChangeTakeOffSetName(projectId, request.Id, request.Name);
            }

            return new UpdateNameResponse();
        }

        public UpdateDescriptionResponse UpdateDescription(Guid projectId,
            IEnumerable<UpdateTakeOffSetDescriptionRequest> requests)
        {
            if (requests.IsNullOrEmpty()) 
                return new UpdateDescriptionResponse()
                {
                    ErrorMessages = new List<ResponseMessage>() { new ResponseMessage(projectId, "No Requests")}
                };

            var takeOffSets = _takeOffSetRepository.GetForWrite(projectId, UnitOfWork);
            foreach (var request in requests)
            {
                // SingleOrDefault leaves ids with no matching set as null, and the
                // null-conditional call skips them without error. Two sets sharing an id would
                // throw.
                var takeOffSet = takeOffSets.Items.SingleOrDefault(i=>i.Id == request.Id);
                takeOffSet?.SetDescription(projectId, request.Description);
            }

            return new UpdateDescriptionResponse();
        }

        /// <summary>
        /// The reference check covers all requested sets together. If it reports any reference, no
        /// set is renamed and a message carrying the stored reference name is queued for each set
        /// that is found. If it reports none, every request is renamed.
        /// </summary>
        public UpdateReferenceNameResponse UpdateReferenceName(Guid projectId, 
            int clientId, 
            IEnumerable<UpdateTakeOffSetReferenceNameRequest> requests)
        {
            if (requests.IsNullOrEmpty())
            {
                return new UpdateReferenceNameResponse()
                {
                    ReasonsWhySaveWasRejected = new List<string> {"No Requests."}
                };
            }

            // The check is built from every requested id, so one referenced set blocks the renames
            // for the whole batch.
            var referenceNameCheck =new TakeOffSetsAreBeingReferencedCheck(projectId, requests.Select(r => r.Id).ToArray());

            DomainChecks.Check(referenceNameCheck);
            // The response carries the check's reference descriptions whether or not they are
            // empty, and an empty list means the renames were applied.
            var reasonsNotToSave = new UpdateReferenceNameResponse
            {
                ReasonsWhySaveWasRejected = referenceNameCheck.ReferenceDescriptions
            };

            var takeOffSets = _takeOffSetRepository.GetForWrite(projectId, UnitOfWork);
            foreach (var request in requests)
            {
                // The check result is the same on every pass, so all requests take the same
                // branch.
                if (referenceNameCheck.ReferenceDescriptions.Any())
                {
                    var takeOffSet = takeOffSets.Items.SingleOrDefault(i => i.Id == request.Id);
                    if (takeOffSet != null)
                    {
                        UnitOfWork.QueueMessage(new TakeOffSetReferenceNameChangedMessage(projectId)
                        {
                            ClientId = clientId,
                            TakeOffSetId = takeOffSet.Id,
                            ReferenceName = takeOffSet.ReferenceName
                        });
                    }
                }
                else
                {
                    takeOffSets.ChangeTakeOffSetReferenceName(projectId, request.Id, request.ReferenceName);
                }
            }
            return reasonsNotToSave;
        }

        /// <summary>
        /// Single throws if the take-off set id is not found. Lines are reset first, and a failed
        /// reset returns before any cost schedule item quantity is touched.
        /// </summary>
        public UpdateTakeOffResponse UpdateTakeOff(Guid projectId,
            Guid takeOffSetId,
            UpdateTakeOffDto takeOff, 
            IEnumerable<UpdateQuantityRequestDto> prorataRequests)
        {
            var takeOffSet = _takeOffSetRepository.GetForWrite(projectId, UnitOfWork)
                                .Items.Single(i => i.Id == takeOffSetId);

            var response = takeOffSet.ResetTakeOffLines(projectId, takeOff.Lines);
            if(!response.Success)
                return response;

            // The direct and overhead services each get their own array of new DTOs copied from
            // the same request fields.
            _directCostScheduleItemUpdateDomainService.UpdateQuantityFromDefines(projectId, prorataRequests.Select(r => 
                new UpdateQuantityRequestDto(r.Id, r.PreviousValue, r.NewValue, r.ApplyProrata)).ToArray());
            _overheadCostScheduleItemUpdateDomainService.UpdateQuantityFromDefines(projectId, prorataRequests.Select(r => 
                new UpdateQuantityRequestDto(r.Id, r.PreviousValue, r.NewValue, r.ApplyProrata)).ToArray());

            return response;
        }

        /// <summary>
        /// Sets with unknown ids are skipped. Each flag in Fields is applied on its own, so Name |
        /// ReferenceName sets the name and reference and leaves the description untouched.
        /// </summary>
        public UpdateTakeOffSetsResponse UpdateFields(RequestBase<UpdateTakeOffSetsRequest> request)
        {
            var response = new UpdateTakeOffSetsResponse();
            var projectId = request.CurrentContext.ProjectId;

            var requestModels = request.Request.Requests;

            var takeOffSets = _takeOffSetRepository.GetForWrite(projectId, UnitOfWork);
            foreach (var req in requestModels)
            {
                var takeOffSet = takeOffSets.Items.FirstOrDefault(i => i.Id == req.Id);
                if(takeOffSet == null)
                    continue;

                if (req.Fields.HasFlag(TakeOffSetFields.Name))
                    takeOffSet.SetName(projectId, req.Name);

                if (req.Fields.HasFlag(TakeOffSetFields.Description))
                    takeOffSet.SetDescription(projectId, req.Description);

                if (req.Fields.HasFlag(TakeOffSetFields.ReferenceName))
                    takeOffSet.SetReferenceName(projectId, req.Reference);
            }
            return response;
        }

        /// <summary>
        /// Reads the sets without a unit of work and keys them by id. Unknown set ids are skipped,
        /// and the warnings of every matched set are joined in the order the dictionary yields
        /// them, so empty input gives an empty list.
        /// </summary>
        public IReadOnlyCollection<string> AreDefinesInUse(Guid projectId, IDictionary<Guid, string[]> definesByTakeOffSetId)
        {
            var takeOffSetLookup = _takeOffSetRepository.GetForRead(projectId).Items.ToDictionaryWithCapacity(i => i.Id);
            var inUseWarnings = new List<string>();
            foreach (var takeOffDefinesById in definesByTakeOffSetId)
            {
                if (!takeOffSetLookup.TryGetValue(takeOffDefinesById.Key, out var takeOffSet))
                    continue;

                var definesInUse = takeOffSet.AreDefinesBeingReferenced(projectId, takeOffDefinesById.Value);
                inUseWarnings.AddRange(definesInUse);
            }
            return inUseWarnings;
        }
    }
}
