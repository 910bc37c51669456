/*
 * Holds the names of export files that already exist and turns them into a warning with one line
 * per file. ExportAnyway records success before closing, Cancel only closes, and the caller goes
 * on exporting only on success.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects
{
    /// <summary>
    /// Asked when export files of the same names already exist in the chosen folder: exporting
    /// anyway overwrites them, cancelling exports nothing.
    /// </summary>
    public class ExportQueryViewModel : PopupViewModel
    {
        public delegate ExportQueryViewModel Factory(IEnumerable<string> existingFileNames);

        public ExportQueryViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IEnumerable<string> existingFileNames)
            : base(clientEventBroker, securityProvider)
        {
            DisplayName = "Export";
            // The names are copied into an array once, so the message and the list always agree.
            // Null becomes an empty list, which gives a message with only its heading line.
            ExistingFileNames = existingFileNames?.ToArray() ?? new string[0];
            // Example: the names "Alpha" and "Beta" give the heading line followed by two lines,
            // one per name.
            Message = "The following export files already exist and will be overwritten:\n" + string.Join("\n", ExistingFileNames);
            IsReady = true;
        }

        public IReadOnlyList<string> ExistingFileNames { get; }

        public string Message { get; }

        public IEnumerable<IResult> ExportAnyway()
        {
            CompletedSuccessfully = true;
            yield return Close.Screen(this);
        }

        public IEnumerable<IResult> Cancel()
        {
            yield return Close.Screen(this);
        }
    }
}
