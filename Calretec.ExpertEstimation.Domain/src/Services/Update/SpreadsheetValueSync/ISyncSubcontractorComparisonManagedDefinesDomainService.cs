/*
 * Declares a sync of subcontractor comparison managed defines driven by a spreadsheet defines
 * context.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync
{
    public interface ISyncSubcontractorComparisonManagedDefinesDomainService
    {
        void Sync(ISyncSpreadsheetDefinesContext context);
    }
}
