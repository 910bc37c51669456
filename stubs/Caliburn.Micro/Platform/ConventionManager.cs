// Stands in for Caliburn.Micro's ConventionManager and ElementConvention: the element conventions an
// application adds (AddElementConvention) for controls that are not WPF's own, such as a third-party
// library's editors and grids. The binder finds an element's convention by its type or nearest base
// type, before its WPF base's own convention (those stay in the stand-in's ViewModelBinder), and the
// convention binds its property to the view model's member of the element's name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Data;

namespace Caliburn.Micro
{
    public class ElementConvention
    {
        public Func<DependencyObject, DependencyProperty> GetBindableProperty;

        /// <summary>
        /// Binds the element to the view model's member at the path; false when nothing was bound.
        /// </summary>
        public Func<Type, string, PropertyInfo, FrameworkElement, ElementConvention, bool> ApplyBinding =
            (viewModelType, path, property, element, convention) =>
                ConventionManager.SetBindingWithoutBindingOverwrite(viewModelType, path, property, element, convention, convention.GetBindableProperty(element));
    }

    public static class ConventionManager
    {
        private static readonly Dictionary<Type, ElementConvention> ElementConventions = new Dictionary<Type, ElementConvention>();

        /// <summary>
        /// Binds a named element of type T through bindableProperty. The stand-in runs actions of
        /// buttons only, so the action parameter property and event are not kept.
        /// </summary>
        public static ElementConvention AddElementConvention<T>(DependencyProperty bindableProperty, string parameterProperty, string eventName)
        {
            return ElementConventions[typeof(T)] = new ElementConvention { GetBindableProperty = element => bindableProperty };
        }

        /// <summary>
        /// The added convention of the type or its nearest base type that is not one of WPF's own
        /// (whose conventions the binder holds), or null.
        /// </summary>
        internal static ElementConvention GetAddedConvention(Type elementType)
        {
            for (var type = elementType; type != null && type.Assembly != typeof(FrameworkElement).Assembly; type = type.BaseType)
            {
                if (ElementConventions.TryGetValue(type, out var convention))
                {
                    return convention;
                }
            }

            return null;
        }

        public static bool HasBinding(FrameworkElement element, DependencyProperty property) =>
            BindingOperations.GetBindingBase(element, property) != null;

        public static bool SetBindingWithoutBindingOverwrite(Type viewModelType, string path, PropertyInfo property,
            FrameworkElement element, ElementConvention convention, DependencyProperty bindableProperty)
        {
            if (bindableProperty == null || HasBinding(element, bindableProperty))
            {
                return false;
            }

            SetBinding(element, path, property, bindableProperty);
            return true;
        }

        public static bool SetBindingWithoutBindingOrValueOverwrite(Type viewModelType, string path, PropertyInfo property,
            FrameworkElement element, ElementConvention convention, DependencyProperty bindableProperty)
        {
            if (bindableProperty == null || HasBinding(element, bindableProperty) || element.GetValue(bindableProperty) != null)
            {
                return false;
            }

            SetBinding(element, path, property, bindableProperty);
            return true;
        }

        /// <summary>
        /// Binds the selector's selected-item property (two-way) to the first of ActiveX, SelectedX and
        /// CurrentX that the view model has, X the path's last name made singular.
        /// </summary>
        public static Action<FrameworkElement, DependencyProperty, Type, string> ConfigureSelectedItem =
            (selector, selectedItemProperty, viewModelType, path) =>
            {
                if (HasBinding(selector, selectedItemProperty))
                {
                    return;
                }

                var baseName = path.Substring(path.LastIndexOf('.') + 1);
                var singular = baseName.EndsWith("ies", StringComparison.Ordinal) ? baseName.Substring(0, baseName.Length - 3) + "y" : baseName.TrimEnd('s');
                var selected = new[] { "Active", "Selected", "Current" }.Select(prefix => prefix + singular)
                    .FirstOrDefault(name => viewModelType.GetProperty(name, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance) != null);
                if (selected != null)
                {
                    BindingOperations.SetBinding(selector, selectedItemProperty, new Binding(path.Replace(baseName, selected)) { Mode = BindingMode.TwoWay });
                }
            };

        /// <summary>
        /// A binding to the path, two-way when the view model's property has a public setter; a bool
        /// bound to Visibility goes through a BooleanToVisibilityConverter.
        /// </summary>
        internal static void SetBinding(FrameworkElement element, string path, PropertyInfo property, DependencyProperty bindableProperty)
        {
            var binding = new Binding(path)
            {
                Mode = property.CanWrite && property.GetSetMethod() != null ? BindingMode.TwoWay : BindingMode.OneWay
            };
            if (bindableProperty == UIElement.VisibilityProperty && typeof(bool).IsAssignableFrom(property.PropertyType))
            {
                binding.Converter = new System.Windows.Controls.BooleanToVisibilityConverter();
            }

            BindingOperations.SetBinding(element, bindableProperty, binding);
        }
    }
}
