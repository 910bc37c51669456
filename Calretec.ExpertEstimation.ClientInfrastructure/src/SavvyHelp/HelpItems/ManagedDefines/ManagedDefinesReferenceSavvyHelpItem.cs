/*
 * Provides the help entry for the Reference grid column of the Managed Defines area. It pairs the
 * Reference text with column metadata, related links and the shared window page.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ManagedDefines
{
    public class ManagedDefinesReferenceSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => ManagedDefinesSavvyDescriptions.Reference;

        public SavvyHelpTarget Target => SavvyHelpTarget.ManagedDefinesReference;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.ManagedDefines;

        /// <summary>
        /// Derived from the target and GridColumn descriptions, joined by a space, with a colon at
        /// the end.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Lists Index, Name, Value, Description, the two spreadsheet columns and the window,
        /// leaving out Reference itself. A new list is built on each read.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ManagedDefinesIndex,
            SavvyHelpTarget.ManagedDefinesName,
            SavvyHelpTarget.ManagedDefinesValue,
            SavvyHelpTarget.ManagedDefinesDescription,
            SavvyHelpTarget.ManagedDefinesSpreadsheetNamedReference,
            SavvyHelpTarget.ManagedDefinesSpreadsheetValue,
            SavvyHelpTarget.ManagedDefinesWindow,
        }
        .Select(t => new RelatedSavvyHelpTarget(t))
        .ToList();

        /// <summary>
        /// The page name must match a file that is actually shipped in the help set.
        /// </summary>
        public string HelpFilePage => "Managed_Defines_Window.htm";
    }
}
