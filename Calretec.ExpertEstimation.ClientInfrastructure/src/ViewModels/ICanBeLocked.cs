/*
 * Lockable item that reports who holds the lock and lets that name be set.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

public interface ICanBeLocked : IHaveLockStatus
{
    string LockedBy { get; }
    void SetLockedBy(string lockedBy);
}
