using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules;

/// <summary>
/// The property referencer of one kind of cost schedule (direct or overhead), so each schedule's
/// callers get the referencer over its own items.
/// </summary>
public interface ICostScheduleItemPropertyReferencer<T> : ICostScheduleItemPropertyReferencer where T : CostScheduleItemDataModel
{
}
