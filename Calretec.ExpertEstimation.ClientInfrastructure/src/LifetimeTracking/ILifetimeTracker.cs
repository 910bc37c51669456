/*
 * Keeps a thread-safe set of lifetime references keyed only by their Id. A reference whose Id
 * changes after being added can no longer be found or removed.
 */
using System;
using System.Collections.Concurrent;


namespace Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking
{
    public interface ILifetimeTracker
    {
        void AddReference(ILifetimeReference reference);
        void RemoveReference(ILifetimeReference reference);
        bool Exists(ILifetimeReference reference);
    }

    public class LifetimeTracker : ILifetimeTracker
    {
        private readonly ConcurrentDictionary<Guid, ILifetimeReference> _references = new ConcurrentDictionary<Guid, ILifetimeReference>();

        public void AddReference(ILifetimeReference reference)
        {
            // If the Id is already present, the first reference stays and this call does nothing.
            _references.TryAdd(reference.Id, reference);
        }

        public void RemoveReference(ILifetimeReference reference)
        {
            // Removing an Id that is not present does nothing.
            _references.TryRemove(reference.Id, out reference);
        }

        public bool Exists(ILifetimeReference reference)
        {
            // Any reference object with the same Id counts as present.
            return _references.ContainsKey(reference.Id);
        }
    }
}
