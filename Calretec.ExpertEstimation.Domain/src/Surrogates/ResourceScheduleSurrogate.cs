/*
 * Converts a project's resource schedule to and from a protobuf-net contract. The contract holds
 * the project id, a map of shard types keyed by Guid, the list of category folders and a version
 * counter. Shard values go through SerializableTypeSurrogate and folders through
 * ResourceFolderSurrogate. Each collection is rebuilt as a new collection in both directions.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ResourceScheduleSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }

        /// <summary>
        /// Keys are carried over unchanged; only each value is converted between SerializableType
        /// and SerializableTypeSurrogate.
        /// </summary>
        [ProtoMember(2)]
        public Dictionary<Guid, SerializableTypeSurrogate> ShardTypesById { get; }

        [ProtoMember(3)]
        public List<ResourceFolderSurrogate> CategoryFolders { get; }

        [ProtoMember(4)]
        public int Version { get; }

        /// <summary>
        /// Both collections start empty, so neither property is null when the object is built
        /// without arguments.
        /// </summary>
        public ResourceScheduleSurrogate()
        {
            ShardTypesById = new Dictionary<Guid, SerializableTypeSurrogate>();
            CategoryFolders = new List<ResourceFolderSurrogate>();
        }

        public ResourceScheduleSurrogate(Guid projectId, Dictionary<Guid, SerializableTypeSurrogate> shardTypesById, List<ResourceFolderSurrogate> categoryFolders, int version)
        {
            this.ProjectId = projectId;
            this.ShardTypesById = shardTypesById;
            this.CategoryFolders = categoryFolders;
            this.Version = version;
        }

        public static implicit operator ResourceScheduleSurrogate(ResourceSchedule value)
        {
            // Folders come in as IUpdatableResourceFolder and are cast to ResourceFolder before
            // conversion, so any other implementation makes the cast throw. Shard keys are copied
            // unchanged, and folder order is kept by Select and ToList.
            return value == null
                ? (ResourceScheduleSurrogate)null
                : new ResourceScheduleSurrogate(value.Id, value.ShardTypesById.ToDictionaryWithCapacity<KeyValuePair<Guid, SerializableType>, Guid, SerializableTypeSurrogate>((Func<KeyValuePair<Guid, SerializableType>, Guid>)(i => i.Key), (Func<KeyValuePair<Guid, SerializableType>, SerializableTypeSurrogate>)(i => (SerializableTypeSurrogate)i.Value)), value.CategoryFolders.Select((Func<IUpdatableResourceFolder, ResourceFolderSurrogate>)(i => (ResourceFolderSurrogate)(ResourceFolder)i)).ToList(), value.Version);
        }

        public static implicit operator ResourceSchedule(ResourceScheduleSurrogate value)
        {
            // The constructor call takes no version, so Version is assigned through the
            // initializer. The shard map is widened to IDictionary and the folder list to
            // IEnumerable<ResourceFolder> for the domain constructor.
            return value == null
                ? (ResourceSchedule)null
                : new ResourceSchedule(value.ProjectId, (IDictionary<Guid, SerializableType>)value.ShardTypesById.ToDictionaryWithCapacity<KeyValuePair<Guid, SerializableTypeSurrogate>, Guid, SerializableType>((Func<KeyValuePair<Guid, SerializableTypeSurrogate>, Guid>)(i => i.Key), (Func<KeyValuePair<Guid, SerializableTypeSurrogate>, SerializableType>)(i => (SerializableType)i.Value)), (IEnumerable<ResourceFolder>)value.CategoryFolders.Select<ResourceFolderSurrogate, ResourceFolder>((Func<ResourceFolderSurrogate, ResourceFolder>)(i => (ResourceFolder)i)).ToList<ResourceFolder>())
                       {
                           Version = value.Version
                       };
        }
    }
}
