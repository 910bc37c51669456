// Stands in for Caliburn.Micro's IEventAggregator / EventAggregator: subscribers that implement IHandle<T>
// get each published message whose type fits a T, through their Handle or HandleAsync method.
// Subscribers are held weakly, so a dropped view model stops receiving without unsubscribing.
// A subscriber may be called through a marshal of its own (SubscribeOnPublishedThread: on the publishing
// thread); the publisher sends the whole delivery through its marshal (Publish / PublishOnUIThreadAsync: the UI
// thread, PublishOnCurrentThreadAsync: the calling thread).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Caliburn.Micro
{
    public interface IEventAggregator
    {
        /// <summary>
        /// Subscribes the instance; each of its handler calls is passed through the marshal (null: called directly).
        /// </summary>
        void Subscribe(object subscriber, Func<Func<Task>, Task> marshal);

        void Unsubscribe(object subscriber);

        /// <summary>
        /// Publishes the message, the whole delivery run through the marshal (e.g. onto the UI thread).
        /// </summary>
        Task PublishAsync(object message, Func<Func<Task>, Task> marshal, CancellationToken cancellationToken = default(CancellationToken));
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public virtual void Subscribe(object subscriber, Func<Func<Task>, Task> marshal)
        {
            if (subscriber == null) throw new ArgumentNullException(nameof(subscriber));
            lock (_subscriptions)
            {
                if (_subscriptions.Any(s => s.Matches(subscriber)))
                {
                    return;
                }

                _subscriptions.Add(new Subscription(subscriber, marshal));
            }
        }

        public virtual void Unsubscribe(object subscriber)
        {
            if (subscriber == null) throw new ArgumentNullException(nameof(subscriber));
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => s.Matches(subscriber) || !s.IsAlive);
            }
        }

        public virtual Task PublishAsync(object message, Func<Func<Task>, Task> marshal, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (message == null) throw new ArgumentNullException(nameof(message));
            if (marshal == null) throw new ArgumentNullException(nameof(marshal));

            Subscription[] current;
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => !s.IsAlive);
                current = _subscriptions.ToArray();
            }

            var messageType = message.GetType();
            return marshal(async () =>
            {
                foreach (var subscription in current)
                {
                    await subscription.DeliverAsync(message, messageType, cancellationToken);
                }
            });
        }

        private sealed class Subscription
        {
            private readonly WeakReference _subscriber;
            private readonly Func<Func<Task>, Task> _marshal;
            private readonly Type[] _handledTypes;

            public Subscription(object subscriber, Func<Func<Task>, Task> marshal)
            {
                _subscriber = new WeakReference(subscriber);
                _marshal = marshal;
                _handledTypes = HandlerMethods.HandledTypes(subscriber.GetType());
            }

            public bool IsAlive => _subscriber.Target != null;

            public bool Matches(object instance) => ReferenceEquals(_subscriber.Target, instance);

            public async Task DeliverAsync(object message, Type messageType, CancellationToken cancellationToken)
            {
                var target = _subscriber.Target;
                if (target == null)
                {
                    return;
                }

                foreach (var handledType in _handledTypes.Where(t => t.IsAssignableFrom(messageType)))
                {
                    var type = handledType;
                    Func<Task> call = () => HandlerMethods.Invoke(target, type, message, cancellationToken);
                    await (_marshal == null ? call() : _marshal(call));
                }
            }
        }
    }

    /// <summary>
    /// The subscribing and publishing shapes the callers use.
    /// </summary>
    public static class EventAggregatorExtensions
    {
        public static void SubscribeOnPublishedThread(this IEventAggregator eventAggregator, object subscriber)
        {
            eventAggregator.Subscribe(subscriber, work => work());
        }

        /// <summary>
        /// Delivers the message on the UI thread and returns when every handler has run (a
        /// HandleAsync handler is started, not awaited).
        /// </summary>
        public static void Publish(this IEventAggregator eventAggregator, object message)
        {
            Task delivery = null;
            Execute.OnUIThread(() => delivery = eventAggregator.PublishAsync(message, work => work()));
            Observe(delivery);
        }

        public static Task PublishOnCurrentThreadAsync(this IEventAggregator eventAggregator, object message, CancellationToken cancellationToken = default(CancellationToken))
        {
            return eventAggregator.PublishAsync(message, work => work(), cancellationToken);
        }

        public static Task PublishOnUIThreadAsync(this IEventAggregator eventAggregator, object message, CancellationToken cancellationToken = default(CancellationToken))
        {
            return eventAggregator.PublishAsync(message, work => Execute.OnUIThreadAsync(work), cancellationToken);
        }

        private static void Observe(Task delivery)
        {
            if (delivery == null) return;
            if (delivery.IsFaulted)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(delivery.Exception.InnerException).Throw();
            }

            delivery.ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
