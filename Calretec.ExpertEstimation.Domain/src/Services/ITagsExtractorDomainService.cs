/*
 * Declares tag extraction that returns a string-to-int dictionary. Its five overloads differ only
 * in input: updatable cost estimates, cost estimate domain models, cost estimate lines, line
 * domain models, or raw tag lines.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface ITagsExtractorDomainService
    {
        Dictionary<string, int> GetTags(IEnumerable<IUpdatableCostEstimate> costEstimates);
        Dictionary<string, int> GetTags(IEnumerable<ICostEstimateDomainModel> costEstimates);
        Dictionary<string, int> GetTags(IEnumerable<ICostEstimateLine> costEstimateLines);

        Dictionary<string, int> GetTags(IEnumerable<ICostEstimateLineDomainModel> costEstimateLines);

        Dictionary<string, int> GetTags(IEnumerable<string> tagLines);
    }
}
