/*
 * Supplies the help entry for the Resource Explorer Code grid column. It fills in the four
 * abstract members of ResourceExplorerSavvyHelpItemBase, and the base class adds the area, the
 * parent target, the help page and the related targets.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ResourceExplorer
{
    public class ResourceExplorerCodeSavvyHelpItem : ResourceExplorerSavvyHelpItemBase
    {
        public override string Content
        {
            get { return ResourceExplorerSavvyDescriptions.Code; }
        }

        /// <summary>
        /// This target is in the base class list, so RelatedHelpTargets leaves it out and returns
        /// the other 27 entries in list order.
        /// </summary>
        public override SavvyHelpTarget Target
        {
            get { return SavvyHelpTarget.ResourceExplorerCode; }
        }

        public override SavvyHelpElementType ElementType
        {
            get { return SavvyHelpElementType.GridColumn; }
        }

        public override string Title
        {
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }
    }
}
