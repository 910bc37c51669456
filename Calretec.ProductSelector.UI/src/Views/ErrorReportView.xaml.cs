using System;
using System.Windows;
using Calretec.ProductSelector.UI.Infrastructure;

namespace Calretec.ProductSelector.UI.Views
{
    /// <summary>
    /// Shows an error message with the exception's details, which the user can copy to send to
    /// support.
    /// </summary>
    public partial class ErrorReportView
    {
        public ErrorReportView(string message, Exception exception)
        {
            InitializeComponent();
            MessageText.Text = message;
            DetailsText.Text = exception?.ToString() ?? string.Empty;
        }

        private void CopyButtonOnClick(object sender, RoutedEventArgs e)
        {
            ClipboardHelper.CopyToClipboard(MessageText.Text + Environment.NewLine + DetailsText.Text);
        }

        private void OkButtonOnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
