using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;

namespace Calretec.ExpertEstimation.Client.Features.Sync
{
    /// <summary>
    /// One update of existing rows from the clipboard: the clipboard format and the rows updated.
    /// </summary>
    public class SyncData<TItem>
    {
        public ClipboardDataFormats Format { get; set; }

        public TItem[] Targets { get; set; }
    }

    /// <summary>
    /// Names the clipboard format a sync strategy reads. SyncDataType is the SyncData type the
    /// strategy takes (see SyncStrategy.GetSyncDataType).
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class SyncStrategyAttribute : Attribute, ISyncMetadata
    {
        public SyncStrategyAttribute(ClipboardDataFormats format)
        {
            Format = format;
        }

        public ClipboardDataFormats Format { get; }

        public Type SyncDataType { get; set; }
    }

    public abstract class SyncStrategy<TSyncData> : ISyncStrategy
    {
        public void Execute(Guid lockScope, object syncData) => Sync(lockScope, (TSyncData)syncData);

        public abstract void Sync(Guid lockScope, TSyncData syncData);

        /// <summary>
        /// The SyncData type a strategy class takes (the type argument of its SyncStrategy base).
        /// </summary>
        public static Type GetSyncDataType(Type strategyType)
        {
            for (var type = strategyType; type != null; type = type.BaseType)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(SyncStrategy<>))
                {
                    return type.GetGenericArguments()[0];
                }
            }

            return null;
        }
    }
}
