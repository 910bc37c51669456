/*
 * Runs a Caliburn.Micro coroutine for a source object: the sequence of IResult steps is built from
 * a delegate, the source becomes the execution target, and when the source is IViewAware its view
 * is supplied to the context. The optional callback gets the completion arguments when the
 * coroutine finishes.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    public static class CoroutineExtensions
    {
        public static void ExecuteCoroutine<TSource>(this TSource source,
            Func<TSource, IEnumerable<IResult>> resultsFunc, Action<ResultCompletionEventArgs> callback = null)
        {
            // Binds the source into a parameterless delegate and defers to the overload below.
            source.ExecuteCoroutine(()=> resultsFunc(source), callback);
        }

        public static void ExecuteCoroutine<TSource>(this TSource source,
            Func<IEnumerable<IResult>> resultsFunc, Action<ResultCompletionEventArgs> callback = null)
        {
            // The delegate runs right away; an iterator body still executes step by step as the
            // coroutine advances.
            var results = resultsFunc();
            var view = GetViewFromSource(source);

            var context = new CoroutineExecutionContext
            {
                Target = source,
                View = view
            };

            Coroutine.BeginExecute(results.GetEnumerator(), context, (sender, e) =>
            {
                ExecuteCallbackIfRequired(callback, e);
            });
        }

        private static DependencyObject GetViewFromSource(object source)
        {
            if (source is IViewAware view)
            {
                // Throws InvalidCastException if the view returned is not a DependencyObject.
                return (DependencyObject)view.GetView();
            }

            return null;
        }

        private static void ExecuteCallbackIfRequired(Action<ResultCompletionEventArgs> callback, ResultCompletionEventArgs e)
        {
            if (callback != null)
            {
                callback(e);
            }
        }

    }
}
