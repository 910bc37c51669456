/*
 * Converts a project's item notes to and from the export model. Export reads the notes aggregate
 * and copies each note field by field into an array. Import opens the aggregate for write in the
 * base class's unit of work and rebuilds each exported note, keeping its original id and its
 * created and modified stamps.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ItemNotesAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    public class ItemNoteImportExportDomainService
        : DomainServiceThatWritesAggregates, IItemNoteImportExportDomainService, IImportAndExport
    {
        private readonly IItemNotesRepository _itemNotesRepository;

        public ItemNoteImportExportDomainService(IUnitOfWork unitOfWork,
            IItemNotesRepository itemNotesRepository) : base(unitOfWork)
        {
            _itemNotesRepository = itemNotesRepository;
        }

        public ItemNotesExportModel Export(Guid projectId)
        {
            var itemNotes = _itemNotesRepository.GetForRead(projectId, true);
            // ToArray materialises the notes, so the model holds a fixed snapshot rather than a
            // lazy query over the aggregate.
            return new ItemNotesExportModel()
            {
                Notes = itemNotes.Notes
                    .Select(CreateItemNoteExportModel)
                    .ToArray()
            };
        }

        private ItemNoteExportModel CreateItemNoteExportModel(IItemNote itemNote)
        {
            return new ItemNoteExportModel()
            {
                Id = itemNote.Id,
                Title = itemNote.Title,
                Content = itemNote.Content,
                Priority = itemNote.Priority,
                Created = itemNote.Created,
                CreatedBy = itemNote.CreatedBy,
                Modified = itemNote.Modified,
                ModifiedBy = itemNote.ModifiedBy
            };
        }

        public void Import(IProjectImportContext importContext)
        {
            // The aggregate is opened for write before the null check, so it is taken even when
            // the export has no notes.
            var itemNotes = _itemNotesRepository.GetForWrite(importContext.ProjectId, UnitOfWork);

            // A null Notes array means nothing is added; an empty one simply runs the loop zero
            // times.
            if (importContext.ExportModel.ItemNotes.Notes == null)
            {
                return;
            }

            foreach (var exportModel in importContext.ExportModel.ItemNotes.Notes)
            {
                // Id is set after construction, so the imported note keeps the exported identity
                // instead of whatever the constructor assigns; authorship and timestamps are also
                // carried over rather than regenerated.
                var itemNote = new ItemNote(
                    exportModel.Title,
                    exportModel.Content,
                    exportModel.Priority,
                    exportModel.Created,
                    exportModel.CreatedBy,
                    exportModel.Modified,
                    exportModel.ModifiedBy)
                {
                    Id = exportModel.Id
                };

                itemNotes.AddItemNote(itemNote, importContext.ProjectId);
            }
        }
    }
}
