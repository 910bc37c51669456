using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.Features.DataRelay.PropertyRanking
{
    /// <summary>
    /// Represents an object which ranks the scores of a set of <see cref="DataRelayItemPropertyScores"/> kvps.
    /// </summary>
    public interface IDataRelayPropertyRankingService
    {
        /// <summary>
        /// Determines the ranks of item scores.
        /// </summary>
        /// <param name="itemPropertyScores">The collection of item scores.</param>
        /// <returns>The ranks for each column.</returns>
        IEnumerable<DataRelayItemPropertyRankings> EvaluateItemRanksByProperty(IEnumerable<DataRelayItemPropertyScores> itemPropertyScores);
    }
}
