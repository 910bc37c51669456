/*
 * Copies a project's note text between the note aggregate and its export model. Export reads the
 * note for the project and wraps its Content in a ProjectNoteExportModel. Import loads the same
 * aggregate for writing in the current unit of work and sets its content from the import context.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    public class ProjectNoteImportExportDomainService: DomainServiceThatWritesAggregates, IProjectNoteImportExportDomainService
    {
        private readonly IProjectNoteRepository _projectNoteRepository;
        public ProjectNoteImportExportDomainService(IUnitOfWork unitOfWork,
                                                        IProjectNoteRepository projectNoteRepository) : base(unitOfWork)
        {
            _projectNoteRepository = projectNoteRepository;
        }

        public void Import(IProjectImportContext importContext)
        {
            var projectNotes = _projectNoteRepository.GetForWrite(importContext.ProjectId, UnitOfWork);
            // The incoming text replaces the stored content; nothing is appended.
            // ExportModel.ProjectNote is read with no null check.
            projectNotes.SetContent(importContext.ExportModel.ProjectNote.Content);
        }

        public ProjectNoteExportModel Export(Guid projectId)
        {
            var projectNote = _projectNoteRepository.GetForRead(projectId, true);
            var result = new ProjectNoteExportModel
            {
                Content = projectNote.Content
            };
            return result;
        }
    }
}
