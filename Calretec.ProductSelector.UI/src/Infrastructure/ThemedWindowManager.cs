/*
 * Window manager that hosts Caliburn views in themed windows. The EnsureWindow hook wraps any view
 * that is not already a ThemedWindow. That new window gets an inferred owner and is centred on it,
 * or on the screen. ShowDialogAsync builds the window through the base CreateWindowAsync, which
 * calls this hook, then shows it modally.
 */
using Caliburn.Micro;
using DevExpress.Xpf.Core;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace Calretec.ProductSelector.UI.Infrastructure
{
    public class ThemedWindowManager : WindowManager
    {
        #region Hooks

        protected override Window EnsureWindow(object model, object view, bool isDialog)
        {
            if (view is not ThemedWindow window)
            {
                window = new ThemedWindow
                {
                    Content = view,
                    SizeToContent = SizeToContent.WidthAndHeight,
                    ShowIcon = false
                };

                // This flags the window as generated by the framework rather than supplied as the
                // view itself.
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
            }
            else
            {
                // A view that is already a ThemedWindow keeps its own startup location. Only
                // dialogs get an owner assigned.
                var owner = InferOwnerOf(window);
                if (owner != null && isDialog)
                {
                    window.Owner = owner;
                }
            }

            return window;
        }

        #endregion Hooks

        public override async Task<bool?> ShowDialogAsync(object rootModel, object context = null, System.Collections.Generic.IDictionary<string, object> settings = null)
        {
            var window = await CreateWindowAsync(rootModel, true, context, settings);
            // ShowDialog blocks until the window closes. Its nullable result is what
            // LicenceAgreementProcessor compares with true.
            return window.ShowDialog();
        }
    }
}
