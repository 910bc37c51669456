/*
 * Reacts to a change in a project's user columns by running, for that project, the tokenised named
 * cell reference check from its base class. The constructor forwards everything it receives to the
 * base, which holds it: the repositories and update services for the direct cost and overhead cost
 * schedules and estimates, the project properties service, the named cell resolution service and
 * the project attachment repository. This class adds no state of its own.
 */
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Services;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.UserColumnsChange
{
    public class CheckManagedDefineTokenisedNameCellReferences : CheckManagedDefineTokenisedNameCellReferencesBase,
        IHandle<ProjectUserColumnsChanged>
    {
        public CheckManagedDefineTokenisedNameCellReferences(IUnitOfWork unitOfWork,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IDirectCostEstimateAggregateRepository directCostEstimateAggregateRepository,
            IDirectCostScheduleItemUpdateDomainService directCostScheduleItemUpdateDomainService,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IOverheadCostEstimateAggregateRepository overheadCostEstimateAggregateRepository,
            IOverheadCostScheduleItemUpdateDomainService overheadCostScheduleItemUpdateDomainService,
            IProjectPropertiesDomainService projectPropertiesDomainService,
            ITokenisedNameCellResolutionService namedCellResolutionService,
            IProjectAttachmentRepository projectAttachmentRepository)
            : base(unitOfWork, directCostScheduleRepository, directCostEstimateAggregateRepository,
                directCostScheduleItemUpdateDomainService, overheadCostScheduleRepository,
                overheadCostEstimateAggregateRepository, overheadCostScheduleItemUpdateDomainService,
                projectPropertiesDomainService, namedCellResolutionService, projectAttachmentRepository)
        {
        }

        public void Handle(ProjectUserColumnsChanged fact)
        {
            // Both flags are passed as true for every user column change. What they turn on is set
            // by the base method's parameters, not here.
            CheckAllTokenisedNamedCellReferences(fact.ProjectId, true, true);
        }
    }
}
