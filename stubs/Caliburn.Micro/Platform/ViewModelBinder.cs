// Stands in for Caliburn.Micro's ViewModelBinder and its x:Name conventions: the view gets the view model
// as DataContext; each named element of the view (x:Name, found through the logical tree, not entering
// nested user controls) is bound to the view model member of the same name, unless the element already
// binds that property:
//   buttons -> Click calls the same-named method (no parameters); a CanX property guards IsEnabled;
//              a method returning IResult steps runs them as a coroutine; a same-named ICommand is bound;
//   check boxes, radio and toggle buttons -> IsChecked (two-way) to the same-named property;
//   text boxes -> Text (two-way, as typed); text blocks -> Text;
//   selectors -> ItemsSource, and SelectedItem (two-way) to ActiveX / SelectedX / CurrentX (X the name
//              made singular); tab-like selectors show the selected view model's view and its DisplayName;
//   other items controls -> ItemsSource (items that are view models are shown through their views);
//   nested user controls -> Visibility (a bool through a BooleanToVisibilityConverter), not DataContext;
//   content controls -> the view model held by the property is shown through its view (View.Model),
//              a plain value is shown as content;
//   progress bars and sliders -> Value;
//   other elements -> Visibility, as nested user controls.
// An element whose type (or a base type below WPF's own) has a convention the application added
// (ConventionManager.AddElementConvention, e.g. for third-party grids and editors) is bound by that instead.
// Then the view is attached to an IViewAware view model, which hears when the view has loaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace Caliburn.Micro
{
    internal static class ViewModelBinder
    {
        public static void Bind(object viewModel, DependencyObject view, object context)
        {
            if (viewModel == null || view == null)
            {
                return;
            }

            if (view is FrameworkElement element)
            {
                if (!ReferenceEquals(element.DataContext, viewModel))
                {
                    element.DataContext = viewModel;
                }

                ApplyConventions(viewModel, element);
                if (viewModel is ViewAware viewAwareModel)
                {
                    NotifyWhenLoaded(viewAwareModel, element);
                }
            }

            if (viewModel is IViewAware viewAware)
            {
                viewAware.AttachView(view, context);
            }
        }

        private static void NotifyWhenLoaded(ViewAware viewModel, FrameworkElement view)
        {
            if (view.IsLoaded)
            {
                viewModel.RaiseViewLoaded(view);
                return;
            }

            RoutedEventHandler onLoaded = null;
            onLoaded = (sender, e) =>
            {
                view.Loaded -= onLoaded;
                viewModel.RaiseViewLoaded(view);
            };
            view.Loaded += onLoaded;
        }

        private static void ApplyConventions(object viewModel, FrameworkElement view)
        {
            var modelType = viewModel.GetType();
            foreach (var element in NamedElements(view))
            {
                var property = FindProperty(modelType, element.Name);
                var method = FindMethod(modelType, element.Name);
                if (property == null && method == null)
                {
                    continue;
                }

                var added = property == null ? null : ConventionManager.GetAddedConvention(element.GetType());
                if (added != null)
                {
                    added.ApplyBinding(modelType, element.Name, property, element, added);
                    continue;
                }

                switch (element)
                {
                    case ToggleButton toggle when property != null:
                        BindIfFree(toggle, ToggleButton.IsCheckedProperty, element.Name, BindingMode.TwoWay);
                        break;
                    case ButtonBase button when method != null:
                        AttachMethod(viewModel, view, button, method);
                        break;
                    case ButtonBase button when property != null && typeof(ICommand).IsAssignableFrom(property.PropertyType):
                        BindIfFree(button, ButtonBase.CommandProperty, element.Name, BindingMode.OneWay);
                        break;
                    case ButtonBase _:
                        break;
                    case TextBox textBox when property != null:
                        BindIfFree(textBox, TextBox.TextProperty, element.Name, BindingMode.TwoWay, UpdateSourceTrigger.PropertyChanged);
                        break;
                    case TextBlock textBlock when property != null:
                        BindIfFree(textBlock, TextBlock.TextProperty, element.Name, BindingMode.OneWay);
                        break;
                    case Selector selector when property != null:
                        BindSelector(selector, property, modelType);
                        break;
                    case ItemsControl itemsControl when property != null:
                        BindItems(itemsControl, property);
                        break;
                    case UserControl userControl when property != null:
                        ConventionManager.SetBindingWithoutBindingOverwrite(modelType, element.Name, property, userControl, null, UIElement.VisibilityProperty);
                        break;
                    case ContentControl content when property != null:
                        BindContent(content, property);
                        break;
                    case RangeBase range when property != null:
                        BindIfFree(range, RangeBase.ValueProperty, element.Name,
                            range is ProgressBar ? BindingMode.OneWay : BindingMode.TwoWay);
                        break;
                    case FrameworkElement _ when property != null:
                        ConventionManager.SetBindingWithoutBindingOverwrite(modelType, element.Name, property, element, null, UIElement.VisibilityProperty);
                        break;
                }
            }
        }

        private static void BindSelector(Selector selector, PropertyInfo property, Type modelType)
        {
            BindItems(selector, property);

            var selectedProperty = SelectedItemProperty(modelType, property.Name);
            if (selectedProperty != null)
            {
                BindIfFree(selector, Selector.SelectedItemProperty, selectedProperty.Name,
                    selectedProperty.CanWrite ? BindingMode.TwoWay : BindingMode.OneWay);
            }

            ShowSelectedModelAsContent(selector, property);
        }

        /// <summary>
        /// Tab-like controls (a ContentTemplate property) show the selected view model through its view, with
        /// its DisplayName as header.
        /// </summary>
        private static void ShowSelectedModelAsContent(Control control, PropertyInfo property)
        {
            var contentTemplate = FindDependencyProperty(control, "ContentTemplate");
            if (contentTemplate == null || control.ReadLocalValue(contentTemplate) != DependencyProperty.UnsetValue
                || !ShowsViewModels(property.PropertyType))
            {
                return;
            }

            control.SetValue(contentTemplate, ModelTemplate());
            var itemTemplate = FindDependencyProperty(control, "ItemTemplate");
            var displayMemberPath = FindDependencyProperty(control, "DisplayMemberPath");
            if (displayMemberPath != null && (itemTemplate == null || control.GetValue(itemTemplate) == null)
                && string.IsNullOrEmpty(control.GetValue(displayMemberPath) as string))
            {
                control.SetValue(displayMemberPath, nameof(IHaveDisplayName.DisplayName));
            }
        }

        /// <summary>The dependency property the element's type (or a base) declares under the name.</summary>
        private static DependencyProperty FindDependencyProperty(DependencyObject element, string name)
        {
            var field = element.GetType().GetField(name + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            return field?.GetValue(null) as DependencyProperty;
        }

        /// <summary>ActiveX, SelectedX or CurrentX, X the collection property's name made singular.</summary>
        private static PropertyInfo SelectedItemProperty(Type modelType, string collectionName)
        {
            var singular = Singular(collectionName);
            return new[] { "Active" + singular, "Selected" + singular, "Current" + singular }
                .Select(name => FindProperty(modelType, name))
                .FirstOrDefault(p => p != null);
        }

        private static void BindItems(ItemsControl itemsControl, PropertyInfo property)
        {
            BindIfFree(itemsControl, ItemsControl.ItemsSourceProperty, property.Name, BindingMode.OneWay);
            if (itemsControl.ItemTemplate == null && itemsControl.ItemTemplateSelector == null
                && string.IsNullOrEmpty(itemsControl.DisplayMemberPath)
                && !(itemsControl is Selector && FindDependencyProperty(itemsControl, "ContentTemplate") != null)
                && ShowsViewModels(property.PropertyType))
            {
                itemsControl.ItemTemplate = ModelTemplate();
            }
        }

        private static void BindContent(ContentControl content, PropertyInfo property)
        {
            if (IsPlainValue(property.PropertyType))
            {
                BindIfFree(content, ContentControl.ContentProperty, property.Name, BindingMode.OneWay);
                return;
            }

            BindIfFree(content, View.ModelProperty, property.Name, BindingMode.OneWay);
        }

        private static void AttachMethod(object viewModel, FrameworkElement view, ButtonBase button, MethodInfo method)
        {
            var guard = FindProperty(viewModel.GetType(), "Can" + method.Name);
            if (guard != null && guard.PropertyType == typeof(bool))
            {
                BindIfFree(button, UIElement.IsEnabledProperty, guard.Name, BindingMode.OneWay);
            }

            button.Click += (sender, e) => Invoke(viewModel, view, button, method);
        }

        private static void Invoke(object viewModel, FrameworkElement view, FrameworkElement source, MethodInfo method)
        {
            var returned = method.Invoke(viewModel, new object[0]);
            var context = new CoroutineExecutionContext { Source = source, View = view, Target = viewModel };
            switch (returned)
            {
                case IResult single:
                    Coroutine.BeginExecute(new List<IResult> { single }.GetEnumerator(), context);
                    break;
                case IEnumerable<IResult> steps:
                    Coroutine.BeginExecute(steps.GetEnumerator(), context);
                    break;
                case System.Threading.Tasks.Task task:
                    TaskRunner.Observe(task);
                    break;
            }
        }

        private static void BindIfFree(FrameworkElement element, DependencyProperty property, string path, BindingMode mode,
            UpdateSourceTrigger trigger = UpdateSourceTrigger.Default)
        {
            if (BindingOperations.GetBindingBase(element, property) != null
                || element.ReadLocalValue(property) != DependencyProperty.UnsetValue)
            {
                return;
            }

            element.SetBinding(property, new Binding(path) { Mode = mode, UpdateSourceTrigger = trigger });
        }

        private static DataTemplate ModelTemplate()
        {
            var host = new FrameworkElementFactory(typeof(ContentControl));
            host.SetBinding(View.ModelProperty, new Binding());
            host.SetValue(Control.IsTabStopProperty, false);
            host.SetValue(Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Stretch);
            host.SetValue(Control.VerticalContentAlignmentProperty, VerticalAlignment.Stretch);
            return new DataTemplate { VisualTree = host };
        }

        /// <summary>True when the property holds items that are view models (not plain values).</summary>
        private static bool ShowsViewModels(Type collectionType)
        {
            var itemType = collectionType.GetInterfaces().Concat(new[] { collectionType })
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                .Select(i => i.GetGenericArguments()[0])
                .FirstOrDefault();
            return itemType != null && !IsPlainValue(itemType)
                   && (typeof(INotifyPropertyChanged).IsAssignableFrom(itemType) || itemType.IsInterface || itemType == typeof(object));
        }

        private static bool IsPlainValue(Type type)
        {
            return type.IsValueType || type == typeof(string) || type == typeof(Uri);
        }

        private static string Singular(string name)
        {
            if (name.EndsWith("ies", StringComparison.Ordinal)) return name.Substring(0, name.Length - 3) + "y";
            if (name.EndsWith("s", StringComparison.Ordinal)) return name.Substring(0, name.Length - 1);
            return name;
        }

        private static PropertyInfo FindProperty(Type type, string name)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.Name == name && p.GetIndexParameters().Length == 0)
                .OrderByDescending(p => Depth(p.DeclaringType))
                .FirstOrDefault();
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            return type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == name && !m.IsSpecialName && !m.ContainsGenericParameters && m.GetParameters().Length == 0)
                .OrderByDescending(m => Depth(m.DeclaringType))
                .FirstOrDefault();
        }

        private static int Depth(Type type)
        {
            var depth = 0;
            for (var t = type; t != null; t = t.BaseType) depth++;
            return depth;
        }

        /// <summary>The named elements under the view, not entering nested user controls or windows.</summary>
        private static IEnumerable<FrameworkElement> NamedElements(FrameworkElement root)
        {
            var pending = new Stack<object>(LogicalTreeHelper.GetChildren(root).Cast<object>());
            while (pending.Count > 0)
            {
                if (!(pending.Pop() is FrameworkElement element))
                {
                    continue;
                }

                if (!string.IsNullOrEmpty(element.Name))
                {
                    yield return element;
                }

                if (element is UserControl || element is Window)
                {
                    continue;
                }

                foreach (var child in LogicalTreeHelper.GetChildren(element))
                {
                    pending.Push(child);
                }
            }
        }
    }
}
