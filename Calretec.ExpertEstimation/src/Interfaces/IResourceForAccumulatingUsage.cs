namespace Calretec.ExpertEstimation.Interfaces
{
    using System;
    using Calretec.ExpertEstimation.Enums;

    /// <summary>
    /// Resource for accumulation usage interface.
    /// </summary>
    public interface IResourceForAccumulatingUsage : IEntity, IIdentifiable, IName
    {
        /// <summary>
        /// Gets the unit of measure for the resource.
        /// </summary>
        string Unit { get;  }

        /// <summary>
        /// Gets the base resource type.
        /// </summary>
        ResourceType ResourceType { get; }

        /// <summary>
        /// Gets the folder of the resource.
        /// </summary>
        Guid FolderId { get; }
    }
}
