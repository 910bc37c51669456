namespace Calretec.ExpertEstimation.Interfaces
{
    using System.Collections.Generic;

    /// <summary>
    /// Take off calculation result interface.
    /// </summary>
    public interface ITakeOffCalculationResult : ICalculationResult<ITakeOff>, IGetPersisted
    {
        /// <summary>
        /// Gets or sets the total quantity of all take off lines.
        /// </summary>
        decimal Total { get; set; }

        /// <summary>
        /// Gets the collection of <see cref="ITakeOffLineCalculationResult"/>.
        /// </summary>
        List<ITakeOffLineCalculationResult> LineResults { get; }
    }
}
