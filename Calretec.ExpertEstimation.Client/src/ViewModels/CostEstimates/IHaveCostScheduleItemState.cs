/*
 * Exposes a read-write cost schedule item state that may be null.
 */
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;

public interface IHaveCostScheduleItemState
{
  CostScheduleItemState? CostScheduleItemState { get; set; }
}
