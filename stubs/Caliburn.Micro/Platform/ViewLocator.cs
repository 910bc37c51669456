// Stands in for Caliburn.Micro's ViewLocator: finds the view for a view model by naming convention
// (Some.ViewModels.OrderViewModel -> Some.Views.OrderView, a context inserted before the final "View":
// OrderEditView), looking in the model's assembly and the bootstrapper's assemblies; makes the view through
// the bootstrapper's container (GetAllInstances of the view type) or its default constructor; and reuses the
// view an IViewAware model already has for the context when that view is free.
// LocateTypeForModelType is a settable strategy, as the callers replace it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Caliburn.Micro
{
    public static class ViewLocator
    {
        /// <summary>The view type for a model type, display location and context (null when none is found).</summary>
        public static Func<Type, DependencyObject, object, Type> LocateTypeForModelType = LocateTypeByConvention;

        /// <summary>A new view for a model type (a message text when no view type is found).</summary>
        internal static Func<Type, DependencyObject, object, UIElement> LocateForModelType = (modelType, displayLocation, context) =>
        {
            var viewType = LocateTypeForModelType(modelType, displayLocation, context);
            if (viewType == null)
            {
                return new TextBlock { Text = $"Cannot find view for {modelType}." };
            }

            return GetOrCreateViewType(viewType);
        };

        /// <summary>The view for a model: the one it already has for the context when free, else a new one.</summary>
        internal static Func<object, DependencyObject, object, UIElement> LocateForModel = (model, displayLocation, context) =>
        {
            if (model is IViewAware viewAware && viewAware.GetView(context) is UIElement existing)
            {
                var parent = (existing as FrameworkElement)?.Parent;
                if (parent == null || ReferenceEquals(parent, displayLocation))
                {
                    return existing;
                }
            }

            return LocateForModelType(model.GetType(), displayLocation, context);
        };

        private static UIElement GetOrCreateViewType(Type viewType)
        {
            var view = Services.GetAllInstances(viewType)?.FirstOrDefault() as UIElement
                       ?? (UIElement)Activator.CreateInstance(viewType);
            return view;
        }

        private static Type LocateTypeByConvention(Type modelType, DependencyObject displayLocation, object context)
        {
            if (modelType == null) throw new ArgumentNullException(nameof(modelType));

            foreach (var name in CandidateViewNames(modelType.FullName, context as string))
            {
                foreach (var assembly in AssemblySource.With(modelType.Assembly))
                {
                    var viewType = assembly.GetType(name, false);
                    if (viewType != null && typeof(UIElement).IsAssignableFrom(viewType) && !viewType.IsAbstract)
                    {
                        return viewType;
                    }
                }
            }

            return null;
        }

        /// <summary>X.ViewModels.OrderViewModel gives X.Views.OrderView, then X.ViewModels.OrderView.</summary>
        internal static IEnumerable<string> CandidateViewNames(string modelName, string context)
        {
            if (modelName == null || !modelName.EndsWith("ViewModel", StringComparison.Ordinal))
            {
                yield break;
            }

            var viewName = modelName.Substring(0, modelName.Length - "ViewModel".Length) + (context ?? string.Empty) + "View";
            var inViews = viewName.Replace(".ViewModels.", ".Views.");
            yield return inViews;
            if (inViews != viewName)
            {
                yield return viewName;
            }
        }
    }

    /// <summary>The assemblies views are looked for in (the bootstrapper's SelectAssemblies).</summary>
    internal static class AssemblySource
    {
        private static readonly List<Assembly> _assemblies = new List<Assembly>();

        public static void Add(IEnumerable<Assembly> assemblies)
        {
            lock (_assemblies)
            {
                foreach (var assembly in assemblies.Where(a => a != null && !_assemblies.Contains(a)))
                {
                    _assemblies.Add(assembly);
                }
            }
        }

        public static IEnumerable<Assembly> With(Assembly first)
        {
            lock (_assemblies)
            {
                return new[] { first }.Concat(_assemblies.Where(a => a != first)).ToList();
            }
        }
    }
}
