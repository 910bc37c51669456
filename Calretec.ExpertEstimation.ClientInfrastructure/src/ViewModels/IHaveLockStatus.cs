/*
 * Reports a lock flag; the property is get-only, so changes go through SetIsLocked.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    public interface IHaveLockStatus
    {
        bool IsLocked { get; }
        void SetIsLocked(bool isLocked);
    }
}
