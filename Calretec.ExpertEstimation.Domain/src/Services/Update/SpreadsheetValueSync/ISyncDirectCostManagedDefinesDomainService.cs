/*
 * Declares a sync of direct cost managed defines driven by a spreadsheet defines context.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync
{
    public interface ISyncDirectCostManagedDefinesDomainService
    {
        void Sync(ISyncSpreadsheetDefinesContext context);
    }
}
