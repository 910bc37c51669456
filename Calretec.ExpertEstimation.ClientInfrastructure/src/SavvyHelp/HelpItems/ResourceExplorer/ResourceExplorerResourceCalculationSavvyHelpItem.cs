/*
 * Supplies the help entry for the Resource Calculation grid column. Content comes from
 * ResourceExplorerSavvyDescriptions, and the base class supplies area, parent, help page and
 * related targets.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ResourceExplorer
{
    public class ResourceExplorerResourceCalculationSavvyHelpItem : ResourceExplorerSavvyHelpItemBase
    {
        public override string Content
        {
            get { return ResourceExplorerSavvyDescriptions.ResourceCalculation; }
        }

        public override SavvyHelpTarget Target
        {
            // This target is one entry of the base class list, so RelatedHelpTargets returns the
            // other 27.
            get { return SavvyHelpTarget.ResourceExplorerResourceCalculation; }
        }

        public override SavvyHelpElementType ElementType
        {
            get { return SavvyHelpElementType.GridColumn; }
        }

        public override string Title
        {
            // Target and element type descriptions joined with a space, then a colon.
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }
    }
}
