/*
 * Pairs an array of daily code flow results with a flag that shows a calculation is running.
 */
namespace Calretec.ExpertEstimation.Interfaces.CodeFlow
{
    public interface ICodeFlowModel
    {
        ICodeFlowDailyResultDataModel[] Results { get; set; }

        bool IsCalculating { get; set; }
    }
}
