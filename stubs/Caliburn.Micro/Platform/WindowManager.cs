// Stands in for Caliburn.Micro's IWindowManager / WindowManager: shows a view model in a window (modal or
// not). The view is located by convention and bound to the model; a view that is no window is wrapped in
// a generated one (EnsureWindow) owned by the active window (InferOwnerOf); settings are copied onto the
// window's same-named properties. While shown, the window and the model are conducted together: the model
// is activated, closing the window asks the model's guard and then closes (deactivates) the model, and
// closing the model closes the window.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null);

        void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null);

        Task<bool?> ShowDialogAsync(object rootModel, object context = null, IDictionary<string, object> settings = null);

        Task ShowWindowAsync(object rootModel, object context = null, IDictionary<string, object> settings = null);
    }

    public class WindowManager : IWindowManager
    {
        public virtual bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            return CreateWindow(rootModel, true, context, settings).ShowDialog();
        }

        public virtual void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            CreateWindow(rootModel, false, context, settings).Show();
        }

        public virtual async Task<bool?> ShowDialogAsync(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            var window = await CreateWindowAsync(rootModel, true, context, settings);
            return window.ShowDialog();
        }

        public virtual async Task ShowWindowAsync(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            var window = await CreateWindowAsync(rootModel, false, context, settings);
            window.Show();
        }

        /// <summary>Makes the window for the model, activating the model.</summary>
        protected virtual Window CreateWindow(object rootModel, bool isDialog, object context, IDictionary<string, object> settings)
        {
            var window = PrepareWindow(rootModel, isDialog, context, settings);
            var conductor = new WindowConductor(rootModel, window);
            TaskRunner.Observe(conductor.ActivateAsync());
            return window;
        }

        /// <summary>Makes the window for the model; the task ends once the model has been activated.</summary>
        protected virtual async Task<Window> CreateWindowAsync(object rootModel, bool isDialog, object context, IDictionary<string, object> settings)
        {
            var window = PrepareWindow(rootModel, isDialog, context, settings);
            var conductor = new WindowConductor(rootModel, window);
            await conductor.ActivateAsync();
            return window;
        }

        private Window PrepareWindow(object rootModel, bool isDialog, object context, IDictionary<string, object> settings)
        {
            if (rootModel == null) throw new ArgumentNullException(nameof(rootModel));

            var view = ViewLocator.LocateForModel(rootModel, null, context);
            var window = EnsureWindow(rootModel, view, isDialog);
            ViewModelBinder.Bind(rootModel, view, context);
            if (!ReferenceEquals(window, view) && window.DataContext == null)
            {
                window.DataContext = rootModel;
            }

            if (rootModel is IHaveDisplayName
                && BindingOperations.GetBindingBase(window, Window.TitleProperty) == null
                && window.ReadLocalValue(Window.TitleProperty) == DependencyProperty.UnsetValue)
            {
                window.SetBinding(Window.TitleProperty, new Binding(nameof(IHaveDisplayName.DisplayName))
                {
                    Source = rootModel,
                    Mode = BindingMode.OneWay
                });
            }

            ApplySettings(window, settings);
            return window;
        }

        /// <summary>The view itself when it is a window, else a generated window holding it.</summary>
        protected virtual Window EnsureWindow(object model, object view, bool isDialog)
        {
            if (view is Window window)
            {
                var ownerOfView = InferOwnerOf(window);
                if (ownerOfView != null && isDialog)
                {
                    window.Owner = ownerOfView;
                }

                return window;
            }

            window = new Window
            {
                Content = view,
                SizeToContent = SizeToContent.WidthAndHeight
            };
            window.SetValue(View.IsGeneratedProperty, true);

            var owner = InferOwnerOf(window);
            if (owner != null)
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                window.Owner = owner;
            }
            else
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            return window;
        }

        /// <summary>The application's active window (else its main window), never the window itself.</summary>
        protected virtual Window InferOwnerOf(Window window)
        {
            var application = Application.Current;
            if (application == null)
            {
                return null;
            }

            var active = application.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
            active = active ?? (application.MainWindow != null && application.MainWindow.IsVisible ? application.MainWindow : null);
            return ReferenceEquals(active, window) ? null : active;
        }

        /// <summary>Copies each setting onto the window property of its name.</summary>
        private static void ApplySettings(Window window, IDictionary<string, object> settings)
        {
            if (settings == null)
            {
                return;
            }

            var type = window.GetType();
            foreach (var setting in settings)
            {
                var property = type.GetProperty(setting.Key);
                if (property != null && property.CanWrite)
                {
                    property.SetValue(window, setting.Value, null);
                }
            }
        }

        /// <summary>Keeps a window and the model it shows in step.</summary>
        private sealed class WindowConductor
        {
            private readonly object _model;
            private readonly Window _window;
            private bool _closingFromModel;
            private bool _closingFromWindow;
            private bool _closeAllowed;

            public WindowConductor(object model, Window window)
            {
                _model = model;
                _window = window;
            }

            public async Task ActivateAsync()
            {
                if (_model is Screen screen)
                {
                    await screen.RunActivationAsync(System.Threading.CancellationToken.None);
                }
                else
                {
                    (_model as IActivate)?.Activate();
                }

                if (_model is IDeactivate deactivate)
                {
                    _window.Closed += OnWindowClosed;
                    deactivate.Deactivated += OnModelDeactivated;
                }

                if (_model is IGuardClose)
                {
                    _window.Closing += OnWindowClosing;
                }
            }

            private void OnWindowClosed(object sender, EventArgs e)
            {
                _window.Closed -= OnWindowClosed;
                _window.Closing -= OnWindowClosing;
                if (_closingFromModel)
                {
                    return;
                }

                _closingFromWindow = true;
                ((IDeactivate)_model).Deactivate(true);
            }

            private void OnModelDeactivated(object sender, DeactivationEventArgs e)
            {
                if (!e.WasClosed)
                {
                    return;
                }

                ((IDeactivate)_model).Deactivated -= OnModelDeactivated;
                if (_closingFromWindow)
                {
                    return;
                }

                _closingFromModel = true;
                _closeAllowed = true;
                _window.Close();
            }

            private void OnWindowClosing(object sender, CancelEventArgs e)
            {
                if (e.Cancel || _closeAllowed)
                {
                    return;
                }

                // Answered at once, the close goes on or is cancelled here; answered later, the close is
                // held back and done again once allowed.
                var answeredLater = false;
                var answered = false;
                ((IGuardClose)_model).CanClose(canClose => Execute.OnUIThread(() =>
                {
                    answered = true;
                    if (!answeredLater)
                    {
                        e.Cancel = !canClose;
                    }
                    else if (canClose)
                    {
                        _closeAllowed = true;
                        _window.Close();
                    }
                }));
                if (!answered)
                {
                    answeredLater = e.Cancel = true;
                }
            }
        }
    }
}
