/*
 * Tracks ILifetimeReference objects: callers add and remove them and ask through Exists whether
 * one is currently held.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking
{
    public interface ILifetimeTracker
    {
        void AddReference(ILifetimeReference reference);
        void RemoveReference(ILifetimeReference reference);
        bool Exists(ILifetimeReference reference);
    }
}
