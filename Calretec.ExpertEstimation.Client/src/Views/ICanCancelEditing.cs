/*
 * Lets a view abandon an edit in progress through one method, CancelEditing.
 */
namespace Calretec.ExpertEstimation.Client.Views
{
    public interface ICanCancelEditing
    {
        void CancelEditing();
    }
}
