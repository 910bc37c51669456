/*
 * Supplies the help entry for the Rate Adjustment grid column. The text comes from
 * ResourceExplorerSavvyDescriptions, and the rest of the help item data comes from the base class.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ResourceExplorer
{
    public class ResourceExplorerRateAdjustmentSavvyHelpItem : ResourceExplorerSavvyHelpItemBase
    {
        public override string Content
        {
            get { return ResourceExplorerSavvyDescriptions.RateAdjustment; }
        }

        public override SavvyHelpTarget Target
        {
            // Matches one entry of the base class list, so that entry is skipped and 27 related
            // targets are returned.
            get { return SavvyHelpTarget.ResourceExplorerRateAdjustment; }
        }

        public override SavvyHelpElementType ElementType
        {
            get { return SavvyHelpElementType.GridColumn; }
        }

        public override string Title
        {
            // Fills the "{0} {1}:" pattern with the two descriptions.
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }
    }
}
