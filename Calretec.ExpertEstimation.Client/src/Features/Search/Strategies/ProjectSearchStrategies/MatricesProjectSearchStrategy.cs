/*
 * Finds matrices from the injected matrix provider whose name, description or unit satisfies
 * SearchWithin against the search string, working locally like the global-defines search. Each
 * match becomes a result with the matched text, the matrix id and name, and a tag for the field,
 * so one matrix can yield up to three results. The provider is set only by the constructor that
 * takes it.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Search.ResultModels;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.Enums.Search;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.Search.Strategies.ProjectSearchStrategies
{
    public class MatricesProjectSearchStrategy : IProjectSearchStrategy
    {
        private readonly IMatrixProvider _matrixProvider;

        public MatricesProjectSearchStrategy()
        {
            
        }

        public MatricesProjectSearchStrategy(
            IMatrixProvider matrixProvider)
        {
            _matrixProvider = matrixProvider;
        }

        public SearchArea SearchArea => SearchArea.Matrices;

        public IEnumerable<SearchResultModel> DoSearch(ISearchStrategyContext searchContext)
        {
            // GetAllMatrices is called once, and each of the three deferred queries enumerates its
            // result when AddRange runs them.
            var matrices = _matrixProvider.GetAllMatrices();

            IEnumerable<MatricesProjectSearchResultModel> matchingNames = matrices
               .Where(i => i.MatrixName.SearchWithin(searchContext.SearchString))
               .Select(i => new MatricesProjectSearchResultModel(i.MatrixName, i.Id, i.MatrixName, MatricesSearchResultField.Name));

            IEnumerable<MatricesProjectSearchResultModel> matchingDescriptions = matrices
               .Where(i => i.Description.SearchWithin(searchContext.SearchString))
               .Select(i => new MatricesProjectSearchResultModel(i.Description, i.Id, i.MatrixName, MatricesSearchResultField.Description));

            IEnumerable<MatricesProjectSearchResultModel> matchingUnits = matrices
               .Where(i => i.Unit.SearchWithin(searchContext.SearchString))
               .Select(i => new MatricesProjectSearchResultModel(i.Unit, i.Id, i.MatrixName, MatricesSearchResultField.Unit));

            // Order is all name matches, then descriptions, then units; within each group,
            // matrices keep the order the provider returned them in.
            List<MatricesProjectSearchResultModel> result = new List<MatricesProjectSearchResultModel>();
            result.AddRange(matchingNames);
            result.AddRange(matchingDescriptions);
            result.AddRange(matchingUnits);

            return result;
        }
    }
}
