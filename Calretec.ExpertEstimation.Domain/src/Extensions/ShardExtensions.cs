/*
 * Reflection helpers for shard owners: find a type's IShardOwner<> interfaces, take the shard type
 * from a generic argument, and read the ShardIds and Shards properties from an owner object.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Extensions
{
    public static class ShardExtensions
    {
        /// <summary>
        /// Interface lookups are cached per type in a thread-safe dictionary, so each type is
        /// scanned once apart from possibly concurrent first calls.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, Type[]> _shardOwnerCache = new ConcurrentDictionary<Type, Type[]>();

        public static Type[] GetShardOwners(this Type type)
        {
            return _shardOwnerCache.GetOrAdd(type, typ => typ.GetInterfaces()
                .Where(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IShardOwner<>))
                .ToArray());
        }

        public static Type GetShardType(this Type type)
        {
            // Only the first generic argument is used, so a non-generic type throws
            // IndexOutOfRangeException.
            var result = type.GenericTypeArguments[0];

            return result;
        }

        public static ISet<Guid> GetShardIds(this Type type, object owner)
        {
            var result = (ISet<Guid>)type.GetProperty("ShardIds").GetValue(owner);

            return result;
        }

        public static System.Collections.IList GetShards(this Type type, object owner)
        {
            var result = (System.Collections.IList)type.GetProperty("Shards").GetValue(owner);

            return result;
        }
    }
}
