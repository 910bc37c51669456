// Stands in for Caliburn.Micro's IHandle / IHandle<TMessage>: marks a class as handling messages of a type.
// The callers implement it in two ways: with a public Handle(TMessage) method (3.x style, parts 006, 007,
// 013 and one view model of 003) and with HandleAsync(TMessage, CancellationToken) (4.x style, part 003).
// So the interface names no member; HandlerMethods finds the handling method by name and message type,
// and the Handle extension keeps the callers' handle.Handle(message) calls on IHandle<T> working.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace Caliburn.Micro
{
    public interface IHandle
    {
    }

    public interface IHandle<in TMessage> : IHandle
    {
    }

    public static class HandleExtensions
    {
        /// <summary>
        /// Hands the message to the handler's Handle method for its type (or starts its HandleAsync).
        /// </summary>
        public static void Handle<TMessage>(this IHandle<TMessage> handler, TMessage message)
        {
            if (handler == null) throw new ArgumentNullException(nameof(handler));
            var task = HandlerMethods.Invoke(handler, typeof(TMessage), message, CancellationToken.None);
            if (task.IsFaulted)
            {
                ExceptionDispatchInfo.Capture(task.Exception.InnerException).Throw();
            }
        }
    }

    internal static class HandlerMethods
    {
        private static readonly ConcurrentDictionary<Tuple<Type, Type>, MethodInfo> _methods =
            new ConcurrentDictionary<Tuple<Type, Type>, MethodInfo>();

        /// <summary>
        /// The message types the handler declares through IHandle&lt;T&gt;.
        /// </summary>
        public static Type[] HandledTypes(Type handlerType)
        {
            return handlerType.GetInterfaces()
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IHandle<>))
                .Select(i => i.GetGenericArguments()[0])
                .ToArray();
        }

        /// <summary>
        /// Calls Handle(message) or HandleAsync(message, token) for the declared message type;
        /// the task carries the outcome (a completed task for a synchronous Handle).
        /// </summary>
        public static Task Invoke(object handler, Type messageType, object message, CancellationToken cancellationToken)
        {
            var method = _methods.GetOrAdd(Tuple.Create(handler.GetType(), messageType), key => Find(key.Item1, key.Item2));
            if (method == null)
            {
                throw new MissingMethodException(
                    $"{handler.GetType().FullName} has no Handle or HandleAsync method for {messageType.FullName}.");
            }

            var parameters = method.GetParameters().Length == 2
                ? new[] { message, cancellationToken }
                : new[] { message };
            object returned;
            try
            {
                returned = method.Invoke(handler, parameters);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                var failed = new TaskCompletionSource<bool>();
                failed.SetException(ex.InnerException);
                return failed.Task;
            }

            return returned as Task ?? Task.FromResult(true);
        }

        private static MethodInfo Find(Type handlerType, Type messageType)
        {
            var methods = handlerType.GetMethods(BindingFlags.Public | BindingFlags.Instance);

            MethodInfo Best(Func<MethodInfo, bool> shape)
            {
                // The shape (name) first: Mono overflows its stack on ContainsGenericParameters of
                // some of a screen's other methods (a direct cost estimate's).
                var candidates = methods.Where(shape).Where(m => !m.ContainsGenericParameters)
                    .Where(m => m.GetParameters()[0].ParameterType.IsAssignableFrom(messageType))
                    .ToList();
                // The exact message type first, then the most derived parameter type.
                return candidates.FirstOrDefault(m => m.GetParameters()[0].ParameterType == messageType)
                       ?? candidates.OrderBy(m => Depth(m.GetParameters()[0].ParameterType)).LastOrDefault();
            }

            return Best(m => m.Name == "Handle" && m.GetParameters().Length == 1)
                   ?? Best(m => m.Name == "HandleAsync" && m.GetParameters().Length == 2
                                && m.GetParameters()[1].ParameterType == typeof(CancellationToken)
                                && typeof(Task).IsAssignableFrom(m.ReturnType));
        }

        private static int Depth(Type type)
        {
            var depth = 0;
            for (var t = type; t != null; t = t.BaseType) depth++;
            return depth;
        }
    }
}
