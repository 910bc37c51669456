/*
 * Keeps a single Properties tool window, docked on the right, bound to whichever document tab is
 * active, and remembers its width between sessions. The constructor binds the pane to the view
 * model that created it and reads the stored width. Tab messages from the event broker then move
 * the binding: when another non-tool tab is activated, the old target's pane is hidden, its edits
 * are flushed, and the new target's pane is shown. When the target's tab closes, the pane lets go
 * of it. Closing the window itself flushes edits, saves the width and hides the target's pane.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Docking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Views;
using Calretec.ExpertEstimation.Security;
using System.Linq;
using System.Windows;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane
{
    public sealed class PropertiesPaneViewModel : ViewModel, IAmAToolWindow, IAmASingleInstance, IHandle<TabActivatedClientMessage>, IHandle<TabDeactivatedClientMessage>
    {
        private ISupportPropertiesPane _target;
        private readonly IUserSettingsProvider _userSettingsProvider;
        private double _width;
        /// <summary>
        /// Fallback width used when no positive width is stored; DefaultWidth also falls back to
        /// 400 when set to null.
        /// </summary>
        private double _defaultWidth = 400d;

        public PropertiesPaneViewModel(IUserSettingsProvider userSettingsProvider, IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, ISupportPropertiesPane parentViewModel)
            : base(clientEventBroker, securityProvider)
        {
            DisplayName = "Properties";
            // Target is set before the settings load, so the pane starts out bound to the view
            // model that created it.
            ConnectTo(parentViewModel);

            IsReady = true;
            _userSettingsProvider = userSettingsProvider;

            LoadSettings();
        }

        public DockingState InitialDockState => DockingState.DockedRight;

        public bool ShowBorder => true;

        public double Width
        {
            get => _width;
            set
            {
                if (Equals(_width, value))
                    return;

                _width = value;
                NotifyOfPropertyChange(nameof(Width));
            }
        }

        public double? DefaultHeight => null;

        public double? DefaultWidth
        {
            get => _defaultWidth;
            private set
            {
                // A null assignment resets the value to 400 instead of clearing it, so the getter
                // never returns null.
                _defaultWidth = value ?? 400d;
                NotifyOfPropertyChange(nameof(DefaultWidth));
            }
        }

        public ISupportPropertiesPane Target
        {
            get => _target;
            set
            {
                if (_target == value)
                    return;

                _target = value;

                NotifyOfPropertyChange(nameof(Target));
                NotifyOfPropertyChange(() => Target);
            }
        }

        private void LoadSettings()
        {
            double width = _userSettingsProvider.GetSetting<double>(s => s.PropertiesPaneWidth);
            // A stored width of zero or less falls back to _defaultWidth: a stored 0 gives a Width
            // of 400, and a stored 550 gives 550. DefaultWidth then mirrors whichever value was
            // chosen.
            Width = width > 0 ? width : _defaultWidth;
            DefaultWidth = Width;
        }

        private void SaveSettings()
        {
            _userSettingsProvider.StoreSetting(s => s.PropertiesPaneWidth, Width);
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            DisplayPropertiesPane();
        }

        protected override void OnDeactivate(bool close)
        {
            // Pending edits are pushed to the target on every deactivation, not only on close.
            FlushBindingsAndCancelEdit();

            base.OnDeactivate(close);

            // The width is saved and the target's pane hidden only when the window is actually
            // closing, not when it merely loses activation.
            if (close)
            {
                SaveSettings();
                HidePropertiesPane();
            }
        }

        private void DisplayPropertiesPane()
        {
            // Does nothing when there is no target or the target has no PropertiesViewModel.
            Target?.PropertiesViewModel?.DisplayPropertiesPane();
        }

        private void HidePropertiesPane()
        {
            Target?.PropertiesViewModel?.HidePropertiesPane();
        }

        private void FlushBindingsAndCancelEdit()
        {
            // Dirty binding values are pushed first so that EndEdit acts on the latest values
            // typed into the view.
            UpdateSourceForDirtyBindings();
            // Targets without a data behavior only get the binding flush.
            if (Target is IHaveDataBehavior dataBehaviorModel && dataBehaviorModel.DataBehavior != null)
                dataBehaviorModel.DataBehavior.EndEdit();
        }

        /// <summary>
        /// Pushes values still pending in the target view's bindings (e.g. a text box that has not
        /// lost focus) to their sources.
        /// </summary>
        private void UpdateSourceForDirtyBindings()
        {
            // Returns without doing anything when the target is not a ViewModel or its view is not
            // available as a DependencyObject.
            if (!((Target as ViewModel)?.GetView() is DependencyObject root)) return;

            // An explicit stack walks the visual tree depth first without recursion.
            var pending = new System.Collections.Generic.Stack<DependencyObject>();
            pending.Push(root);
            while (pending.Count > 0)
            {
                var element = pending.Pop();
                // Only locally set property values are checked, which is where bindings set on an
                // element are stored.
                var properties = element.GetLocalValueEnumerator();
                while (properties.MoveNext())
                {
                    var expression = System.Windows.Data.BindingOperations.GetBindingExpressionBase(element, properties.Current.Property);
                    if (expression != null && expression.IsDirty) expression.UpdateSource();
                }

                // Only visual children are followed, so content outside the view's visual tree is
                // not reached.
                for (var i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(element); i++)
                    pending.Push(System.Windows.Media.VisualTreeHelper.GetChild(element, i));
            }
        }

        public void ConnectTo(ISupportPropertiesPane currentViewModel)
        {
            Target = currentViewModel;
        }

        public RibbonContainerView GetRibbonContainerViewForTarget()
        {
            var targetView = (Target as ViewModel)?.GetView() as FrameworkElement;
            // Returns null when there is no target, no view, or no RibbonContainerView among the
            // view's visual parents.
            return targetView?.GetVisualParents().FirstOrDefault(i => i is RibbonContainerView) as RibbonContainerView;
        }

        public DevExpress.Xpf.Docking.LayoutPanel GetLayoutPanelForTarget()
        {
            var targetView = (Target as ViewModel)?.GetView() as FrameworkElement;
            // Returns null when there is no target, no view, or no LayoutPanel among the view's
            // visual parents.
            return targetView?.GetVisualParents().FirstOrDefault(i => i is DevExpress.Xpf.Docking.LayoutPanel) as DevExpress.Xpf.Docking.LayoutPanel;
        }

        public void Handle(TabActivatedClientMessage clientMessage)
        {
            // Activation of this pane or of another tool window is ignored, so the pane stays
            // bound to the last document tab when focus moves to a tool window.
            if (clientMessage.ViewModel == this || clientMessage.ViewModel is IAmAToolWindow)
                return;

            HidePropertiesPane();
            FlushBindingsAndCancelEdit();

            // If the activated tab's view model does not support the properties pane, Target
            // becomes null and the display call that follows does nothing.
            Target = clientMessage.ViewModel as ISupportPropertiesPane;

            DisplayPropertiesPane();
        }

        public void Handle(TabDeactivatedClientMessage clientMessage)
        {
            // Only a closing tab that is the current target is handled. A tab that merely loses
            // focus keeps the binding, and closing any other tab leaves it untouched.
            if (clientMessage.Close && clientMessage.ViewModel == Target)
            {
                FlushBindingsAndCancelEdit();
                HidePropertiesPane();
                Target = null;
            }
        }
    }
}
