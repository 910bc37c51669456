/*
 * Supplies the help entry for the Rate Last Changed grid column. It sets only content, target,
 * element type and title; the base class supplies the shared parent, page and related targets.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ResourceExplorer
{
    public class ResourceExplorerRateLastChangedSavvyHelpItem : ResourceExplorerSavvyHelpItemBase
    {
        public override string Content
        {
            get { return ResourceExplorerSavvyDescriptions.RateLastChanged; }
        }

        public override SavvyHelpTarget Target
        {
            // Present in the base class list, so RelatedHelpTargets excludes it and yields the
            // remaining 27 in list order.
            get { return SavvyHelpTarget.ResourceExplorerRateLastChanged; }
        }

        public override SavvyHelpElementType ElementType
        {
            get { return SavvyHelpElementType.GridColumn; }
        }

        public override string Title
        {
            // Built from the target and element type descriptions with a trailing colon.
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }
    }
}
