/*
 * Declares a sync of quotation comparison managed defines driven by a spreadsheet defines context.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync
{
    public interface ISyncQuotationComparisonManagedDefinesDomainService
    {
        void Sync(ISyncSpreadsheetDefinesContext context);
    }
}
