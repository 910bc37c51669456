/*
 * Finds global defines whose name, description, reference or spreadsheet named reference satisfies
 * SearchWithin against the context's search string, using the defines held by the injected
 * provider. Each field is tested in its own query. Every match becomes a result carrying the
 * matched field's text, the define's name and a tag naming that field. A define that matches in
 * several fields therefore appears once per field. The provider is set only by the constructor
 * that takes it.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Search.ResultModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Enums.Search;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.Search.Strategies.ProjectSearchStrategies
{
    public class GlobalDefinesProjectSearchStrategy : IProjectSearchStrategy
    {
        private readonly IGlobalDefinesProvider _globalDefinesProvider;

        public GlobalDefinesProjectSearchStrategy()
        {
            
        }

        public GlobalDefinesProjectSearchStrategy(IGlobalDefinesProvider globalDefinesProvider)
        {
            _globalDefinesProvider = globalDefinesProvider;
        }

        public SearchArea SearchArea => SearchArea.GlobalDefines;

        public IEnumerable<SearchResultModel> DoSearch(ISearchStrategyContext searchContext)
        {
            var globalDefines = _globalDefinesProvider.Defines;

            // The four queries are deferred, and each makes its own pass over the defines when
            // AddRange enumerates it. A name match passes the name twice, as both the matched text
            // and the identifier.
            IEnumerable<GlobalDefinesProjectSearchResultModel> matchingNames = globalDefines
               .Where(i => i.Name.SearchWithin(searchContext.SearchString))
               .Select(gd => new GlobalDefinesProjectSearchResultModel(gd.Name, gd.Name, GlobalDefinesSearchResultField.Name));

            IEnumerable<GlobalDefinesProjectSearchResultModel> matchingDescriptions = globalDefines
               .Where(i => i.Description.SearchWithin(searchContext.SearchString))
               .Select(gd => new GlobalDefinesProjectSearchResultModel(gd.Description, gd.Name, GlobalDefinesSearchResultField.Description));

            IEnumerable<GlobalDefinesProjectSearchResultModel> matchingReferences = globalDefines
               .Where(i => i.Reference.SearchWithin(searchContext.SearchString))
               .Select(gd => new GlobalDefinesProjectSearchResultModel(gd.Reference, gd.Name, GlobalDefinesSearchResultField.Reference));

            IEnumerable<GlobalDefinesProjectSearchResultModel> matchingSpreadsheetNamedReferences = globalDefines
               .Where(i => i.SpreadsheetNamedReference.SearchWithin(searchContext.SearchString))
               .Select(gd => new GlobalDefinesProjectSearchResultModel(gd.SpreadsheetNamedReference, gd.Name, GlobalDefinesSearchResultField.NamedCell));

            // Results are ordered by field, not by define: all name matches, then descriptions,
            // references and named cells. For example, if a define named Rate also has a matching
            // description Rate per hour, the list holds (Rate, Rate, Name) first and later (Rate
            // per hour, Rate, Description).
            List<GlobalDefinesProjectSearchResultModel> result = new List<GlobalDefinesProjectSearchResultModel>();
            result.AddRange(matchingNames);
            result.AddRange(matchingDescriptions);
            result.AddRange(matchingReferences);
            result.AddRange(matchingSpreadsheetNamedReferences);

            return result;
        }
    }
}
