/*
 * A Caliburn.Micro window manager that hosts views in DevExpress ThemedWindow instances. For
 * dialogs it reads resize and sizing options from the settings and registers the window and model
 * with the modal window manager before showing it.
 */
using System.Collections.Generic;
using System.Windows;
using Caliburn.Micro;
using DevExpress.Xpf.Core;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    public class ThemedWindowManager : WindowManager
    {
        private readonly IModalWindowManager _modalWindowManager;
        public ThemedWindowManager(IModalWindowManager modalWindowManager)
        {
            _modalWindowManager = modalWindowManager;
        }

        /// <summary>
        /// A view that is already a ThemedWindow is used as is and gets an owner only for dialogs.
        /// Any other view is wrapped in a generated, content-sized window centred on its inferred
        /// owner or on the screen.
        /// </summary>
        protected override Window EnsureWindow(object model, object view, bool isDialog)
        {
            var window = view as ThemedWindow;

            if (window is null)
            {
                window = new ThemedWindow
                {
                    Content = view,
                    SizeToContent = SizeToContent.WidthAndHeight,
                    ShowIcon = false
                };
                window.SetValue(View.IsGeneratedProperty, true);

                var owner = this.InferOwnerOf(window);
                if (owner != null)
                {
                    window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    window.Owner = owner;
                }
                else
                {
                    window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }
            }
            else
            {
                var owner = this.InferOwnerOf(window);
                if ((owner != null) & isDialog)
                {
                    window.Owner = owner;
                }
            }

            return window;
        }

        /// <summary>
        /// Missing "ResizeMode" or "SizeToContent" entries default to NoResize and WidthAndHeight,
        /// and a value of another type fails the cast. Registration happens before ShowDialog
        /// because ShowDialog blocks until the window closes.
        /// </summary>
        public override bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            var window = CreateWindow(rootModel, true, context, settings);
            window.ResizeMode = (ResizeMode)(settings?.GetValueOrDefault("ResizeMode") ?? ResizeMode.NoResize);
            window.SizeToContent = (SizeToContent)(settings?.GetValueOrDefault("SizeToContent") ?? SizeToContent.WidthAndHeight);
            _modalWindowManager.SetCurrentModalViewModel(window, rootModel);
            return window.ShowDialog();

        }
    }
}
