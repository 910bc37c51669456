using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects
{
    /// <summary>
    /// Asked before a project that has attachments is exported: with them, without them, or not
    /// at all (cancel leaves CompletedSuccessfully false).
    /// </summary>
    public class ExportWithAttachmentsViewModel : PopupViewModel
    {
        public ExportWithAttachmentsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
            DisplayName = "Export";
            IsReady = true;
        }

        /// <summary>
        /// The user's choice; only meaningful when the dialog completed successfully.
        /// </summary>
        public bool ExportAttachments { get; private set; }

        public IEnumerable<IResult> ExportWith()
        {
            return Complete(true);
        }

        public IEnumerable<IResult> ExportWithout()
        {
            return Complete(false);
        }

        public IEnumerable<IResult> Cancel()
        {
            yield return Close.Screen(this);
        }

        private IEnumerable<IResult> Complete(bool exportAttachments)
        {
            ExportAttachments = exportAttachments;
            CompletedSuccessfully = true;
            yield return Close.Screen(this);
        }
    }
}
