using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    /// <summary>
    /// Represents a service which is dragged in a drag/drop operation.
    /// </summary>
    public interface IHaveDragContext
    {
        /// <summary>
        /// Gets the collection of items which are, or which can be, dragged.
        /// </summary>
        IEnumerable<DragInfo> DragContext { get; }
    }
}
