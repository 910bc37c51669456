namespace Calretec.ExpertEstimation.Interfaces
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Take off attribute list interface.
    /// </summary>
    public interface ITakeOffAttributeList : IGetPersisted
    {
        /// <summary>
        /// Gets the lock id.
        /// </summary>
        Guid LockId { get; }

        /// <summary>
        /// Gets the collection of <see cref="ITakeOffAttribute"/>.
        /// </summary>
        IEnumerable<ITakeOffAttribute> Items { get; }
    }
}
