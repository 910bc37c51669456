/*
 * Provides the fixed help entry for the Description grid column of the Managed Defines area. It
 * pairs text from ManagedDefinesSavvyDescriptions with a target, an element type, an area, a
 * title, related targets and a help page.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ManagedDefines
{
    public class ManagedDefinesDescriptionSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => ManagedDefinesSavvyDescriptions.Description;

        public SavvyHelpTarget Target => SavvyHelpTarget.ManagedDefinesDescription;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.ManagedDefines;

        /// <summary>
        /// Built again on every read from the two descriptions, joined by a space and ending with a
        /// colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Every read builds a new list, so a caller can change it without affecting later reads.
        /// It names the six other column targets and the window target, but not this item's own.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ManagedDefinesIndex,
            SavvyHelpTarget.ManagedDefinesName,
            SavvyHelpTarget.ManagedDefinesValue,
            SavvyHelpTarget.ManagedDefinesReference,
            SavvyHelpTarget.ManagedDefinesSpreadsheetNamedReference,
            SavvyHelpTarget.ManagedDefinesSpreadsheetValue,
            SavvyHelpTarget.ManagedDefinesWindow,
        }
        .Select(t => new RelatedSavvyHelpTarget(t))
        .ToList();

        /// <summary>
        /// Page name is a plain literal, so renaming the help file means editing it here.
        /// </summary>
        public string HelpFilePage => "Managed_Defines_Window.htm";
    }
}
