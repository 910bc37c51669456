using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Client.Code
{
    /// <summary>
    /// One resource type/category folder in the export mapping tree: its id, name and parent
    /// folder. Refresh makes bound views read the item again after its parent changed.
    /// </summary>
    public class ResourceTypeCategoryMappingItem : PropertyChangedBaseEx
    {
        public ResourceTypeCategoryMappingItem(Guid id, string name, Guid parentId)
        {
            Id = id;
            Name = name;
            ParentId = parentId;
        }

        public Guid Id { get; }

        public string Name { get; }

        /// <summary>
        /// Guid.Empty for a top-level folder.
        /// </summary>
        public Guid ParentId { get; }

        /// <summary>
        /// Null for a top-level folder or when the parent is not in the mapping.
        /// </summary>
        public ResourceTypeCategoryMappingItem Parent { get; private set; }

        /// <summary>
        /// Links the item to its parent among the mapping's items (by id).
        /// </summary>
        public void UpdateParent(IDictionary<Guid, ResourceTypeCategoryMappingItem> itemsById)
        {
            Parent = ParentId != Guid.Empty && itemsById.TryGetValue(ParentId, out var parent) ? parent : null;
            NotifyOfPropertyChange(nameof(Parent));
        }

        public void Refresh()
        {
            NotifyOfPropertyChange(string.Empty);
        }
    }
}
