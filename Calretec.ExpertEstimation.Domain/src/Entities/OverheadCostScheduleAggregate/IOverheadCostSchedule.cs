namespace Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate
{
    /// <summary>
    /// The overhead cost schedule of a project.
    /// </summary>
    public interface IOverheadCostSchedule
    {
    }
}
