using System.Collections.Generic;
using System.Windows;

namespace Calretec.ProductSelector.UI.Views
{
    /// <summary>
    /// Lets the user pick one of the configured extranet addresses; the last used one is selected
    /// first.
    /// </summary>
    public partial class ExtranetUriView
    {
        public ExtranetUriView(IEnumerable<string> extranetUris, string selectedUrl)
        {
            InitializeComponent();
            UrlList.ItemsSource = extranetUris;
            UrlList.SelectedItem = selectedUrl;
            SelectedUrl = selectedUrl;
        }

        /// <summary>The address chosen when the dialog closed with OK.</summary>
        public string SelectedUrl { get; private set; }

        private void OkButtonOnClick(object sender, RoutedEventArgs e)
        {
            if (UrlList.SelectedItem is not string url)
            {
                return;
            }

            SelectedUrl = url;
            DialogResult = true;
        }
    }
}
