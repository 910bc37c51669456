/*
 * Base class for stored entities: a new instance gets a fresh Guid unless one is passed in, and
 * IsRemoved can be set either directly or through SetIsRemoved.
 */
using Storage.Interfaces;
using System;

namespace Storage.Models
{
    public abstract class StorageEntity : IStorageEntity, IIdentifyable, IRemovable
    {
        protected StorageEntity()
        {
            Id = Guid.NewGuid();
        }

        protected StorageEntity(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; set; }
        public bool IsRemoved { get; set; }

        public void SetIsRemoved(bool isRemoved)
        {
            IsRemoved = isRemoved;
        }
    }
}
