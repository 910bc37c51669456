/*
 * Routes messages to in-process handlers by message type. Subscribe finds each closed generic
 * interface an instance implements that is assignable to IHandle, then registers the instance in a
 * Subscribers collection for that interface's type argument, held weakly and keyed by hash code.
 * Publishing looks up the collection for the static type T. The collection walks a snapshot of its
 * handlers, skips collected, not-ready and intercepted ones, and calls Handle on the UI thread,
 * the calling thread or a background task. A dispatch that finds no live handler removes the type
 * entry, and the next Subscribe recreates it.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Events;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using Serilog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker
{
    public class ClientEventBroker : IClientEventBroker
    {
        /// <summary>
        /// Shared by every Subscribers collection this broker creates, so each interceptor sees
        /// every message sent to every handler.
        /// </summary>
        private readonly IEnumerable<IMessageInterceptor> _messageInterceptors;
        /// <summary>
        /// One entry per message type. Entries are created lazily by Subscribe and removed by
        /// UnSubscribeAll, or when a dispatch finds every handler collected.
        /// </summary>
        private readonly ConcurrentDictionary<Type, Subscribers> _subscribersByEventType;
        /// <summary>
        /// Matched with Contains against a handler's namespace. Because of the trailing dot, a
        /// handler in Calretec.ExpertEstimation.Client.Views.Estimates matches, but one declared
        /// directly in Calretec.ExpertEstimation.Client.Views does not.
        /// </summary>
        private const string ViewsNamespace = "Calretec.ExpertEstimation.Client.Views.";

        public ClientEventBroker(IEnumerable<IMessageInterceptor> messageInterceptors)
        {
            _messageInterceptors = messageInterceptors;
            _subscribersByEventType = new ConcurrentDictionary<Type, Subscribers>();
        }

        /// <summary>
        /// An instance implementing IHandle&lt;A&gt; and IHandle&lt;B&gt; is added to both the A
        /// and the B collections.
        /// </summary>
        public void Subscribe(IHandle instance)
        {
            ForEachHandledEvent(instance, eventType => Subscribe(eventType, instance));
        }

        public void UnSubscribe(IHandle instance)
        {
            ForEachHandledEvent(instance, eventType => UnSubscribe(eventType, instance));
        }

        public void UnSubscribeAll()
        {
            Subscribers[] subscriberCollections;

            // Takes a snapshot of the collections first. After Clear no lookup can return them,
            // and emptying each one also stops dispatches that already hold a reference. A
            // Subscribe racing with this call may land in a fresh collection that survives.
            subscriberCollections = _subscribersByEventType.Values.ToArray();

            _subscribersByEventType.Clear();

            foreach (var subscriber in subscriberCollections)
            {
                subscriber.RemoveAllSubscribers();
            }
        }

        public void PublishServerMessage<T>(T serverMessage) where T : IMessage
        {
            // Null when nothing has subscribed to T, or when the entry was dropped after its
            // handlers were collected; publishing is then a no-op.
            var subscribers = GetSubscribersForType<T>();
            if (subscribers == null)
            {
                return;
            }

            // A false result means every handler was collected, so the type entry is dropped; a
            // later Subscribe recreates it.
            var hasSubscribers = subscribers.DispatchServerMessageToHandlers(serverMessage);
            if (!hasSubscribers)
            {
                _subscribersByEventType.TryRemove(typeof(T), out var _);
            }
        }

        public void PublishClientMessage<T>(T clientMessage) where T : IClientMessage
        {
            var subscribers = GetSubscribersForType<T>();
            if (subscribers == null)
            {
                return;
            }

            var hasSubscribers = subscribers.DispatchClientMessageToHandlers(clientMessage);
            if (!hasSubscribers)
            {
                _subscribersByEventType.TryRemove(typeof(T), out var _);
            }
        }

        /// <summary>
        /// Returns the request's IsHandled flag, not whether handlers exist, so a handler must set
        /// that flag for the caller to see true.
        /// </summary>
        public bool PublishClientRequest<T>(T clientRequest, bool raiseExceptionWhenNotHandled = true) where T : IClientRequest
        {
            var subscribers = GetSubscribersForType<T>();
            // With no collection for T and MustBeHandled set, this raises
            // InvalidOperationException. When handlers exist but none handle the request, the
            // Subscribers collection raises RequestNotHandledException instead.
            if (subscribers == null && clientRequest.MustBeHandled)
            {
                var error = new InvalidOperationException(
                    "No handlers are subscribed to the message " + typeof(T).FullName);

                if (raiseExceptionWhenNotHandled)
                {
                    throw error;
                }

                // When exceptions are suppressed, the error is only logged and the method falls
                // through to return false.
                Log.Error(error, "While publishing client request");
            }
            if (subscribers == null)
            {
                return false;
            }

            var hasSubscribers = subscribers.DispatchClientRequestToHandlers(clientRequest, raiseExceptionWhenNotHandled);
            if (!hasSubscribers)
            {
                _subscribersByEventType.TryRemove(typeof(T), out var _);
            }

            return clientRequest.IsHandled;
        }

        void Subscribe(Type eventType, IHandle instance)
        {
            // GetOrAdd may run the factory more than once under contention, but only one
            // collection is stored and returned to every caller.
            var collection = _subscribersByEventType.GetOrAdd(eventType, _ => new Subscribers(_messageInterceptors));
            collection.AddSubscriber(instance);
        }

        void UnSubscribe(Type eventType, IHandle handler)
        {
            if (_subscribersByEventType.TryGetValue(eventType, out var collection))
            {
                // Removal uses the same hash-code key that AddSubscriber used, so an instance must
                // return a stable hash code while subscribed.
                collection.RemoveSubscriber(handler.GetHashCode());
            }
        }

        /// <summary>
        /// Only constructed generic interfaces assignable to IHandle are considered, and the first
        /// type argument of each is taken as the message type. The non-generic IHandle itself is
        /// skipped.
        /// </summary>
        void ForEachHandledEvent(IHandle instance, Action<Type> callback)
        {
           
            var handlesEventsType = typeof(IHandle);

            var handledEventTypes =
                instance.GetType().GetTypeInfo().ImplementedInterfaces
                    .Where(x => x.IsConstructedGenericType && handlesEventsType.GetTypeInfo().IsAssignableFrom(x.GetTypeInfo()))
                    .ToArray();

            foreach (var handledEventType in handledEventTypes)
            {
                var eventType = handledEventType.GenericTypeArguments.First();
                callback(eventType);
            }
        }

        Subscribers GetSubscribersForType<T>()
        {
            // On a miss TryGetValue leaves the value null, which callers treat as "no
            // subscribers".
            _subscribersByEventType.TryGetValue(typeof(T), out var subscribers);
            return subscribers;
        }

        /// <summary>
        /// The handler set for one message type; it carries the broker's interceptors so dispatch
        /// can filter per handler.
        /// </summary>
        internal class Subscribers
        {
            private readonly IEnumerable<IMessageInterceptor> _messageInterceptors;
            /// <summary>
            /// Weak references let handlers be collected without unsubscribing. Because TryAdd
            /// keeps the first value for a key, a second instance with an equal hash code is not
            /// stored.
            /// </summary>
            private readonly ConcurrentDictionary<int, WeakReference<IHandle>> _subscribers = new ConcurrentDictionary<int, WeakReference<IHandle>>();

            public Subscribers(IEnumerable<IMessageInterceptor> messageInterceptors)
            {
                _messageInterceptors = messageInterceptors;
            }

            public void AddSubscriber(IHandle instance)
            {
                _subscribers.TryAdd(instance.GetHashCode(), new WeakReference<IHandle>(instance));
            }

            public void RemoveSubscriber(int hashCode)
            {
                _subscribers.TryRemove(hashCode, out var weakReference);
            }

            internal void RemoveAllSubscribers()
            {
                _subscribers.Clear();
            }

            /// <summary>
            /// Prunes lazily: a reference whose target was collected is removed here, the first
            /// time a dispatch reaches it.
            /// </summary>
            IHandle? GetTargetHandle(int instanceIndex)
            {
                if (!_subscribers.TryGetValue(instanceIndex, out var weakReference))
                {
                    return null;
                }

                if (weakReference.TryGetTarget(out var target))
                {
                    return target;
                }

                RemoveSubscriber(instanceIndex);
                return null;
            }

            public bool DispatchServerMessageToHandlers<T>(T message) where T : IMessage
            {
                Log.Debug("[CEB] - DispatchServerMessageToHandlers - {ServerMessageType} ({ServerMessageSubscriberCount} subscribers)",
                    typeof(T).Name,
                    _subscribers.Count);

                // Server messages ask for the calling thread, client messages do not, so unless
                // the UI thread is required a client message is handled on a background task.
                return DispatchMessageToHandlers(message, true);
            }

            public bool DispatchClientMessageToHandlers<T>(T message) where T : IClientMessage
            {
                Log.Debug("[CEB] - DispatchClientMessageToHandlers - {ClientMessageType} ({ClientMessageSubscriberCount} subscribers)",
                    typeof(T).Name,
                    _subscribers.Count);

                return DispatchMessageToHandlers(message);
            }

            bool DispatchMessageToHandlers<T>(T message, bool sendOnSameThread = false)
            {
                var atLeastOneSubscriber = false;

                // Dispatch iterates a snapshot, so handlers may subscribe or unsubscribe from
                // inside Handle without affecting this pass.
                var handlerList = _subscribers.ToArray();

                foreach (var handler in handlerList)
                {
                    var targetHandle = GetTargetHandle(handler.Key);
                    if (targetHandle == null)
                    {
                        continue;
                    }

                    // Counted before the readiness check and the interceptors run, so a handler
                    // not ready yet or filtered out by scope still keeps the type entry alive.
                    atLeastOneSubscriber = true;

                    // Handlers implementing IDelayMessageHandling are skipped while
                    // ReadyToHandleMessages is false; messages skipped this way are not queued for
                    // later.
                    if (!IsAcceptingMessages(targetHandle))
                    {
                        Log.Verbose("[CEB] - DispatchMessageToHandlers - {ServerMessageType} handler {TargetHandleType} currently NOT accepting messages",
                            typeof(T).Name,
                            targetHandle.GetType().Name);

                        continue;
                    }

                    // Where plus ToArray runs every interceptor for this handler, and any result
                    // other than Continue skips the handler.
                    var interceptors = _messageInterceptors
                        .Where(i => i.InspectMessage(targetHandle, message) != MessageInterceptorResult.Continue)
                        .ToArray();
                    if (interceptors.Any())
                    {
                        continue;
                    }

                    // If the cast yields null, DispatchEventToHandler throws
                    // ArgumentNullException, which ends the loop and propagates to the publisher.
                    DispatchEventToHandler(message, targetHandle as IHandle<T>, handleOnSameThread: sendOnSameThread);
                }

                return atLeastOneSubscriber;
            }

            bool IsAcceptingMessages(IHandle targetHandle)
            {
                return (targetHandle as IDelayMessageHandling)?.ReadyToHandleMessages ?? true;
            }

            /// <summary>
            /// Unlike message dispatch, requests skip the readiness check and the Any call below
            /// stops at the first rejecting interceptor. Handlers are always asked to run on the
            /// calling thread, so each one sees IsHandled as left by the previous one.
            /// </summary>
            public bool DispatchClientRequestToHandlers<T>(T request, bool raiseExceptionWhenNotHandled) where T : IClientRequest
            {
                var atLeastOneSubscriber = false;

                var subscribersSnapshot = _subscribers.ToArray();
                Log.Debug("[CEB] - DispatchClientRequestToHandlers - {ClientRequestType} ({ClientRequestSubscriberCount} subscribers)",
                    typeof(T).Name,
                    subscribersSnapshot.Length);

                foreach (var subscriber in subscribersSnapshot)
                {
                    var targetHandle = GetTargetHandle(subscriber.Key);
                    if (targetHandle == null)
                    {
                        continue;
                    }

                    atLeastOneSubscriber = true;

                    if (_messageInterceptors.Any(i => i.InspectMessage(targetHandle, request) != MessageInterceptorResult.Continue))
                    {
                        continue;
                    }

                    // Once a request that StopsOnceHandled is handled, every later handler in the
                    // snapshot is skipped, though it still counts as a live subscriber.
                    if (request.StopsOnceHandled && request.IsHandled)
                    {
                        continue;
                    }

                    DispatchEventToHandler(request, targetHandle as IHandle<T>, handleOnSameThread: true);
                }

                // Checked after all handlers have run. Without the raise flag the warning is the
                // only effect, and the caller learns the outcome from IsHandled.
                if (request.MustBeHandled && !request.IsHandled)
                {
                    Log.Warning("{TargetRequest} had no handlers respond. SubscriberInstanceCount:{SubscriberInstanceCount}, StopsOnceHandled:{StopsOnceHandled}, MustBeHandled:{MustBeHandled}, IsHandled:{IsHandled}",
                        request.GetType().FullName,
                        subscribersSnapshot.Length,
                        request.StopsOnceHandled,
                        request.MustBeHandled,
                        request.IsHandled);

                    if (request is ScopedClientRequestBase scopedRequest)
                    {
                        Log.Warning("The unhandled request is a scoped request with a Lock Scope of {ScopeId}", scopedRequest.ScopeId);
                    }

                    if (raiseExceptionWhenNotHandled)
                    {
                        throw new RequestNotHandledException("No handler responded to the message " + request.GetType().FullName);
                    }
                }

                return atLeastOneSubscriber;
            }

            /// <summary>
            /// Throws ArgumentNullException when the handle is null or its type has no namespace.
            /// The UI thread is chosen if the flag is set, the handler is a view, or its Handle
            /// method carries HandleOnMainThreadAttribute. Otherwise handleOnSameThread picks a
            /// direct call over a background task. For example, a client message to an unattributed
            /// view model outside the views namespace runs through
            /// TaskHelpers.RunAndCatchExceptions.
            /// </summary>
            public void DispatchEventToHandler<T>(T message, IHandle<T>? handle, bool handleOnMainThread = false, bool handleOnSameThread = false)
            {
                var handlerType = handle?.GetType();
                if (handlerType is null || handlerType.Namespace is null)
                {
                    throw new ArgumentNullException(nameof(handle));
                }

                var isViewHandler = handlerType.Namespace.Contains(ViewsNamespace);
                var attributedMainThread = IsHandledOnMainThread(typeof(T), handlerType);

                Log.Verbose("[CEB] - DispatchMessageToHandlers - Handling {ServerMessageType} on {TargetHandleType} ---> Main:{MainThread} ViewHandler:{IsViewHandler} MainThreadAtt:{MainThreadAtt} SameThread:{SameThread}",
                    typeof(T).Name,
                    handle.GetType().Name,
                    handleOnMainThread,
                    isViewHandler,
                    attributedMainThread,
                    handleOnSameThread);

                var toMain = handleOnMainThread || isViewHandler || attributedMainThread;
                if (toMain)
                {
                    Execute.OnUIThread(() => handle.Handle(message));
                }
                else if (handleOnSameThread)
                {
                    handle.Handle(message);
                }
                else
                {
                    TaskHelpers.RunAndCatchExceptions(() => handle.Handle(message));
                }
            }

            /// <summary>
            /// GetMethod with a name and parameter types finds only a public Handle(factType). An
            /// explicit interface implementation is not found, so this throws
            /// MissingMethodException rather than returning false.
            /// </summary>
            bool IsHandledOnMainThread(Type factType, Type handlerType)
            {
                var methodInfo = handlerType.GetMethod("Handle", new[] {factType});
                return methodInfo != null
                    ? methodInfo.IsDefined(typeof(HandleOnMainThreadAttribute))
                    : throw new MissingMethodException(
                        "No suitable Handle method was found on type " + handlerType.FullName +
                        " for message type " + factType.FullName);
            }
        }
    }
}
