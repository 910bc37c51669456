/*
 * Declares a sync of resource calculation template managed defines driven by a spreadsheet defines
 * context.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync
{
    public interface ISyncResourceCalculationTemplateManagedDefinesDomainService
    {
        void Sync(ISyncSpreadsheetDefinesContext context);
    }
}
