/*
 * A popup that lists error lines under a fixed heading. Blank or null entries are dropped, and Ok
 * marks the popup as completed before it closes.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create.Import
{
    /// <summary>
    /// Lists why an XML (CATS) import failed: the files' validation errors or the server's
    /// refusal, one per line.
    /// </summary>
    public class CatsImportValidationFailViewModel : PopupViewModel
    {
        public delegate CatsImportValidationFailViewModel Factory(IEnumerable<string> errors);

        public CatsImportValidationFailViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IEnumerable<string> errors)
            : base(clientEventBroker, securityProvider)
        {
            DisplayName = "Import XML File";
            Heading = "The XML files could not be imported:";
            // Whitespace-only and null messages are filtered out, so errors {"a", " ", null} leave
            // a single line. A null errors argument gives an empty array rather than null, so
            // Errors can be bound without a check.
            Errors = errors?.Where(m => !string.IsNullOrWhiteSpace(m)).ToArray() ?? new string[0];
            IsReady = true;
        }

        public string Heading { get; }

        public IReadOnlyList<string> Errors { get; }

        public IEnumerable<IResult> Ok()
        {
            // This is set before the close result is yielded, so CompletedSuccessfully is already
            // true by the time the screen closes.
            CompletedSuccessfully = true;
            yield return Close.Screen(this);
        }
    }
}
