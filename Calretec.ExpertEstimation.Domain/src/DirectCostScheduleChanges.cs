using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain;

/// <summary>
///     Represents the changes made in a Direct Cost Schedule
/// </summary>
public class DirectCostScheduleChanges : CostScheduleChangesBase<IDirectCostScheduleItem>
{
}
