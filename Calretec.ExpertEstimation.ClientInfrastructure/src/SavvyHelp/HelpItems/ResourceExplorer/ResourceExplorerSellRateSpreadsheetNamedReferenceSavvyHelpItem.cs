/*
 * Supplies the help entry for the Sell Rate Spreadsheet Named Reference grid column. It fills the
 * four abstract members, and the base class supplies area, parent, help page and related targets.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ResourceExplorer
{
    public class ResourceExplorerSellRateSpreadsheetNamedReferenceSavvyHelpItem : ResourceExplorerSavvyHelpItemBase
    {
        public override string Content
        {
            get { return ResourceExplorerSavvyDescriptions.SellRateSpreadsheetNamedReference; }
        }

        public override SavvyHelpTarget Target
        {
            // The base class list holds the Base Rate spreadsheet targets but not this one, so
            // RelatedHelpTargets returns all 28 entries.
            get { return SavvyHelpTarget.ResourceExplorerSellRateSpreadsheetNamedReference; }
        }

        public override SavvyHelpElementType ElementType
        {
            get { return SavvyHelpElementType.GridColumn; }
        }

        public override string Title
        {
            // Joins the target and element type descriptions in "{0} {1}:".
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }
    }
}
