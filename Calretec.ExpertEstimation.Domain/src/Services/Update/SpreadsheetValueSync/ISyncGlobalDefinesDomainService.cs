/*
 * Declares a sync of global defines driven by a spreadsheet defines context.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync
{
    public interface ISyncGlobalDefinesDomainService
    {
        void Sync(ISyncSpreadsheetDefinesContext context);
    }
}
