/*
 * Supplies the help entry for the Currency grid column on top of
 * ResourceExplorerSavvyHelpItemBase. Only the content, target, element type and title are set
 * here.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ResourceExplorer
{
    public class ResourceExplorerCurrencySavvyHelpItem : ResourceExplorerSavvyHelpItemBase
    {
        public override string Content
        {
            get { return ResourceExplorerSavvyDescriptions.Currency; }
        }

        public override SavvyHelpTarget Target
        {
            // RelatedHelpTargets compares against this value, so Currency is dropped from the base
            // class list and the other 27 targets remain.
            get { return SavvyHelpTarget.ResourceExplorerCurrency; }
        }

        public override SavvyHelpElementType ElementType
        {
            get { return SavvyHelpElementType.GridColumn; }
        }

        public override string Title
        {
            // Built from the two enum descriptions plus a trailing colon.
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }
    }
}
