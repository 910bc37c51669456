using System;
using System.Threading;

namespace Calretec.ExpertEstimation.Client.Features.DataRelay.PropertyScoring
{
    /// <summary>
    /// Scores local against source cost schedule items and reports progress while doing so.
    /// </summary>
    public interface IDataRelayItemScoringService
    {
        /// <summary>
        /// Scores the cost schedule items between local and source according to the given context.
        /// </summary>
        /// <param name="context">The context of the evaluation.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        void ScoreItems(DataRelayItemScoresContext context, CancellationToken cancellationToken);

        /// <summary>
        /// Event raised to report the progress of the <see cref="ScoreItems"/> method.
        /// </summary>
        event EventHandler<DataRelayScoringProgressChangedEventArgs> ProgressChanged;
    }
}
