namespace Calretec.ExpertEstimation.Interfaces
{
    using System.Collections.Generic;

    /// <summary>
    /// Take off define list interface.
    /// </summary>
    public interface ITakeOffDefineList : IGetPersisted
    {
        /// <summary>
        /// Gets the collection of <see cref="ITakeOffDefine"/>.
        /// </summary>
        IEnumerable<ITakeOffDefine> Items { get; }
    }
}
