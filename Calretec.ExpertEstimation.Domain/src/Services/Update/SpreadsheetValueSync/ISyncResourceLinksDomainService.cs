/*
 * Declares a sync of resource links driven by a spreadsheet defines context.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync
{
    public interface ISyncResourceLinksDomainService
    {
        void Sync(ISyncSpreadsheetDefinesContext context);
    }
}
