/*
 * Supplies the help entry for the Resource Calculation Result grid column. It fills the four
 * abstract members of the base class, which derives the related targets from the Target given
 * here.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ResourceExplorer
{
    public class ResourceExplorerResourceCalculationResultSavvyHelpItem : ResourceExplorerSavvyHelpItemBase
    {
        public override string Content
        {
            get { return ResourceExplorerSavvyDescriptions.ResourceCalculationResult; }
        }

        public override SavvyHelpTarget Target
        {
            // Found in the base class list, so this item's related targets are the other 27
            // entries.
            get { return SavvyHelpTarget.ResourceExplorerResourceCalculationResult; }
        }

        public override SavvyHelpElementType ElementType
        {
            get { return SavvyHelpElementType.GridColumn; }
        }

        public override string Title
        {
            // Uses the "{0} {1}:" pattern with the target description first and the element type
            // description second.
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }
    }
}
