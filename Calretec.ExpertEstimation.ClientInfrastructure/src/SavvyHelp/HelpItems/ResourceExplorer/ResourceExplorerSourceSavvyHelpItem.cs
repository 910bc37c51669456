/*
 * Supplies the help entry for the Source grid column. The text comes from
 * ResourceExplorerSavvyDescriptions, and the base class supplies area, parent, page and related
 * targets.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ResourceExplorer
{
    public class ResourceExplorerSourceSavvyHelpItem : ResourceExplorerSavvyHelpItemBase
    {
        public override string Content
        {
            get { return ResourceExplorerSavvyDescriptions.Source; }
        }

        public override SavvyHelpTarget Target
        {
            // Matches one entry of the base class list, so the related list has the other 27.
            get { return SavvyHelpTarget.ResourceExplorerSource; }
        }

        public override SavvyHelpElementType ElementType
        {
            get { return SavvyHelpElementType.GridColumn; }
        }

        public override string Title
        {
            // Built from the target and element type descriptions.
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }
    }
}
