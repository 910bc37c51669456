/*
 * Brings back archived projects that have just been linked to a project. Nothing happens when the
 * change adds no links. Otherwise the repository reports which of the added ids are archived, and
 * only those are kept. If at least one is archived, a message naming the linking project is sent,
 * and then each archived project is rehydrated in turn through the archiving service.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ProjectArchive;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectProperties;
using Calretec.ExpertEstimation.WebServices.Project;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.LinkedProjectsChange
{
    public class RehydrateProjectIfRequired : EventHandlerBase, IHandle<LinkedProjectsChanged>
    {
        private readonly IProjectRepository _projectRepository;
        private readonly IProjectArchivingDomainService _projectArchivingDomainService;

        public RehydrateProjectIfRequired(IUnitOfWork unitOfWork,
            IProjectRepository projectRepository,
            IProjectArchivingDomainService projectArchivingDomainService) :
            base(unitOfWork)
        {
            _projectRepository = projectRepository;
            _projectArchivingDomainService = projectArchivingDomainService;
        }

        public void Handle(LinkedProjectsChanged fact)
        {
            // Removing links never needs rehydration, so only additions are looked at.
            if (fact.Added.IsNullOrEmpty())
                return;

            var checkIfProjectsAreArchivedResponse = _projectRepository.CheckIfProjectsAreArchived(new CheckIfProjectsAreArchivedRequest()
            {
                ProjectIds = fact.Added
            });

            // Only entries whose value is true are kept, and ids missing from the response count
            // as not archived. For example, Added {A, B, C} with a response {A: false, B: true, C:
            // true} gives [B, C]. ToArray makes the filtered sequence a fixed array, so the None
            // check and ForEach both use the same result.
            var anyArchivedProjectIds = checkIfProjectsAreArchivedResponse.IsArchivedByProjectId
                .Where(kvp => kvp.Value)
                .Select(kvp => kvp.Key)
                .ToArray();

            if (anyArchivedProjectIds.None())
                return;

            // The message carries the linking project's id, not the archived ids. It is sent once
            // and before any rehydration call. With [B, C] it is sent once, and then
            // RehydrateProject runs for B and then for C.
            UnitOfWork.SendMessage(new NewLinkedProjectsNeedToBeRehydratedMessage(fact.ProjectId));

            anyArchivedProjectIds.ForEach(projectId =>
            {
                _projectArchivingDomainService.RehydrateProject(new RehydrateArchivedProjectRequest()
                {
                    ProjectId = projectId
                });
            });
        }
    }
}
