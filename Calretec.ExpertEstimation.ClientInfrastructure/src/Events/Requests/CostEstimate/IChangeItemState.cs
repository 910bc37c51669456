namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

/// <summary>
/// A state the parent of a cost estimate (schedule item or group resource) moves to when the
/// estimate is saved.
/// </summary>
public interface IChangeItemState
{
}
