/*
 * Supplies the help entry for the Comparison Name grid column. The text and target are fixed here,
 * and the base class adds the shared area, parent, help page and related targets.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ResourceExplorer
{
    public class ResourceExplorerComparisonNameSavvyHelpItem : ResourceExplorerSavvyHelpItemBase
    {
        public override string Content
        {
            get { return ResourceExplorerSavvyDescriptions.ComparisonName; }
        }

        public override SavvyHelpTarget Target
        {
            // Matches an entry in the base class list, so this item's related targets are the
            // other 27.
            get { return SavvyHelpTarget.ResourceExplorerComparisonName; }
        }

        public override SavvyHelpElementType ElementType
        {
            get { return SavvyHelpElementType.GridColumn; }
        }

        public override string Title
        {
            // Fills the "{0} {1}:" pattern with the target and element type descriptions, so the
            // title ends in a colon.
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }
    }
}
