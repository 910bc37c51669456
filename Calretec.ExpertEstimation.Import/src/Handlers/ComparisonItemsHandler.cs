/*
 * Builds result.Project.QuotationComparisons from the project's comparisons, keeping only those
 * with CmpType 0 and mapping each through the comparison mapper, which also receives the import
 * result; with none, it assigns an empty array.
 */
using Calretec.ExpertEstimation.Import.Mappers;
using Calretec.ExpertEstimation.Import.Model;
using System.Linq;

namespace Calretec.ExpertEstimation.Import.Handlers
{
    public class ComparisonItemsHandler : IHandler
    {
        private readonly IComparisonMapper _mapper;
        public ComparisonItemsHandler(IComparisonMapper mapper)
        {
            _mapper = mapper;
        }
        public int Order => HandlerOrder.Comparisons;

        public void Handle(IVOProject voproject, ImportResult result)
        {
            var comparisonItems  = voproject.Comparisons.Where(comp => comp.CmpType == 0).Select(comp=>_mapper.MapQuotationComparision(comp,result)).ToArray();
            result.Project.QuotationComparisons = comparisonItems;
        }
    }
}
