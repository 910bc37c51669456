/*
 * Provides the help entry for the spreadsheet value grid column of the Managed Defines area. It
 * pairs the NamedCellValue text with column metadata and links.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ManagedDefines
{
    public class ManagedDefinesSpreadsheetValueSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// The text is read from the NamedCellValue member of ManagedDefinesSavvyDescriptions.
        /// </summary>
        public string Content => ManagedDefinesSavvyDescriptions.NamedCellValue;

        public SavvyHelpTarget Target => SavvyHelpTarget.ManagedDefinesSpreadsheetValue;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.ManagedDefines;

        /// <summary>
        /// Built on each read as the target's description, a space, the GridColumn description and
        /// a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Returns a new list of the other column targets plus the window target, without this
        /// item's own target. Callers may change the list freely.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ManagedDefinesIndex,
            SavvyHelpTarget.ManagedDefinesName,
            SavvyHelpTarget.ManagedDefinesValue,
            SavvyHelpTarget.ManagedDefinesDescription,
            SavvyHelpTarget.ManagedDefinesReference,
            SavvyHelpTarget.ManagedDefinesSpreadsheetNamedReference,
            SavvyHelpTarget.ManagedDefinesWindow,
        }
        .Select(t => new RelatedSavvyHelpTarget(t))
        .ToList();

        /// <summary>
        /// Points to the same help page as its sibling column entries.
        /// </summary>
        public string HelpFilePage => "Managed_Defines_Window.htm";
    }
}
