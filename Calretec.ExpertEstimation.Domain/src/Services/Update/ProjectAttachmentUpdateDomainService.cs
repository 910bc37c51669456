/*
 * Handles edits to a project's spreadsheet attachments: saving new spreadsheet bytes, changing
 * comments, toggling numeric-only named cell import, and syncing spreadsheet defines into global
 * defines. Attachments are looked up by id in the project attachment aggregate, loaded for write
 * through the unit of work. Saves and option changes both go through UpdateNamedCells, which
 * extracts named cells, validates their names and replaces the attachment's named cell defines.
 * Problems are returned as messages in the response rather than thrown.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.ProjectAttachments;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class ProjectAttachmentUpdateDomainService : DomainService, IProjectAttachmentUpdateDomainService
    {
        private readonly IProjectAttachmentRepository _projectAttachmentRepository;
        private readonly IAttachmentRepository _attachmentRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly ISpreadsheetNamedRangeDomainService _namedRangeService;
        private readonly IGlobalDefinesUpdateDomainService _globalDefinesUpdateDomainService;
        private readonly IManagedDefineValuesCheckerDomainService _managedDefineValuesCheckerDomainService;

        public ProjectAttachmentUpdateDomainService(
            IProjectAttachmentRepository projectAttachmentRepository,
            IAttachmentRepository attachmentRepository,
            IUnitOfWork unitOfWork,
            ISpreadsheetNamedRangeDomainService namedRangeService,
            IGlobalDefinesUpdateDomainService globalDefinesUpdateDomainService,
            IManagedDefineValuesCheckerDomainService managedDefineValuesCheckerDomainService)
        {
            _namedRangeService = namedRangeService;
            _projectAttachmentRepository = projectAttachmentRepository;
            _attachmentRepository = attachmentRepository;
            _unitOfWork = unitOfWork;
            _globalDefinesUpdateDomainService = globalDefinesUpdateDomainService;
            _managedDefineValuesCheckerDomainService = managedDefineValuesCheckerDomainService;
        }

        public WebServices.ProjectAttachments.UpdateSpreadsheetSaveResponse UpdateSpreadsheet(Guid projectId, UpdateSpreadsheetRequest request)
        {
            // An unknown id returns a rejection straight away, and nothing is written.
            var attachment = _projectAttachmentRepository.GetForWrite(projectId, _unitOfWork).Items.FirstOrDefault(pa => pa.Id == request.Id);
            if (attachment == null)
            {
                return new()
                {
                    ReasonsWhySaveWasRejected = new() { "There was no attachment found with the given identifier." }
                };
            }

            // Named cells are read from the incoming bytes and validated before anything is
            // stored. If any name is invalid, the method returns before the attachment bytes are
            // replaced.
            if(!UpdateNamedCells(projectId, request.Id, attachment, out var reasonsSaveWasRejected, request.Data))
            {
                return new()
                {
                    ReasonsWhySaveWasRejected = reasonsSaveWasRejected.ToList()
                };
            }

            // Reached only after the named cell defines were replaced from the same bytes, so the
            // stored file and its define list come from one source.
            _attachmentRepository.Update(attachment.AttachmentId, request.Data);

            // Runs only on a successful save, after the new bytes and named cells are in place.
            _managedDefineValuesCheckerDomainService.CheckSpreadsheetValues(projectId);

            return new WebServices.ProjectAttachments.UpdateSpreadsheetSaveResponse();
        }

        /// <summary>
        /// With data null, the attachment's stored bytes are used instead. This is how an option
        /// change re-extracts named cells without a new upload. On failure, reasonsSaveWasRejected
        /// holds one combined message and false is returned.
        /// </summary>
        private bool UpdateNamedCells(Guid projectId, Guid id, IProjectAttachment projectAttachment, out string[] reasonsSaveWasRejected,  byte[] data = null)
        {
            // The stored attachment is loaded even when data is supplied, because its Filename is
            // always passed to the extractor.
            var attachment = _attachmentRepository.Get(projectAttachment.AttachmentId);

            // Which cells come back depends on the attachment's ImportNumericNamedCellsOnly flag,
            // so callers must set that flag before calling.
            var namedCellsDictionary = _namedRangeService.RetrieveNamedCells(data ?? attachment.Data, attachment.Filename, projectAttachment.ImportNumericNamedCellsOnly);

            var namedCellsInDictionary = namedCellsDictionary.Keys;
            // Every extracted name is checked, and all invalid ones are gathered so the user sees
            // them together instead of one at a time.
            var inValidNamedCells = namedCellsInDictionary.Where((n) => !_namedRangeService.IsNamedCellValid(n)).ToArray();
            if (inValidNamedCells.Any())
            {
                // One invalid name gives "X is not a valid named cell name."; two give "X ,Y are
                // not valid named cell names.", joined with the " ," separator.
                reasonsSaveWasRejected = new[]
                {
                    inValidNamedCells.Length == 1 ? inValidNamedCells[0] + " is not a valid named cell name." :
                    string.Join(" ,", inValidNamedCells) + " are not valid named cell names."
                };
                return false;
            }

            //  We want to update this regardless of data being null. 
            //  These are our current values
            projectAttachment.NamedCellDefineList.ReplaceNamedCellDefines(
                                projectId,
                                id,
                                namedCellsDictionary);

            // Set to an empty array on success, because out parameters must be assigned and
            // callers can enumerate it safely.
            reasonsSaveWasRejected = [];
            return true;
        }

        /// <summary>
        /// Pure delegation to the global defines service, which owns the sync logic and builds the
        /// response.
        /// </summary>
        public WebServices.ProjectAttachments.SyncSpreadsheetDefinesResponse SyncSpreadsheetDefines(Guid projectId, SyncSpreadsheetDefinesRequest request)
        {
            return _globalDefinesUpdateDomainService.AddSpreadsheetDefines(projectId, request);
        }

        public CreateLinkedGlobalDefinesFromSpreadsheetDefinesResponse CreateLinkedGlobalDefinesFromSpreadsheetDefines(Guid projectId, CreateLinkedGlobalDefinesFromSpreadsheetDefinesRequest request)
        {
            // Every sub-request is given the batch's ProjectLocks before it runs, which changes
            // the caller's request objects. ToList makes each sync run here, in order.
            var syncResults = request.Requests.Select(req =>
            {
                req.ProjectLocks = request.ProjectLocks;
                return SyncSpreadsheetDefines(projectId, req);
            }).ToList();

            // Messages from all sub-syncs are flattened in request order. A failure in one request
            // does not stop the rest.
            var responseData = new CreateLinkedGlobalDefinesFromSpreadsheetDefinesResponse()
            {
                ErrorMessages = syncResults.SelectMany(r => r.ErrorMessages).ToList(),
                InfoMessages = syncResults.SelectMany(r => r.InfoMessages).ToList(),
            };

            return responseData;
        }

        /// <br>Possible error causes to the user:</br>
        /// <br>  - The attachment could no longer be found.</br> 

        public UpdateAttachmentCommentsResponse UpdateAttachmentComments(Guid projectId,
                                                                   UpdateAttachmentCommentsRequest request)
        {
            // A missing attachment adds a message keyed by SpreadsheetId and leaves the error list
            // otherwise empty. No exception is thrown.
            var errorMessages = new List<ResponseMessage>();
            var attachment = _projectAttachmentRepository.GetForWrite(projectId, _unitOfWork).Items.FirstOrDefault(pa => pa.Id == request.SpreadsheetId);
            if (attachment == null)
                errorMessages.Add(new(request.SpreadsheetId, @"The selected attachment could not be found. Comments have not been updated."));
            else
                attachment.SetComment(projectId, request.Comments);

            var responseBody = new UpdateAttachmentCommentsResponse()
            {
                ErrorMessages = errorMessages.ToList()
            };
            return responseBody;
        }

        public UpdateAttachmentUpdateImportNumericNamedCellsOnlyResponse UpdateAttachmentImportNumericNamedCellsOnly(Guid projectId,
                                                                   UpdateAttachmentShowNumericNamedCellsRequest request)
        {
            var errorMessages = new List<ResponseMessage>();
            var attachment = _projectAttachmentRepository.GetForWrite(projectId, _unitOfWork).Items.FirstOrDefault(pa => pa.Id == request.SpreadsheetId);
            if (attachment == null)
                errorMessages.Add(new(request.SpreadsheetId, @"The selected attachment could not be found. Comments have not been updated."));
            else
            {
                // This must come before UpdateNamedCells, because extraction reads the flag from
                // the attachment to decide which cells to keep.
                attachment.SetImportNumericNamedCellsOnly(projectId, request.ShowNumericNamedCellsOnly);

                // No data is passed, so the stored spreadsheet is re-read. If names are rejected,
                // the flag has already been set by the time the messages are returned.
                if (!UpdateNamedCells(projectId, request.SpreadsheetId, attachment, out var reasonsSaveWasRejected))
                {
                    errorMessages.AddRange(reasonsSaveWasRejected.ToArray().Select(r => new ResponseMessage(request.SpreadsheetId, r)));
                }
            }

            var responseBody = new UpdateAttachmentUpdateImportNumericNamedCellsOnlyResponse()
            {
                ErrorMessages = errorMessages.ToList()
            };
            return responseBody;
        }
    }
}
