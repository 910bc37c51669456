/*
 * Message about the spreadsheet link column's usability. It adds nothing to
 * NotScopedColumnUsabilityUpdatedMessage and passes both flags, column-chooser presence and
 * read-only state, straight to that base.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.GlobalDefines
{
    public class GlobalDefineSpreadsheetLinkColumnVisibilityUpdatedClientMessage : NotScopedColumnUsabilityUpdatedMessage
    {
        public GlobalDefineSpreadsheetLinkColumnVisibilityUpdatedClientMessage(
            bool isColumnInColumnChooser,
            bool isColumnReadOnly)
            : base(
                  isColumnInColumnChooser,
                  isColumnReadOnly)
        { }
    }
}
