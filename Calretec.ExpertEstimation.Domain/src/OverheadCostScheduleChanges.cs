using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain;

/// <summary>
///     Represents the changes made in an Overhead Cost Schedule
/// </summary>
public class OverheadCostScheduleChanges : CostScheduleChangesBase<IOverheadCostScheduleItem>
{
}
