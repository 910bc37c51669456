/*
 * Records only a view id and a version number for the individual resource flow graph content view.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class IndividualResourceFlowGraphContentViewLayoutModel : IViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
    }
}
