/*
 * Supplies the help entry for the Information grid column. It reuses the shared base for area,
 * parent window target, help page and related targets.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ResourceExplorer
{
    public class ResourceExplorerInformationSavvyHelpItem : ResourceExplorerSavvyHelpItemBase
    {
        public override string Content
        {
            get { return ResourceExplorerSavvyDescriptions.Information; }
        }

        public override SavvyHelpTarget Target
        {
            // This is the first entry in the base class list, so the related list for this item
            // starts at Resource Name and holds 27 targets.
            get { return SavvyHelpTarget.ResourceExplorerInformation; }
        }

        public override SavvyHelpElementType ElementType
        {
            get { return SavvyHelpElementType.GridColumn; }
        }

        public override string Title
        {
            // Target and element type descriptions joined by a space, ending in a colon.
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }
    }
}
