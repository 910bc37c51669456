using System.Collections.Generic;
using System.Text;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.OpeningNote
{
    /// <summary>
    /// Shows a project's opening note (read only) when the project opens; Ok closes it.
    /// </summary>
    public class OpeningNotePopupViewModel : PopupViewModel
    {
        public delegate OpeningNotePopupViewModel Factory(string projectName, string openingNote);

        public OpeningNotePopupViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, string projectName, string openingNote)
            : base(clientEventBroker, securityProvider)
        {
            DisplayName = string.IsNullOrWhiteSpace(projectName) ? "Opening Note" : $"Opening Note - {projectName}";
            OpeningNote = openingNote ?? string.Empty;
            IsReady = true;
        }

        /// <summary>
        /// The note as stored with the project's properties (rich text).
        /// </summary>
        public string OpeningNote { get; }

        /// <summary>
        /// The note as the editor opens it.
        /// </summary>
        public byte[] OpeningNoteDocument => Encoding.UTF8.GetBytes(OpeningNote);

        public IEnumerable<IResult> Ok()
        {
            CompletedSuccessfully = true;
            yield return Close.Screen(this);
        }
    }
}
