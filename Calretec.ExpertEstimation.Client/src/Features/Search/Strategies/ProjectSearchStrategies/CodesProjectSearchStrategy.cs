/*
 * Finds codes whose name, description or unit contains the search string, across all code sets
 * returned by the code provider. Each field is checked by its own query with a case-insensitive
 * invariant-culture comparison. The three result groups go into one list: name matches first, then
 * description matches, then unit matches. A code that matches in two fields therefore gives two
 * results, each tagged with the field that matched.
 */
using Calretec.ExpertEstimation.Client.Features.Search.ResultModels;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.Enums.Search;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.Features.Search.Strategies.ProjectSearchStrategies
{
    public class CodesProjectSearchStrategy : IProjectSearchStrategy
    {
        private readonly ICodeProvider _codeProvider;

        public CodesProjectSearchStrategy()
        {
        }

        public CodesProjectSearchStrategy(ICodeProvider codeProvider)
        {
            _codeProvider = codeProvider;
        }

        /// <summary>
        /// Marks this strategy as the one that serves the Codes search area.
        /// </summary>
        public SearchArea SearchArea => SearchArea.Codes;

        public IEnumerable<SearchResultModel> DoSearch(ISearchStrategyContext searchContext)
        {
            var codeSets = _codeProvider.GetAllCodeSets();

            // Pairs each code with its owning set so the result can carry the set's id and name.
            // Sets with no items are dropped before flattening. The first constructor argument is
            // the matched text, which here is the code name.
            var matchesByName = codeSets
                .Select(codeSet => new { codeSet, codes = codeSet.Items })
                .Where(a => a.codes.Any())
                .SelectMany(a => a.codes, (a, code) => new { a, code })
                .Where(a => a.code.Name.SearchWithin(searchContext.SearchString, StringComparison.InvariantCultureIgnoreCase))
                .Select(a => new CodesProjectSearchResultModel(a.code.Name, a.a.codeSet.Id, a.a.codeSet.Name, 
                    a.code.Name, a.code.Id, CodesResultField.Name));

            // Same shape as the name query, except the matched text passed first is the code's
            // description.
            var matchesByDescription = codeSets
                .Select(codeSet => new { codeSet, codes = codeSet.Items })
                .Where(a => a.codes.Any())
                .SelectMany(a => a.codes, (a, code) => new { a, code })
                .Where(a => a.code.Description.SearchWithin(searchContext.SearchString, StringComparison.InvariantCultureIgnoreCase))
                .Select(a => new CodesProjectSearchResultModel(a.code.Description, a.a.codeSet.Id, a.a.codeSet.Name, 
                    a.code.Name, a.code.Id, CodesResultField.Description));

            // Same again for the unit field, with the unit as the matched text.
            var matchesByUnit = codeSets
                .Select(codeSet => new { codeSet, codes = codeSet.Items })
                .Where(a => a.codes.Any())
                .SelectMany(a => a.codes, (a, code) => new { a, code })
                .Where(a => a.code.Unit.SearchWithin(searchContext.SearchString, StringComparison.InvariantCultureIgnoreCase))
                .Select(a => new CodesProjectSearchResultModel(a.code.Unit, a.a.codeSet.Id, a.a.codeSet.Name, 
                    a.code.Name, a.code.Id, CodesResultField.Unit));

            // The three queries are deferred, so matching runs only when AddRange enumerates them,
            // in the order below.
            var matches = new List<CodesProjectSearchResultModel>();

            matches.AddRange(matchesByName);
            matches.AddRange(matchesByDescription);
            matches.AddRange(matchesByUnit);

            return matches;
        }
    }
}
