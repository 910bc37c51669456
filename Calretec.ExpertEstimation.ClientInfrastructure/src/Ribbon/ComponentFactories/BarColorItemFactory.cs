/*
 * Builds a split check item for highlighting. Its main part toggles a boolean on an action, and
 * its drop-down holds a color editor that is two-way bound to that action's Highlight property.
 * The item's content comes from a template built in code, which shows a color swatch next to the
 * word Highlight, and the swatch follows the editor's current color. Create validates the
 * arguments and wires the bindings and the hint, while GenerateBarItem builds the popup and the
 * template.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.ComponentFactories
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using Constants;
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Editors;
    using static Extensions.StringExtensions;

    /// <summary>
    ///     Factory for class <see cref="BarSplitCheckItem" />
    /// </summary>
    public static class BarColorItemFactory
    {
        /// <summary>
        /// All bindings resolve against dataContext through paths that start with actionName, so
        /// that action object must expose propertyName as a boolean and a Highlight color. With
        /// useEventGuard, the enabled state follows the action's CanExecute property, not a
        /// Can-prefixed property as in BarCheckItemFactory.
        /// </summary>
        public static BarSplitCheckItem Create(object dataContext, string actionName, string propertyName, string name, string keyboardShortcut, string toolTip, bool useEventGuard)
        {
            if (dataContext == null)
            {
                throw new ArgumentNullException(nameof(dataContext));
            }

            if (propertyName == null)
            {
                throw new ArgumentNullException(nameof(propertyName));
            }

            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (toolTip == null)
            {
                throw new ArgumentNullException(nameof(toolTip));
            }

            var colorItem = GenerateBarItem(dataContext, actionName);

            colorItem.Hint = HintBuilder.ConstructHint(toolTip, keyboardShortcut);
            colorItem.Content = name;

            colorItem.SetBinding(BarSplitCheckItem.IsCheckedProperty, new Binding($"{actionName}.{propertyName}") { Source = dataContext });
            if (useEventGuard)
            {
                colorItem.SetBinding(BarCheckItem.IsEnabledProperty, new Binding($"{actionName}.CanExecute") { Source = dataContext });
            }

            return colorItem;
        }

        private static BarSplitCheckItem GenerateBarItem(object dataContext, string actionName)
        {
            var barSplitCheckItem = new BarSplitCheckItem();
            // DefaultColor comes from CommonConstants.Highlight, and CloseOwnerPopupOnClick closes
            // the drop-down once a color is picked.
            var colorEdit = new ColorEdit
            {
                DefaultColor = CommonConstants.Highlight,
                CloseOwnerPopupOnClick = true,
            };

            colorEdit.SetBinding(ColorEdit.ColorProperty, new Binding($"{actionName}.Highlight")
            {
                Source = dataContext,
                Mode = BindingMode.TwoWay,
            });

            barSplitCheckItem.PopupControl = new PopupControlContainer
            {
                Content = colorEdit,
            };

            var template = TemplateGenerator.CreateDataTemplate(() =>
            {
                var rectangle = new Rectangle
                {
                    Height = 16.0,
                    Width = 16.0,
                    Stroke = Brushes.Black,
                    Margin = new Thickness(0, 0, 4, 0),
                };

                // The swatch binds to the ColorEdit instance captured by the closure, not to the
                // data context, so it shows whatever color the editor holds. ColorToBrushConverter
                // turns that Color into the Brush that Shape.Fill needs.
                var binding = new Binding
                {
                    Source = colorEdit,
                    Path = new PropertyPath("Color"),
                    Converter = new ColorToBrushConverter(),
                };

                BindingOperations.SetBinding(rectangle, Shape.FillProperty, binding);

                var textBlock = new TextBlock
                {
                    Text = "Highlight",
                };

                var panel = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    Children =
                    {
                        rectangle,
                        textBlock
                    }
                };

                return panel;
            });

            barSplitCheckItem.ContentTemplate = template;

            return barSplitCheckItem;
        }
    }
}
