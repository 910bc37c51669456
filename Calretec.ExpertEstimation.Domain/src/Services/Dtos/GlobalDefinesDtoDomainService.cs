/*
 * Converts a global-defines aggregate into DTOs and pairs each define with the current value of
 * the spreadsheet named cell it references. CreateDefinesListDto wraps the list.
 * CreateGlobalDefineDtos reads the project's attachments once and builds a lookup from each
 * distinct spreadsheet id to that attachment's named-cell values. CreateDto then copies each
 * define's fields and uses GetSpreadsheetValue to find its cell. If the spreadsheet, cell name or
 * attachment is missing, the define gets a null SpreadsheetValue and no error is raised.
 */
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class GlobalDefinesDtoDomainService : DomainService, IGlobalDefinesDtoDomainService
    {
        private readonly IProjectAttachmentRepository _projectAttachmentRepository;

        public GlobalDefinesDtoDomainService
        (
            IProjectAttachmentRepository projectAttachmentRepository
        )
        {
            _projectAttachmentRepository = projectAttachmentRepository;
        }

        /// <summary>
        /// When IsNullOrEmpty reports no items, the list is empty and the attachment repository is
        /// never read.
        /// </summary>
        public GlobalDefineListDto CreateDefinesListDto(Guid projectId, GlobalDefines defines)
        {
            return new GlobalDefineListDto()
            {
                GlobalDefineListId = defines.Id,
                Version = defines.Version,
                GlobalDefines = defines.Items.IsNullOrEmpty() ? [] : CreateGlobalDefineDtos(projectId, defines.Items).ToList()
            };
        }

        public IEnumerable<GlobalDefineDto> CreateGlobalDefineDtos(Guid projectId, IEnumerable<GlobalDefine> defines)
        {
            if (defines.IsNullOrEmpty())
            {
                return [];
            }

            // The attachments are read once per call and shared by every define, not fetched per
            // define.
            var projectAttachments = _projectAttachmentRepository.GetForRead(projectId);

            // Taking distinct ids means each attachment's named cells are copied only once. For
            // example, five defines that point at two spreadsheets build two inner dictionaries,
            // not five.
            var spreadsheetIds = defines.Select(d => d.SpreadsheetId).ToHashSet();

            // SingleOrDefault throws if two attachments share an id. An id with no matching
            // attachment, such as Guid.Empty, passes null on and gets an empty dictionary.
            var defineValuesByNamedCellBySpreadsheetId = spreadsheetIds.ToDictionaryWithCapacity
            (spreadsheetId => spreadsheetId
            , spreadsheetId => GetSpreadsheetValuesByNamedCell(projectAttachments.Items.SingleOrDefault<IProjectAttachment>(i => i.Id == spreadsheetId)));

            // ToArray builds every DTO now, so repeated enumeration of the result does not redo
            // the lookups.
            return defines.Select(d => CreateDto(d, defineValuesByNamedCellBySpreadsheetId)).ToArray();
        }

        static GlobalDefineDto CreateDto
        (
            GlobalDefine define
          , Dictionary<Guid, IDictionary<string, decimal>> defineValuesByNamedCellBySpreadsheetId
        )
        {
            return new GlobalDefineDto
            {
                Id = define.Id,
                Name = define.Name,
                SortOrder = define.SortOrder,
                Description = define.Description,
                Reference = define.Reference,
                Category = define.Category,
                SpreadsheetId = define.SpreadsheetId,
                SpreadsheetNamedReference = define.SpreadsheetNamedReference,
                Value = define.Value,
                SpreadsheetValue = GetSpreadsheetValue(defineValuesByNamedCellBySpreadsheetId, define.SpreadsheetId, define.SpreadsheetNamedReference)
            };
        }

        /// <summary>
        /// A null attachment still yields an empty dictionary, so every spreadsheet id collected
        /// above has an entry in the outer lookup.
        /// </summary>
        static IDictionary<string, decimal> GetSpreadsheetValuesByNamedCell(IProjectAttachment? projectAttachment)
        {
            if (projectAttachment != null)
            {
                return projectAttachment.NamedCellDefineList.Items.ToDictionaryWithCapacity(x => x.Name, x => x.Value);
            }
            else
            {
                return new Dictionary<string, decimal>();
            }
        }

        /// <summary>
        /// Returns null in four cases: no lookup was passed, the spreadsheet id is empty, the cell
        /// name is blank, or the id or name is not found. Only a found cell returns a value.
        /// </summary>
        static decimal? GetSpreadsheetValue
        (
            IDictionary<Guid, IDictionary<string, decimal>> defineValuesByNamedCellBySpreadsheetId,
            Guid spreadsheetId,
            string spreadsheetNamedReference
        )
        {
            if (defineValuesByNamedCellBySpreadsheetId == null
            || spreadsheetId == Guid.Empty
            || String.IsNullOrWhiteSpace(spreadsheetNamedReference))
            {
                return null;
            }

            if (!defineValuesByNamedCellBySpreadsheetId.TryGetValue(spreadsheetId, out IDictionary<string, decimal>? valuesByNamedCell))
            {
                return null;
            }

            if (!valuesByNamedCell.TryGetValue(spreadsheetNamedReference, out var value))
            {
                return null;
            }

            // A found cell whose value is 0 returns 0, not null, so the caller can tell "cell
            // holds zero" apart from "no cell".
            return value;
        }
    }
}
