using Calretec.ExpertEstimation.Client.Models.CostSchedule;

namespace Calretec.ExpertEstimation.Client.Features.DataRelay.PropertyScoring
{
    /// <summary>
    /// Represents an object which represents a mechanism to determine the score of a given cost schedule item property against another.
    /// </summary>
    public interface IPropertyScorer
    {
        /// <summary>
        /// Gets the field representing the this scorer.
        /// </summary>
        DataRelayRankingFields Field { get; }

        /// <summary>
        /// Scores a pair of cost schedule items.
        /// </summary>
        /// <param name="context">The context of the scoring evaluation.</param>
        /// <param name="localItem">The local item against which the evaluation will happen.</param>
        /// <param name="sourceItem">The source item being assessed.</param>
        /// <param name="itemPropertyScores">The set of scores for the property against other items for <paramref name="sourceItem"/>.</param>
        void Score(DataRelayItemScoresContext context, LocalDataRelayScheduleItemViewModelBase localItem, SourceDataRelayScheduleItemViewModelBase sourceItem, DataRelayItemPropertyScores itemPropertyScores);
    }
}
