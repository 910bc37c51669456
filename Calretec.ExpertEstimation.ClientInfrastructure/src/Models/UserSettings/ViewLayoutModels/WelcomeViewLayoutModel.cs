/*
 * Carries only ViewId and VersionNumber, with no view-specific settings.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class WelcomeViewLayoutModel : IViewLayoutModel
    {
        public Guid ViewId { get; set; }

        public string VersionNumber { get; set; }
    }
}
