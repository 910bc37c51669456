/*
 * Contract for converting one imported comparison into a quotation comparison export model, given
 * the shared import result.
 */
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public interface IComparisonMapper
    {
        QuotationComparisonExportModel MapQuotationComparision(VOComparison comparison, ImportResult result);
    }
}
