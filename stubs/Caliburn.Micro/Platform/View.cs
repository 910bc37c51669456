// Stands in for Caliburn.Micro's View attached properties: IsGenerated marks a window or host that the
// framework made around a view (so closing the view model closes it), and Model shows a view model in a
// content host: the view for the model is located, bound to it and set as the host's content.
using System.Windows;
using System.Windows.Controls;

namespace Caliburn.Micro
{
    public static class View
    {
        public static readonly DependencyProperty IsGeneratedProperty = DependencyProperty.RegisterAttached(
            "IsGenerated", typeof(bool), typeof(View), new PropertyMetadata(false));

        public static readonly DependencyProperty ModelProperty = DependencyProperty.RegisterAttached(
            "Model", typeof(object), typeof(View), new PropertyMetadata(null, OnModelChanged));

        public static void SetModel(DependencyObject element, object value) => element.SetValue(ModelProperty, value);

        public static object GetModel(DependencyObject element) => element.GetValue(ModelProperty);

        internal static bool GetIsGenerated(DependencyObject element) => (bool)element.GetValue(IsGeneratedProperty);

        private static void OnModelChanged(DependencyObject host, DependencyPropertyChangedEventArgs e)
        {
            if (ReferenceEquals(e.OldValue, e.NewValue))
            {
                return;
            }

            if (e.NewValue == null)
            {
                SetContent(host, null);
                return;
            }

            var view = ViewLocator.LocateForModel(e.NewValue, host, null);
            ViewModelBinder.Bind(e.NewValue, view, null);
            SetContent(host, view);
        }

        private static void SetContent(DependencyObject host, UIElement view)
        {
            switch (host)
            {
                case ContentControl contentControl:
                    contentControl.Content = view;
                    break;
                case ContentPresenter presenter:
                    presenter.Content = view;
                    break;
                case Decorator decorator:
                    decorator.Child = view;
                    break;
                case Panel panel:
                    panel.Children.Clear();
                    if (view != null) panel.Children.Add(view);
                    break;
            }
        }
    }
}
