/*
 * Stores the view id, the version number and the CashFlowDisplayPeriod chosen for displaying the
 * individual resource flow graph.
 */
using PropertyChanged;
using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class IndividualResourceFlowGraphOptionsViewLayoutModel : IViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public CashFlowDisplayPeriod DisplayAsPeriod { get; set; }
    }
}
