namespace Calretec.ExpertEstimation.Interfaces
{
    using System.Collections.Generic;

    /// <summary>
    /// Take off interface.
    /// </summary>
    public interface ITakeOff : IGetPersisted
    {
        /// <summary>
        /// Gets the collection of take off lines.
        /// </summary>
        IEnumerable<ITakeOffLine> Lines { get; }
    }
}
