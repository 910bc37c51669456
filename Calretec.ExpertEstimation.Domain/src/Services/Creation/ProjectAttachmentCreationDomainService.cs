/*
 * Checks an uploaded spreadsheet and then stores it against a project. The file's MIME type is
 * worked out from its file name, and the file is rejected unless that type is an Excel type. Its
 * named cells are read, and the file is rejected if any cell name is invalid. Only after both
 * checks pass are the attachment and the project attachment written and a SpreadsheetAdded fact
 * raised. Rejections come back as reasons in the response instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Calretec.ExpertEstimation.Domain.Entities.AttachmentAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Spreadsheets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.ProjectAttachments;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public class ProjectAttachmentCreationDomainService : DomainServiceThatWritesAggregates, IProjectAttachmentCreationDomainService
    {
        private readonly IProjectAttachmentRepository _projectAttachmentRepository;
        private readonly IAttachmentRepository _attachmentRepository;
        private readonly ISpreadsheetNamedRangeDomainService _namedRangeService;
        public ProjectAttachmentCreationDomainService(IUnitOfWork unitOfWork, IProjectAttachmentRepository projectAttachmentRepository, IAttachmentRepository attachmentRepository, ISpreadsheetNamedRangeDomainService namedRangeService) : base(unitOfWork)
        {
            _projectAttachmentRepository = projectAttachmentRepository;
            _attachmentRepository = attachmentRepository;
            _namedRangeService = namedRangeService;
        }

        public AddSpreadsheetSaveResponse CreateSpreadsheet(Guid projectId, UploadSpreadsheetRequest newSpreadsheet)
        {
            // The MIME type is taken from the file name's extension alone, not from the bytes, so
            // a renamed non-Excel file gets past this check and fails later, when its named cells
            // are read.
            var mimetype = MimeMapping.GetMimeMapping(newSpreadsheet.Filename);
            if(!MimeTypes.ExcelTypes.Contains(mimetype))
            {
                return new AddSpreadsheetSaveResponse { ReasonsWhySaveWasRejected = new List<string>{"Uploaded file is not a valid spreadsheet."} };
            }

            try
            {
                var namedCellValues = _namedRangeService.RetrieveNamedCells(newSpreadsheet.ByteArray, newSpreadsheet.Filename, false);
                var invalidNamedCells = namedCellValues.Keys.Where(n => !_namedRangeService.IsNamedCellValid(n)).ToArray();
                // The message wording depends on how many names are invalid: with invalid names
                // "Foo" and "Bar" the single reason reads "Foo ,Bar are not valid named cell
                // names."
                if(invalidNamedCells.Length == 1)
                {
                    return new AddSpreadsheetSaveResponse { ReasonsWhySaveWasRejected = new List<string>{invalidNamedCells[0] + " is not a valid named cell name."} };
                }
                else if(invalidNamedCells.Length > 1)
                {
                    return new AddSpreadsheetSaveResponse { ReasonsWhySaveWasRejected = new List<string> { string.Join(" ,", invalidNamedCells) + " are not valid named cell names." } };
                }

                // Every check has run before this point, so a rejected upload writes nothing; the
                // attachment is added first because the project attachment refers to its Id.
                var attachment = new Attachment(Guid.NewGuid(), newSpreadsheet.Filename,mimetype,newSpreadsheet.ByteArray);
                _attachmentRepository.Add(attachment);

                // The attachments aggregate is loaded for writing inside the unit of work held by
                // the base class, so the new entry joins the same unit as the attachment added
                // above.
                var projectAttachments = _projectAttachmentRepository.GetForWrite(projectId, UnitOfWork);
                var namedCells = new NamedCellDefineList(namedCellValues.Select(nc => new NamedCellDefine(nc.Key, nc.Value)));

                var newProjectAttachment = projectAttachments.AddProjectAttachment(projectId, attachment.Id,attachment.Filename,string.Empty, namedCells);

                // The fact carries the file name without its extension as the spreadsheet's name,
                // together with the same named cells stored on the project attachment.
                DomainFacts.Raise(new SpreadsheetAdded(projectId, newProjectAttachment.Id, newSpreadsheet.Filename.WithoutFileExtension(), namedCells.Items.ToArray()));

                // A response with no rejection reasons signals success.
                return new AddSpreadsheetSaveResponse();
            }
            catch (Exception ex)
            {
                // This catch also covers failures from the repositories and the aggregate, yet the
                // reason always says the named cell data could not be retrieved.
                return new AddSpreadsheetSaveResponse { ReasonsWhySaveWasRejected = new List<string>{"Unable to retrieve named cell data: " + ex.Message} };
            }
        }

    }
}
