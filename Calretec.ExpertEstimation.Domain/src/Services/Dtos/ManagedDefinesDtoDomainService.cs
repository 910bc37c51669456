/*
 * Converts managed defines into DTOs and attaches the value of the spreadsheet named cell each one
 * refers to. Attachments are read once per call, but each define searches the attachment list and
 * then its cells one by one. Building the DTO itself is handed to
 * ManagedDefineTranslation.ToDtoWithSpreadsheetValue.
 */
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class ManagedDefinesDtoDomainService : DomainService, IManagedDefinesDtoDomainService
    {
        private readonly IProjectAttachmentRepository _attachmentRepository;

        public ManagedDefinesDtoDomainService
        (
            IProjectAttachmentRepository attachmentRepository
        )
        {
            _attachmentRepository = attachmentRepository;
        }

        /// <summary>
        /// An empty define list short-circuits, so the attachment repository is not read.
        /// </summary>
        public ManagedDefineListDto CreateDefinesListDto(Guid projectId, IManagedDefines defines)
        {
            return new ManagedDefineListDto
            {
                ManagedDefines = defines.Defines.IsNullOrEmpty() ? [] : ToManagedDefineDtos(projectId, defines.Defines).ToList()
            };
        }

        public IEnumerable<ManagedDefineDto> ToManagedDefineDtos(Guid projectId, IEnumerable<IManagedDefine> defines)
        {
            // This read happens even when defines is null, because the null check comes later.
            var projectAttachments = _attachmentRepository.GetForRead(projectId);

            var managedDefineDtos = defines?.Select
            (
                define =>
                {
                    // SingleOrDefault throws if two attachments share the define's spreadsheet id.
                    // It gives null when none matches.
                    var projectAttachment = projectAttachments.Items
                        .SingleOrDefault<IProjectAttachment>(i => i.Id == define.SpreadsheetId);

                    // The value stays null when the attachment or the named cell is missing. Two
                    // cells with the same name make SingleOrDefault throw.
                    var spreadsheetValue = projectAttachment?.NamedCellDefineList.Items
                        .SingleOrDefault<NamedCellDefine>
                        (
                            item => item.Name == define.SpreadsheetNamedReference
                        )?.Value;

                    return ManagedDefineTranslation.ToDtoWithSpreadsheetValue(define, spreadsheetValue);
                }
            ).ToArray();

            // A null defines argument ends up here as an empty result.
            return managedDefineDtos ?? [];
        }
    }
}
