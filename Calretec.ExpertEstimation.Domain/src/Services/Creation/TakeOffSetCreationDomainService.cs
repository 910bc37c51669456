/*
 * Creates take-off sets in a project's take-off set aggregate and pastes clipboard copies of
 * take-off sets into it. A set is created either with fixed defaults or from a request's name,
 * reference, description and attributes. Each operation fetches the aggregate for writing through
 * the unit of work given to the base class and adds to it; nothing here saves. Responses carry the
 * new ids, or a DTO for the detailed creation.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public class TakeOffSetCreationDomainService : DomainServiceThatWritesAggregates, ITakeOffSetCreationDomainService
    {
        private readonly ITakeOffSetRepository _takeOffSetRepository;
        private readonly ITakeOffCreateDomainService _takeOffCreateDomainService;
        private readonly ITakeOffSetDtoDomainService _takeOffSetDtoDomainService;

        public TakeOffSetCreationDomainService(
            IUnitOfWork unitOfWork,
            ITakeOffSetRepository takeOffSetRepository,
            ITakeOffCreateDomainService takeOffCreateDomainService,
            ITakeOffSetDtoDomainService takeOffSetDtoDomainService) : base(unitOfWork)
        {
            _takeOffSetRepository = takeOffSetRepository;
            _takeOffCreateDomainService = takeOffCreateDomainService;
            _takeOffSetDtoDomainService = takeOffSetDtoDomainService;
        }

        /// <summary>
        /// Uses literal defaults for name, reference and description, with null attributes.
        /// </summary>
        public AddTakeOffSetResponse Create(Guid projectId)
        {
            var takeOffSets = _takeOffSetRepository.GetForWrite(projectId, UnitOfWork);
            var newTakeOffSet = takeOffSets.AddTakeOffSet(projectId, "Take Off Set", "TakeOff", "", null);
            return new AddTakeOffSetResponse() {
                TakeOffSetId = newTakeOffSet.Id
            };
        }

        /// <summary>
        /// Request fields are passed through unchanged, and the added set is converted to a DTO for
        /// the response.
        /// </summary>
        public AddTakeOffSetWithDetailsResponse Create(Guid projectId, CreateTakeOffSetRequest request)
        {
            var takeOffSets = _takeOffSetRepository.GetForWrite(projectId, UnitOfWork);
            var newTakeOffSet = takeOffSets.AddTakeOffSet(projectId, request.Name, request.Reference, request.Description, request.Attributes);
            var dtoTakeOffSet = _takeOffSetDtoDomainService.ToTakeOffSetDto(newTakeOffSet);
            return new AddTakeOffSetWithDetailsResponse()
            {
                NewTakeOffSet = dtoTakeOffSet
            };
        }

        public PasteTakeOffSetsResponse PasteTakeOffSets(Guid projectId, System.Collections.Generic.IEnumerable<TakeOffSetPasteRequest> models)
        {
            var pasteToTakeOffSets = _takeOffSetRepository.GetForWrite(projectId, UnitOfWork);
            // Only requests marked KeepBoth are pasted; any other resolution is skipped
            // and its id is absent from the response.
            var takeOffsToBeUpdated = models.Where(r => r.Resolution == ConflictResolution.KeepBoth).Select(r => {
                // The same map is passed to the attribute and take-off conversions, with
                // attributes converted first. A fresh map per pasted set keeps one set's ids apart
                // from another's.
                var takeOffAttributeIdMapping = new System.Collections.Generic.Dictionary<Guid, Guid>();
                var takeOffAttributes = _takeOffCreateDomainService.FromClipboardModel(r.TakeOffSet.TakeOffAttributes, takeOffAttributeIdMapping);
                var takeOff = _takeOffCreateDomainService.FromClipboardModel(r.TakeOffSet.TakeOff, takeOffAttributeIdMapping);
                // Defines are converted without the attribute id map.
                var takeOffDefines = _takeOffCreateDomainService.FromClipboardModel(r.TakeOffSet.TakeOffDefines);
                return pasteToTakeOffSets.PasteTakeOffSet(projectId, r.TakeOffSet.Name, r.TakeOffSet.Description, r.TakeOffSet.ReferenceName, takeOff, takeOffDefines, takeOffAttributes);
            }).ToArray();
            return new PasteTakeOffSetsResponse() {
                PastedTakeOffSetIds = takeOffsToBeUpdated.Select(i => i.Id).ToList(),
            };
        }
    }
}
