using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.Features.DataRelay.PropertyRanking
{
    /// <summary>
    /// Represents an object which ranks the scores of a set of <see cref="DataRelayItemPropertyScores"/> kvps.
    /// </summary>
    public interface IDataRelayPropertyRanker
    {
        /// <summary>
        /// Ranks the given set of item scores.
        /// </summary>
        /// <param name="itemPropertyScores">The scores for referenced item.</param>
        /// <param name="propertyRankingsByItemId">The set of rankings identified by item id.</param>
        void RankProperty(IEnumerable<DataRelayItemPropertyScores> itemPropertyScores, IDictionary<System.Guid, DataRelayItemPropertyRankings> propertyRankingsByItemId);
    }
}
