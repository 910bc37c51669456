/*
 * Edits the title or content of one note in a project's note collection, loaded for writing
 * through the unit of work inherited from the base service. Both methods look up the note by id
 * and do nothing if it is absent.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class ItemNotesUpdateDomainService : DomainServiceThatWritesAggregates, IItemNotesUpdateDomainService
    {
        private readonly IItemNotesRepository _itemNotesRepository;

        public ItemNotesUpdateDomainService(
            IUnitOfWork unitOfWork,
            IItemNotesRepository itemNotesRepository)
            : base(unitOfWork)
        {
            this._itemNotesRepository = itemNotesRepository;
        }

        public void UpdateItemNoteTitle(Guid projectId, Guid noteId, string title, string updateUser)
        {
            // Passing the inherited unit of work ties this load to the same write scope the base
            // service holds.
            var itemNotes = this._itemNotesRepository.GetForWrite(projectId, this.UnitOfWork);
            var note = itemNotes.Notes.FirstOrDefault(n => n.Id == noteId);

            if (note == null)
            {
                // An unknown note id is ignored rather than reported, so callers get no sign that
                // nothing changed.
                return;
            }

            note.UpdateTitle(projectId, title, updateUser);
        }

        public void UpdateItemNoteContent(Guid projectId, Guid noteId, string content, string updateUser)
        {
            var itemNotes = this._itemNotesRepository.GetForWrite(projectId, this.UnitOfWork);
            var note = itemNotes.Notes.FirstOrDefault(n => n.Id == noteId);

            if (note == null)
            {
                return;
            }

            // Same lookup-and-skip path as the title update; only the note method called differs.
            note.UpdateContent(projectId, content, updateUser);
        }
    }
}
