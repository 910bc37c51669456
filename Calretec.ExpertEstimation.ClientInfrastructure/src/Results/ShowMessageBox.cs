/*
 * Shows a DevExpress message box as a coroutine step and stores the button the user chose in
 * Result.
 */
using System.Windows;
using Caliburn.Micro;
using DevExpress.Xpf.Core;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Results
{
    public class ShowMessageBox : ResultBase
    {
        private string _text;
        private string _caption;
        private MessageBoxButton _buttons;
        private MessageBoxImage _icon;
        private MessageBoxResult _defaultResult;

        /// <summary>
        /// Holds its default value until ExecuteAction runs; callers read it after the step
        /// completes.
        /// </summary>
        public MessageBoxResult Result { get; private set; }

        public ShowMessageBox(string text, string caption, MessageBoxButton buttons, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            _text = text;
            _caption = caption;
            _buttons = buttons;
            _icon = icon;
            _defaultResult = defaultResult;
        }

        public override ResultCompletionEventArgs ExecuteAction(CoroutineExecutionContext context)
        {
            Result = DXMessageBox.Show(_text, _caption, _buttons, _icon, _defaultResult);
            // Never cancels, whichever button was pressed, so a caller that must stop on a refusal
            // has to check Result itself.
            return new ResultCompletionEventArgs();
        }
    }
}
