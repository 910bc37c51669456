/*
 * Supplies the help entry for the Description grid column. The base class supplies everything but
 * these four members, including related targets worked out from Target.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ResourceExplorer
{
    public class ResourceExplorerDescriptionSavvyHelpItem : ResourceExplorerSavvyHelpItemBase
    {
        public override string Content
        {
            get { return ResourceExplorerSavvyDescriptions.Description; }
        }

        public override SavvyHelpTarget Target
        {
            // Listed in the base class, so RelatedHelpTargets returns 27 entries, all except this
            // one.
            get { return SavvyHelpTarget.ResourceExplorerDescription; }
        }

        public override SavvyHelpElementType ElementType
        {
            get { return SavvyHelpElementType.GridColumn; }
        }

        public override string Title
        {
            // Joins the target and element type descriptions in the "{0} {1}:" pattern.
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }
    }
}
