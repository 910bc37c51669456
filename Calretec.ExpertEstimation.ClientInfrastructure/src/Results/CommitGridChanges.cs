/*
 * Commits the pending cell edit of the first GridControl that UIHelper.FindVisualChild finds in
 * the coroutine's view. The coroutine is cancelled when the edit cannot be committed.
 */
using System.Windows;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Results
{
    public class CommitGridChanges : ResultBase
    {
        public static CommitGridChanges Now()
        {
            return new CommitGridChanges();
        }

        public override ResultCompletionEventArgs ExecuteAction(CoroutineExecutionContext context)
        {
            var result = new ResultCompletionEventArgs();
            // With no view, a view that is not a DependencyObject, or no grid found, the step
            // completes without cancelling.
            if (!(context.View is DependencyObject view))
                return result;

            var grid = UIHelper.FindVisualChild<GridControl>(view);
            if (grid != null)
            {
                result.WasCancelled = !grid.View.CommitEditing();
            }

            return result;
        }
    }
}
