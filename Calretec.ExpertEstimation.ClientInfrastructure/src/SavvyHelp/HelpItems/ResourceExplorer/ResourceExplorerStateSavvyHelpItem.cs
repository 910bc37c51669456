/*
 * Supplies the help entry for the State grid column. It sets content, target, element type and
 * title, and the base class supplies the rest.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ResourceExplorer
{
    public class ResourceExplorerStateSavvyHelpItem : ResourceExplorerSavvyHelpItemBase
    {
        public override string Content
        {
            get { return ResourceExplorerSavvyDescriptions.State; }
        }

        public override SavvyHelpTarget Target
        {
            // Found in the base class list, so RelatedHelpTargets drops it and returns 27 targets.
            get { return SavvyHelpTarget.ResourceExplorerState; }
        }

        public override SavvyHelpElementType ElementType
        {
            get { return SavvyHelpElementType.GridColumn; }
        }

        public override string Title
        {
            // Joins the two descriptions with a space and adds a colon.
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }
    }
}
