// Stands in for Caliburn.Micro's screen contracts: IHaveDisplayName, IActivate, IDeactivate, IGuardClose,
// IClose, IChild, IViewAware, IScreen, IConductor and their event arguments, as in 3.x (Activate,
// Deactivate, CanClose(callback), TryClose, ActivateItem, DeactivateItem).
using System;

namespace Caliburn.Micro
{
    public interface IHaveDisplayName
    {
        string DisplayName { get; set; }
    }

    public class DeactivationEventArgs : EventArgs
    {
        /// <summary>True when the screen was closed, not only deactivated.</summary>
        public bool WasClosed { get; set; }
    }

    public class ViewAttachedEventArgs : EventArgs
    {
        public object View { get; set; }

        public object Context { get; set; }
    }

    public interface IActivate
    {
        bool IsActive { get; }

        void Activate();
    }

    public interface IDeactivate
    {
        void Deactivate(bool close);

        event EventHandler<DeactivationEventArgs> Deactivated;
    }

    public interface IGuardClose
    {
        /// <summary>Calls back with true when the instance may close.</summary>
        void CanClose(Action<bool> callback);
    }

    public interface IClose
    {
        void TryClose(bool? dialogResult = null);
    }

    public interface IChild
    {
        object Parent { get; set; }
    }

    public interface IViewAware
    {
        /// <summary>Tells the instance that a view now shows it (context tells views of one model apart).</summary>
        void AttachView(object view, object context = null);

        /// <summary>The view attached for the context, or null.</summary>
        object GetView(object context = null);

        event EventHandler<ViewAttachedEventArgs> ViewAttached;
    }

    public interface IScreen : IHaveDisplayName, IActivate, IDeactivate, IGuardClose, IClose, INotifyPropertyChangedEx
    {
    }

    public interface IConductor : INotifyPropertyChangedEx
    {
        void ActivateItem(object item);

        void DeactivateItem(object item, bool close);
    }
}
