/*
 * Code-behind for the About view. It shows a local HTML welcome page in an embedded browser and
 * sends links under one fixed web prefix to the system's default handler instead.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Calretec.ExpertEstimation.Client.Views.File.About
{
    public partial class AboutView : UserControl
    {
        public AboutView()
        {
            InitializeComponent();

            // The page is looked up under Content\Html\Welcome beside the executing assembly, not
            // the working directory.
            var contentPagePath = Path.Combine(GetApplicationPath(), "Content\\Html\\Welcome\\Index.html");
            webBrowser.Navigate(contentPagePath);
            webBrowser.Navigating += WebBrowserOnNavigating;
        }

        private void WebBrowserOnNavigating(object sender, NavigatingCancelEventArgs args)
        {
            // The prefix match ignores case. A matching link is cancelled in the embedded browser
            // and passed to Process.Start, which opens it outside the view. Other links load in
            // place.
            if (args.Uri != null && args.Uri.ToString().StartsWith("https://knowledgebase.example/latest", StringComparison.InvariantCultureIgnoreCase))
            {
                args.Cancel = true;
                Process.Start(args.Uri.ToString());
            }
        }

        private string GetApplicationPath()
        {
            // Gives the folder that holds the executing assembly's file.
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }
    }
}
