// Stands in for Caliburn.Micro's ViewAware: remembers the views that show an instance (one per context),
// tells it when one is attached and when one has loaded.
using System;
using System.Collections.Generic;

namespace Caliburn.Micro
{
    public class ViewAware : PropertyChangedBase, IViewAware
    {
        /// <summary>The key of the view attached without a context.</summary>
        private static readonly object DefaultContext = new object();

        private readonly Dictionary<object, object> _views = new Dictionary<object, object>();

        public event EventHandler<ViewAttachedEventArgs> ViewAttached;

        public virtual void AttachView(object view, object context = null)
        {
            _views[context ?? DefaultContext] = view;
            ViewAttached?.Invoke(this, new ViewAttachedEventArgs { View = view, Context = context });
        }

        public virtual object GetView(object context = null)
        {
            _views.TryGetValue(context ?? DefaultContext, out var view);
            return view;
        }

        /// <summary>The attached views, for closing them.</summary>
        internal IEnumerable<object> AttachedViews => new List<object>(_views.Values);

        internal void ForgetViews()
        {
            _views.Clear();
        }

        /// <summary>Called once an attached view has loaded (WPF: its Loaded event).</summary>
        protected virtual void OnViewLoaded(object view)
        {
        }

        internal void RaiseViewLoaded(object view)
        {
            OnViewLoaded(view);
        }
    }
}
