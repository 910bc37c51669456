using System.Windows;
using System.Windows.Data;

namespace Calretec.ExpertEstimation.Client.Views.Bindings
{
    /// <summary>
    /// Pushes the value of one of an element's own properties (TargetProperty, e.g. a read-only
    /// "ActualWidth") into a property of the element's data context (Path) whenever it changes,
    /// which a plain binding cannot do for read-only dependency properties.
    /// </summary>
    public class PushBinding : Freezable
    {
        public static readonly DependencyProperty TargetListenerProperty =
            DependencyProperty.Register(nameof(TargetListener), typeof(object), typeof(PushBinding),
                new UIPropertyMetadata(null, OnTargetListenerChanged));

        public static readonly DependencyProperty SourceListenerProperty =
            DependencyProperty.Register(nameof(SourceListener), typeof(object), typeof(PushBinding),
                new UIPropertyMetadata(null));

        /// <summary>The name of the element's property whose value is pushed.</summary>
        public string TargetProperty { get; set; }

        /// <summary>The path, from the element's data context, of the property that receives it.</summary>
        public string Path { get; set; }

        public object TargetListener
        {
            get => GetValue(TargetListenerProperty);
            set => SetValue(TargetListenerProperty, value);
        }

        public object SourceListener
        {
            get => GetValue(SourceListenerProperty);
            set => SetValue(SourceListenerProperty, value);
        }

        /// <summary>
        /// Listens to the element's property and writes to the data context's path (one way to
        /// the source, so the element's value is never overwritten).
        /// </summary>
        public void SetupTargetBinding(FrameworkElement targetObject)
        {
            if (targetObject == null || string.IsNullOrEmpty(TargetProperty) || string.IsNullOrEmpty(Path))
            {
                return;
            }

            BindingOperations.SetBinding(this, SourceListenerProperty,
                new Binding("DataContext." + Path) { Source = targetObject, Mode = BindingMode.OneWayToSource });
            BindingOperations.SetBinding(this, TargetListenerProperty,
                new Binding(TargetProperty) { Source = targetObject, Mode = BindingMode.OneWay });
        }

        private static void OnTargetListenerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PushBinding)d).SourceListener = e.NewValue;
        }

        protected override Freezable CreateInstanceCore()
        {
            return new PushBinding();
        }
    }
}
