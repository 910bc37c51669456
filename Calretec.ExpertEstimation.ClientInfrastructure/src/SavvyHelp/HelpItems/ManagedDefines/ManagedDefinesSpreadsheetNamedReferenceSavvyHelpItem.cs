/*
 * Provides the help entry for the spreadsheet named-reference grid column of the Managed Defines
 * area. It links to the sibling columns and the window.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ManagedDefines
{
    public class ManagedDefinesSpreadsheetNamedReferenceSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// Note that the text comes from the NamedCell member, which is not named after the target.
        /// </summary>
        public string Content => ManagedDefinesSavvyDescriptions.NamedCell;

        public SavvyHelpTarget Target => SavvyHelpTarget.ManagedDefinesSpreadsheetNamedReference;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.ManagedDefines;

        /// <summary>
        /// Recomputed on each read from the two enum descriptions, with a space between them and a
        /// trailing colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Every read yields a separate list holding the seven other targets of this group. This
        /// item's own target is left out, so it does not list itself as related.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ManagedDefinesIndex,
            SavvyHelpTarget.ManagedDefinesName,
            SavvyHelpTarget.ManagedDefinesValue,
            SavvyHelpTarget.ManagedDefinesDescription,
            SavvyHelpTarget.ManagedDefinesReference,
            SavvyHelpTarget.ManagedDefinesSpreadsheetValue,
            SavvyHelpTarget.ManagedDefinesWindow,
        }
        .Select(t => new RelatedSavvyHelpTarget(t))
        .ToList();

        /// <summary>
        /// The same page is used by every Managed Defines column entry.
        /// </summary>
        public string HelpFilePage => "Managed_Defines_Window.htm";
    }
}
