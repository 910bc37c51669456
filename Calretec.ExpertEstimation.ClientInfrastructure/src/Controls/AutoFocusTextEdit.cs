using DevExpress.Xpf.Editors;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls
{
    /// <summary>
    /// A textbox that causes its text to be automatically selected when it gets focus
    /// </summary>
    public partial class AutoFocusTextEdit : TextEdit
    {
        /// <summary>
        /// Initializes a new instance of AutoFocusTextEdit
        /// </summary>
        public AutoFocusTextEdit()
        {
            // Text is selected through the handler hooked here on every focus gain.
            GotFocus += AutoFocusTextEditGotFocus;
        }
    }
}
