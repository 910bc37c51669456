/*
 * Holds only a view id and a version number for the individual resource flow graph view.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class IndividualResourceFlowGraphViewLayoutModel : IViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
    }
}
