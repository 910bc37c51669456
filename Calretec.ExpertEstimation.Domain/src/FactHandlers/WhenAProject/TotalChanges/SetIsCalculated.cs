/*
 * On a project total change, loads the project's result for writing through the unit of work. It
 * marks the result calculated when the new total has a value, and not calculated when the total is
 * missing.
 */
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.TotalChanges
{
    public class SetIsCalculated : EventHandlerBase, IHandle<ProjectTotalChanged>
    {
        private readonly IProjectResultRepository _projectResultRepository;

        public SetIsCalculated(IUnitOfWork unitOfWork, IProjectResultRepository projectResultRepository)
            : base(unitOfWork)
        {
            _projectResultRepository = projectResultRepository;
        }

        public void Handle(ProjectTotalChanged fact)
        {
            // A total of 0 still has a value and sets true. Only a null total sets false.
            _projectResultRepository.GetForWrite(fact.ProjectId, UnitOfWork).SetIsCalculated(fact.ProjectTotal.HasValue);
        }
    }
}
