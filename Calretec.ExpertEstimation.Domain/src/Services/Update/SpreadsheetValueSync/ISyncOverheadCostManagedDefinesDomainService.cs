/*
 * Declares a sync of overhead cost managed defines driven by a spreadsheet defines context.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync
{
    public interface ISyncOverheadCostManagedDefinesDomainService
    {
        void Sync(ISyncSpreadsheetDefinesContext context);
    }
}
