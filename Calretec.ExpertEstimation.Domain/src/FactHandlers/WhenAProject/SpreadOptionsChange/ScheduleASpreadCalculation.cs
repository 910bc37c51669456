/*
 * When a project's spread options change, asks the unit of work to schedule a Spread calculation
 * for the project whose Id is carried on the fact.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.SpreadOptionsChange
{
    public class ScheduleASpreadCalculation : EventHandlerBase, IHandle<ProjectSpreadOptionsChanged>
    {
        public ScheduleASpreadCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ProjectSpreadOptionsChanged fact)
        {
            UnitOfWork.ScheduleCalculation(fact.Project.Id, ScheduledCalculationType.Spread);
        }
    }
}
