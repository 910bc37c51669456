/*
 * Turns a delegate that builds UI in code into a WPF DataTemplate. The template's visual tree is a
 * private ContentControl that carries the delegate in a dependency property. When that property is
 * set on each control created from the template, its change callback runs the delegate and uses
 * the result as the control's Content.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.ComponentFactories
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public static class TemplateGenerator
    {
        public static DataTemplate CreateDataTemplate(Func<object> factory)
        {
            if (factory == null)
            {
                throw new ArgumentNullException(nameof(factory));
            }

            var fef = new FrameworkElementFactory(typeof(TemplateGeneratorControl));
            fef.SetValue(TemplateGeneratorControl.FactoryProperty, factory);
            return new DataTemplate(typeof(DependencyObject)) { VisualTree = fef };
        }

        private sealed class TemplateGeneratorControl : ContentControl
        {
            internal static readonly DependencyProperty FactoryProperty =
                DependencyProperty.Register("Factory",
                    typeof(Func<object>),
                    typeof(TemplateGeneratorControl),
                    new PropertyMetadata(null, _FactoryChanged));

            /// <summary>
            /// A null delegate or a different target type leaves Content untouched. Each templated
            /// control invokes the factory on its own, so a factory that creates new elements gives
            /// every instance separate ones.
            /// </summary>
            private static void _FactoryChanged(DependencyObject instance, DependencyPropertyChangedEventArgs args)
            {
                var target = instance as TemplateGeneratorControl;
                var fn = args.NewValue as Func<object>;
                if (target != null && fn != null)
                {
                    target.Content = fn();
                }
            }
        }
    }
}
