/*
 * Moves projects out of deleted folders. It collects the deleted folder ids, finds each project
 * whose metadata names one of them as its folder, and sets that project's folder to the fact's
 * NewParentId through a writable project from the repository.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenProjectFolder.GetsDeleted
{
    public class UpdateProjectsFolderReferences : EventHandlerBase, IHandle<ProjectFolderDeleted>
    {
        private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService;
        private readonly IProjectRepository _projectRepository;

        public UpdateProjectsFolderReferences(IUnitOfWork unitOfWork, IProjectScheduleQueryDomainService projectScheduleQueryDomainService, IProjectRepository projectRepository) : base(unitOfWork)
        {
            _projectScheduleQueryDomainService = projectScheduleQueryDomainService;
            _projectRepository = projectRepository;
        }

        public void Handle(ProjectFolderDeleted fact)
        {
            // A hash set makes the Contains check cheap for each project. For example, deleting
            // folders A and B moves projects in A or B but leaves a project in folder C alone.
            var foldersDeleted = fact.FoldersDeleted.Select(i => i.Id).ToHashSet();

            // Scans all the project metadata returned by the query service and keeps only the
            // projects whose FolderId is in the deleted set.
            var affectedProjects = _projectScheduleQueryDomainService.GetProjectMetaDataById()
                .Values.Where(p => foldersDeleted.Contains(p.FolderId));

            foreach (var project in affectedProjects)
            {
                // Every affected project gets the same NewParentId, including one that sat in a
                // nested deleted folder.
                _projectRepository.GetForWrite(project.Id, UnitOfWork).SetFolderId(fact.NewParentId);
            }
        }
    }
}
