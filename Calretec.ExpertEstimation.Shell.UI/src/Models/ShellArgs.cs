/*
 * Command-line parameters bound by Yaclp. Every parameter is optional, so any property stays null
 * when it is not supplied. Port is kept as text.
 */
using Yaclp.Attributes;

namespace Calretec.ExpertEstimation.Shell.UI.Models
{
    public class ShellArgs
    {
        [ParameterIsOptional]
        public string Executable { get; set; }

        [ParameterIsOptional]
        public string DisplayName { get; set; }

        [ParameterIsOptional]
        public string Uri { get; set; }

        [ParameterIsOptional]
        public string Port { get; set; }
    }
}
