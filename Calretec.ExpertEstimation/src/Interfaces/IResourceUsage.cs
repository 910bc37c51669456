namespace Calretec.ExpertEstimation.Interfaces
{
    using System.Collections.Generic;

    /// <summary>
    /// Resource usage interface.
    /// </summary>
    public interface IResourceUsage : IReadOnlyResourceUsage
    {
        /// <summary>
        /// Adds the quantity of a resource.
        /// </summary>
        /// <param name="resource">The base resource.</param>
        /// <param name="quantity">The quantity to be added.</param>
        /// <param name="unitsPerUnit">The unit per units to be applied.</param>
        /// <param name="ignoreZeroQuantityResources">Optional boolean indicating not to store quantities equal to zero.  This can be used to optimize performance when storage is not required.</param>
        void AddQuantity(IResourceForAccumulatingUsage resource, decimal quantity, IEnumerable<IResourceUnitPerUnit> unitsPerUnit, bool ignoreZeroQuantityResources = false);

        /// <summary>
        /// Adds the quantity of a resource without any unit per unit.
        /// </summary>
        /// <param name="resource">The base resource.</param>
        /// <param name="quantity">The quantity to be added.</param>
        /// <param name="ignoreZeroQuantityResources">Optional boolean indicating not to store quantities equal to zero.  This can be used to optimize performance when storage is not required.</param>
        void AddQuantity(IResourceForAccumulatingUsage resource, decimal quantity, bool ignoreZeroQuantityResources = false);
    }
}
