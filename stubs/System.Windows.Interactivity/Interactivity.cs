// Stands in for System.Windows.Interactivity (Blend SDK): objects attached to an element
// (IAttachedObject), behaviours, and triggers that run their actions when their event fires.
using System.Collections.ObjectModel;

namespace System.Windows.Interactivity
{
    public interface IAttachedObject
    {
        DependencyObject AssociatedObject { get; }

        void Attach(DependencyObject dependencyObject);

        void Detach();
    }

    /// <summary>
    /// Something a trigger runs; its parameter is the trigger's event arguments.
    /// </summary>
    public abstract class TriggerAction : DependencyObject
    {
        internal void CallInvoke(object parameter) => Invoke(parameter);

        protected abstract void Invoke(object parameter);
    }

    public abstract class Behavior : DependencyObject, IAttachedObject
    {
        public DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }

    public abstract class TriggerBase : DependencyObject, IAttachedObject
    {
        public DependencyObject AssociatedObject { get; private set; }

        public Collection<TriggerAction> Actions { get; } = new Collection<TriggerAction>();

        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected void InvokeActions(object parameter)
        {
            foreach (var action in Actions)
            {
                action.CallInvoke(parameter);
            }
        }
    }

    /// <summary>
    /// A trigger that fires on an event of its associated object (named by GetEventName).
    /// </summary>
    public abstract class EventTriggerBase : TriggerBase
    {
        protected abstract string GetEventName();

        protected virtual void OnEvent(EventArgs eventArgs)
        {
            InvokeActions(eventArgs);
        }
    }

    public abstract class EventTriggerBase<T> : EventTriggerBase where T : class
    {
        public new T AssociatedObject => base.AssociatedObject as T;
    }
}
