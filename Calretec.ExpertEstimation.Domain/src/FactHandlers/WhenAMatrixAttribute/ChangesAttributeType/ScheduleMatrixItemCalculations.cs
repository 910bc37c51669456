/*
 * Reacts to an attribute type change by asking the unit of work to schedule a matrix item
 * calculation for the matrix named in the fact.
 */
using Calretec.ExpertEstimation.Domain.Facts.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixAttribute.ChangesAttributeType {
  public class ScheduleMatrixItemCalculations : EventHandlerBase,
                                                IHandle<MatrixAttributeTypeChanged>,
                                                IHandleFacts {
    public ScheduleMatrixItemCalculations(IUnitOfWork unitOfWork) : base(unitOfWork) { }


    public void Handle(MatrixAttributeTypeChanged fact) {
      // Only the matrix id is passed here, with no list of item ids, unlike the quantity handler,
      // which narrows the request to selected items.
      this.UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.MatrixItems, fact.MatrixId);
    }
  }
}
