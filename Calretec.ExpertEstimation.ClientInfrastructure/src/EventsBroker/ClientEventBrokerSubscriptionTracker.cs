/*
 * Groups broker subscriptions by Autofac lifetime scope so every handler subscribed under a scope
 * can be unsubscribed together when that scope ends. Each call subscribes through the broker, then
 * records the instance weakly under its scope. One lock serializes tracking, scope ending and
 * untracking, so the per-scope map cannot change between lookup and update. Ending a scope also
 * removes, from every scope, handlers whose type is the view Caliburn locates for a
 * properties-pane view model being unsubscribed.
 */
using Autofac;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker
{
    public class ClientEventBrokerSubscriptionTracker : IClientEventBrokerSubscriptionTracker
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly ConcurrentDictionary<ILifetimeScope, Subscriptions> _instances;
        /// <summary>
        /// Guards the check-then-add on _instances and every change to the Subscriptions it holds.
        /// </summary>
        private readonly object _updateLock = new object();

        public ClientEventBrokerSubscriptionTracker(IClientEventBroker clientEventBroker)
        {
            _clientEventBroker = clientEventBroker;
            _instances = new ConcurrentDictionary<ILifetimeScope, Subscriptions>();
        }

        public void SubscribeAndTrack(ILifetimeScope scope, IHandle instance)
        {
            // Broker subscription happens before and outside the lock; only the tracking
            // bookkeeping is serialized.
            _clientEventBroker.Subscribe(instance);

            lock (_updateLock)
            {
                if (!_instances.TryGetValue(scope, out var subscriptions))
                {
                    subscriptions = new Subscriptions();
                    // Every add and remove on _instances happens under the lock, so this add
                    // cannot lose to another thread.
                    _instances.TryAdd(scope, subscriptions);
                }

                subscriptions.AddSubscription(instance);
            }
        }

        public void SubscribeAndTrack(ILifetimeScope scope, IHandle[] instances)
        {
            instances.ForEach(instance => _clientEventBroker.Subscribe(instance));

            lock (_updateLock)
            {
                if (!_instances.TryGetValue(scope, out var subscriptions))
                {
                    subscriptions = new Subscriptions();
                    _instances.TryAdd(scope, subscriptions);
                }

                instances.ForEach(instance => subscriptions.AddSubscription(instance));
            }
        }

        public void EndScope(ILifetimeScope scope)
        {
            lock (_updateLock)
            {
                if (!_instances.TryGetValue(scope, out var instanceList))
                {
                    return;
                }

                // Null entries are skipped. Unsubscribing is done per instance before the scope's
                // record is cleared, so each live handler leaves the broker.
                foreach (var subInstance in instanceList.HandlerInstances())
                {
                    if (subInstance == null)
                    {
                        continue;
                    }

                    _clientEventBroker.UnSubscribe(subInstance);
                    UnsubscribeAssociatedViews(subInstance);
                }

                instanceList.RemoveAllSubscriptions();

                _instances.TryRemove(scope, out var _);
            }
        }

        public void UnsubscribeAndUntrack(ILifetimeScope scope, IHandle handle) => UnsubscribeAndUntrack(scope, new[] { handle });

        /// <summary>
        /// Does nothing when the scope is untracked. Otherwise every non-null handle is
        /// unsubscribed from the broker, even one recorded under another scope, but is removed only
        /// from this scope's record.
        /// </summary>
        public void UnsubscribeAndUntrack(ILifetimeScope scope, IHandle[] handles)
        {
            lock (_updateLock)
            {
                if (!_instances.TryGetValue(scope, out var instanceList))
                {
                    return;
                }

                foreach (var handle in handles)
                {
                    if (handle == null)
                    {
                        continue;
                    }

                    _clientEventBroker.UnSubscribe(handle);
                    instanceList.RemoveSubscription(handle.GetHashCode());
                }
            }
        }

        /// <summary>
        /// Runs under the lock taken by EndScope and searches every tracked scope, including the
        /// one ending, for instances of the located view type.
        /// </summary>
        private void UnsubscribeAssociatedViews(IHandle instance)
        {
            if (!(instance is IPropertiesPaneViewModel))
                return;

            // The view type is found through Caliburn's naming convention and compared by calvetro
            // type.
            var propertiesViewType = ViewLocator.LocateTypeForModelType(instance.GetType(), null, null);

            foreach (var subscriptionCollection in _instances.Values)
            {
                foreach (var subInstance in subscriptionCollection.HandlerInstances().Where(h => h.GetType() == propertiesViewType))
                {
                    _clientEventBroker.UnSubscribe(subInstance);
                    subscriptionCollection.RemoveSubscription(subInstance.GetHashCode());
                }
            }
        }

        /// <summary>
        /// The per-scope record, mirroring the broker's pattern: weak references keyed by hash
        /// code, pruned when a collected target is looked up.
        /// </summary>
        internal class Subscriptions
        {
            readonly ConcurrentDictionary<int, WeakReference<IHandle>> _subscriptions = new ConcurrentDictionary<int, WeakReference<IHandle>>();

            public void AddSubscription(IHandle instance)
            {
                _subscriptions.TryAdd(instance.GetHashCode(), new WeakReference<IHandle>(instance));
            }

            public IEnumerable<IHandle?> HandlerInstances()
            {
                return _subscriptions.Keys.SelectWhere(GetTargetHandle);
            }

            public void RemoveSubscription(int hashCode)
            {
                _subscriptions.TryRemove(hashCode, out var _);
            }

            internal void RemoveAllSubscriptions()
            {
                _subscriptions.Clear();
            }

            /// <summary>
            /// A collected target is removed on lookup and reported as null.
            /// </summary>
            private IHandle? GetTargetHandle(int instanceIndex)
            {
                if (!_subscriptions.TryGetValue(instanceIndex, out var weakReference))
                {
                    return null;
                }

                if (weakReference.TryGetTarget(out var target))
                {
                    return target;
                }

                RemoveSubscription(instanceIndex);
                return null;
            }
        }
    }
}
