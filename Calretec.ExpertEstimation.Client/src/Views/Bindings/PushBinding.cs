/*
 * Lets a FrameworkElement carry a collection of PushBinding objects as an attached property,
 * created the first time it is read. Each PushBinding added to the collection is wired to the
 * owning element through SetupTargetBinding; removals and other collection changes are not acted
 * on.
 */
using System;
using System.Windows;

namespace Calretec.ExpertEstimation.Client.Views.Bindings
{
    [PropertyChanged.DoNotNotify]
    public class PushBindingCollection : FreezableCollection<PushBinding>
    {
        public FrameworkElement TargetObject { get; private set; }

        public PushBindingCollection(FrameworkElement targetObject)
        {
            TargetObject = targetObject;
            ((System.Collections.Specialized.INotifyCollectionChanged)this).CollectionChanged += CollectionChanged;
        }

        void CollectionChanged(object sender,System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
                foreach (var pb in e.NewItems)
                    ((PushBinding)pb).SetupTargetBinding(TargetObject);
        }
    }

    public static class PushBindingManager
    {
        public static readonly System.Windows.DependencyProperty PushBindingsProperty = DependencyProperty.RegisterAttached(
            "PushBindingsInternal",
            typeof(PushBindingCollection),
            typeof(PushBindingManager),
            new UIPropertyMetadata(null));

        public static PushBindingCollection GetPushBindings(FrameworkElement obj)
        {
			// Creating the collection here ties it to obj, so items added later through this
			// getter are set up against that element.
			if (obj.GetValue(PushBindingsProperty) == null)
				obj.SetValue(PushBindingsProperty, new PushBindingCollection(obj));

			return (PushBindingCollection)obj.GetValue(PushBindingsProperty);
        }

        /// <summary>
        /// A collection set here keeps the target it was built with.
        /// </summary>
        public static void SetPushBindings(FrameworkElement obj, PushBindingCollection value)
        {
            obj.SetValue(PushBindingsProperty, value);
        }
    }
}
