namespace Calretec.ExpertEstimation.Interfaces
{
    using System;

    /// <summary>
    /// Resource calculation result interface.
    /// </summary>
    public interface IResourceCalculationResult : ICalculationResult<IResource>, IResourceCalculationResultSummary, IShard
    {
        /// <summary>
        /// Gets nullable date and time of the resource rate that was last changed.
        /// </summary>
        DateTimeOffset? RateLastChanged { get; }
    }
}
