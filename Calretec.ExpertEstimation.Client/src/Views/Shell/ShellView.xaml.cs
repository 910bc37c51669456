using DevExpress.Xpf.Core;

namespace Calretec.ExpertEstimation.Client.Views.Shell
{
    /// <summary>
    /// The main window (a ThemedWindow, which the client's window manager shows as it is); it
    /// shows the active workspace.
    /// </summary>
    public partial class ShellView : ThemedWindow
    {
        public ShellView()
        {
            InitializeComponent();
        }
    }
}
