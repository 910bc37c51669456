/*
 * Supplies the help entry for the Resource Name grid column. It sets the item-specific members,
 * and everything else comes from ResourceExplorerSavvyHelpItemBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ResourceExplorer
{
    public class ResourceExplorerResourceNameSavvyHelpItem : ResourceExplorerSavvyHelpItemBase
    {
        public override string Content
        {
            get { return ResourceExplorerSavvyDescriptions.ResourceName; }
        }

        public override SavvyHelpTarget Target
        {
            // Listed in the base class, so it is left out of its own related targets, leaving 27.
            get { return SavvyHelpTarget.ResourceExplorerResourceName; }
        }

        public override SavvyHelpElementType ElementType
        {
            get { return SavvyHelpElementType.GridColumn; }
        }

        public override string Title
        {
            // Fills "{0} {1}:" with the target and element type descriptions.
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }
    }
}
