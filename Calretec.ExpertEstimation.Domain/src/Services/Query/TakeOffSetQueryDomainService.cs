/*
 * Answers read-only queries about a project's take-off sets. Each method loads the project's whole
 * set collection through the repository's GetForRead, filters it in memory by id or name, and
 * passes the matching items to the DTO or clipboard conversion service. No state is kept between
 * calls beyond the three injected services. A project with no stored record is handled differently
 * per method: an empty array, null, or an error message, as noted on each.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Clipboard;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.TakeOffs.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class TakeOffSetQueryDomainService : DomainService, ITakeOffSetQueryDomainService
    {
        private readonly ITakeOffSetRepository _takeOffSetRepository;
        private readonly ITakeOffSetDtoDomainService _takeOffSetDtoDomainService;
        private readonly ITakeOffSetClipboardDomainService _clipboardDomainService;

        public TakeOffSetQueryDomainService(ITakeOffSetRepository takeOffSetRepository, 
            ITakeOffSetDtoDomainService takeOffSetDtoDomainService, ITakeOffSetClipboardDomainService clipboardDomainService)
        {
            _takeOffSetRepository = takeOffSetRepository;
            _takeOffSetDtoDomainService = takeOffSetDtoDomainService;
            _clipboardDomainService = clipboardDomainService;
        }

        public Calretec.ExpertEstimation.Dtos.TakeOffSets.TakeOffSetDto[] GetAllForProject(Guid projectId)
        {
            var result = _takeOffSetRepository.GetForRead(projectId);

            // A project with no record gives an empty array here, unlike GetTakeOffSet and
            // GetTakeOffsWithAttributes, which return null in that case.
            if (result == null)
            {
                return Array.Empty<Calretec.ExpertEstimation.Dtos.TakeOffSets.TakeOffSetDto>();
            }

            return result.Items.Select(i => _takeOffSetDtoDomainService.ToTakeOffSetDto(i)).ToArray();
        }

        public Calretec.ExpertEstimation.Dtos.TakeOffSets.TakeOffSetDto GetTakeOffSet(Guid projectId, Guid takeOffSetId)
        {
            var result = _takeOffSetRepository.GetForRead(projectId);

            if (result == null)
            {
                return null;
            }

            // Only the first set whose Id matches is converted, and an unknown id gives null just
            // as a missing project does.
            return result.Items
                .Where(i => i.Id == takeOffSetId)
                .Select(i => _takeOffSetDtoDomainService.ToTakeOffSetDto(i))
                .FirstOrDefault();
        }

        public GetTakeOffResponse GetTakeOff(RequestBase<GetTakeOffRequest> request)
        {
            // A project with no record yields a null result here and so produces the not-found
            // message, the same as an unknown id.
            var result = _takeOffSetRepository.GetForRead(request.CurrentContext.ProjectId)
                ?.Items
                .FirstOrDefault(i => i.Id == request.Request.TakeOffSetId);

            // On success ErrorMessages is an empty list rather than null, and on failure TakeOff
            // is null and the single message gets a fresh Guid, so callers can test either field.
            var response = new GetTakeOffResponse()
            {
                TakeOff = result != null ?
                _takeOffSetDtoDomainService.ToTakeOffDto(result.TakeOff, result.TakeOffAttributeList) :
                null,
                ErrorMessages = result == null ? 
                new List<ResponseMessage >
                { 
                    new ResponseMessage(Guid.NewGuid(), $"Take Off with Id: {request.Request.TakeOffSetId} not found") 
                } :
                new List<ResponseMessage>()
            };

            return response;
        }

        public Calretec.ExpertEstimation.Dtos.TakeOffSets.TakeOffSetWithAttributesDto[] GetTakeOffsWithAttributes(Guid projectId)
        {
            var takeOffSets = _takeOffSetRepository.GetForRead(projectId);
            // Null rather than an empty array signals a project with no record, so callers must
            // check for it before iterating.
            if (takeOffSets == null)
            {
                return null;
            }
            return takeOffSets.Items.Select(t => _takeOffSetDtoDomainService.ToTakeOffSetWithAttributesDto(t)).ToArray();
        }

        public GetTakeOffSetForClipboardResponse GetTakeOffSetForClipboard(RequestBase<GetTakeOffSetForClipboardRequest> request)
        {
            var clipboardModels = new List<TakeOffSetClipboardModel>();
            var errorMessages = new List<ResponseMessage>();
            // A request without ids gets the error message and no models, and the repository is
            // not queried at all.
            if (!request.Request.TakeOffSetIds.IsNullOrEmpty())
            {
                var takeOffSets = _takeOffSetRepository.GetForRead(request.CurrentContext.ProjectId);
                // Ids go into a set for lookup, so repeated ids add nothing, and the output order
                // follows the stored items rather than the order of the requested ids.
                var takeOffIdLookup = request.Request.TakeOffSetIds.ToHashSet();

                // Requested ids that match no stored set are dropped without any message, and a
                // project with no record yields an empty list, also with no error.
                clipboardModels = takeOffSets?.Items
                    .Where(i => takeOffIdLookup.Contains(i.Id))
                    .Select(i => _clipboardDomainService.ToClipboardModel(i))
                    .ToList() ?? new List<TakeOffSetClipboardModel>();

            }
            else
            {
                errorMessages.Add(new ResponseMessage(Guid.NewGuid(), "No Take Off Set Ids to retrieve"));
            }
            return new GetTakeOffSetForClipboardResponse()
            {
                ClipboardModels = clipboardModels,
                ErrorMessages = errorMessages.ToList()
            };
        }


        public Calretec.ExpertEstimation.Dtos.TakeOffSets.TakeOffSetsConflictDto[] GetTakeOffSetConflicts(
            Guid projectId, 
            Calretec.ExpertEstimation.ClipboardModel.TakeOffSetClipboardModel[] itemsToPaste)
        {
            // With nothing to paste nothing can conflict, so the repository is not read.
            if (itemsToPaste == null || itemsToPaste.Length == 0)
            {
                return Array.Empty<Calretec.ExpertEstimation.Dtos.TakeOffSets.TakeOffSetsConflictDto>();
            }

            // Keyed by Name, so when two pasted items share a name the later one replaces the
            // earlier and only it is checked; pasting A, B and a second A checks B and the second
            // A.
            var itemToPasteLookup = new Dictionary<string, TakeOffSetClipboardModel>();

            itemsToPaste
                .ForEach(item =>
                {
                    itemToPasteLookup[item.Name] = item;
                });


            var takeOffSets = _takeOffSetRepository.GetForRead(projectId);
            // A project with no record has no existing sets to clash with.
            if (takeOffSets == null)
            {
                return Array.Empty<Calretec.ExpertEstimation.Dtos.TakeOffSets.TakeOffSetsConflictDto>();
            }

            // ToDictionary throws if two stored sets share a Name, or two share a ReferenceName,
            // so both must be unique within the project for this query to complete.
            var takeOffLookupByName = takeOffSets.Items.ToDictionary(i => i.Name);
            var takeoffLookupByReference = takeOffSets.Items.ToDictionary(i => i.ReferenceName);

            // Each pasted item is compared against both lookups, and only results flagged for a
            // name or reference clash are kept, so a paste with no clashes gives an empty array.
            var conlictingItems = itemToPasteLookup
                .Select(kvp =>
                {
                    var item = kvp.Value;
                    var result = new TakeOffSetComparer(
                            new Logic())
                        .GetConflicts(
                            item, 
                            takeOffLookupByName, 
                            takeoffLookupByReference);

                    return result;

                })
                .Where(i => i.NameIsConflicting || i.ReferenceIsConflicting)
                .ToArray();

            return conlictingItems;
        }
    }
}
