/*
 * Provides the help entry for the Index grid column of the Managed Defines area. All of its values
 * are fixed, so repeated reads give the same result.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ManagedDefines
{
    public class ManagedDefinesIndexSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// Text comes from the Index member of the static ManagedDefinesSavvyDescriptions holder.
        /// </summary>
        public string Content => ManagedDefinesSavvyDescriptions.Index;

        public SavvyHelpTarget Target => SavvyHelpTarget.ManagedDefinesIndex;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.ManagedDefines;

        /// <summary>
        /// The title is derived each time: the target's description, then the column element type's
        /// description, then a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Returns a fresh list on each read that holds every target of this group except Index.
        /// Each target is wrapped in a RelatedSavvyHelpTarget in the order shown.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ManagedDefinesName,
            SavvyHelpTarget.ManagedDefinesValue,
            SavvyHelpTarget.ManagedDefinesDescription,
            SavvyHelpTarget.ManagedDefinesReference,
            SavvyHelpTarget.ManagedDefinesSpreadsheetNamedReference,
            SavvyHelpTarget.ManagedDefinesSpreadsheetValue,
            SavvyHelpTarget.ManagedDefinesWindow,
        }
        .Select(t => new RelatedSavvyHelpTarget(t))
        .ToList();

        public string HelpFilePage => "Managed_Defines_Window.htm";
    }
}
