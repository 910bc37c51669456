namespace Calretec.ExpertEstimation.Client.Features.Locking.Behaviours
{
    /// <summary>
    /// The lock behaviour of a single-instance screen (to-do list, notes): it locks the screen's
    /// record while the screen is edited.
    /// </summary>
    public interface IViewModelLockBehaviour : ILockBehaviour
    {
    }
}
