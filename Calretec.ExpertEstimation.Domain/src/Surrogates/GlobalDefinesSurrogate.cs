/*
 * Converts a project's global defines to and from protobuf-net contracts. GlobalDefinesSurrogate
 * carries the project id, a lock id, the version and a list of items, and GlobalDefineSurrogate
 * carries each item. The outer operators convert the list element by element through the inner
 * operators, keeping the list order. Null turns into null at both levels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class GlobalDefinesSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }
        [ProtoMember(2)]
        public Guid LockId { get; }
        [ProtoMember(3)]
        public List<GlobalDefineSurrogate> Items { get; }
        [ProtoMember(4)]
        public int Version { get; }
        /// <summary>
        /// Starts Items as an empty list. The conversion to GlobalDefines calls Select on Items
        /// with no null check, so a null list there would throw ArgumentNullException.
        /// </summary>
        public GlobalDefinesSurrogate()
        {
            Items = new List<GlobalDefineSurrogate>();
        }
        public GlobalDefinesSurrogate(Guid projectId, Guid lockId, List<GlobalDefineSurrogate> items, int version)
        {
            ProjectId = projectId;
            LockId = lockId;
            Items = items;
            Version = version;
        }

        public static implicit operator GlobalDefinesSurrogate(GlobalDefines value)
        {
            if (value != null)
            {
                // Select is called on value.Items directly, so the domain object must have a
                // non-null Items list.
                return new GlobalDefinesSurrogate(value.Id, value.LockId,
                    value.Items.Select(i => (GlobalDefineSurrogate) i).ToList(), value.Version);
            }
            return null;
        }

        public static implicit operator GlobalDefines(GlobalDefinesSurrogate value)
        {
            if (value != null)
            {
                // Here Version goes through the domain constructor, not through an object
                // initializer as in the escalation and estimated-cost surrogates.
                return new GlobalDefines(value.ProjectId, value.LockId, value.Items.Select(i => (GlobalDefine) i).ToList(), value.Version);
            }
            return null;
        }
    }

    [ProtoContract]
    public class GlobalDefineSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }
        [ProtoMember(2)]
        public string Name { get; }
        [ProtoMember(3)]
        public string Description { get; }
        [ProtoMember(4)]
        public string Reference { get; }
        [ProtoMember(5)]
        public decimal Value { get; }
        [ProtoMember(6)]
        public Guid SpreadsheetId { get; }
       [ProtoMember(7)]
        public string SpreadsheetNamedReference { get; }

        /// <summary>
        /// The tags run 1 to 7 and then 9 and 10. These numbers, not the declaration order, fix
        /// each value's place in stored data, so they must not be renumbered.
        /// </summary>
        [ProtoMember (9)]
        public string Category { get; }

        [ProtoMember(10)] public int SortOrder { get; }

        public GlobalDefineSurrogate()
        { }

        /// <summary>
        /// Category is the fifth parameter although it is tag 9. Both operators pass their
        /// arguments in this parameter order, and the GlobalDefine constructor uses the same order.
        /// </summary>
        public GlobalDefineSurrogate(Guid id, string name, string description, string reference, string category, decimal value, Guid spreadsheetId, string spreadsheetNamedReference, int sortOrder)
        {
            Id = id;
            Name = name;
            Description = description;
            Reference = reference;
            Category = category;
            Value = value;
            SpreadsheetId = spreadsheetId;
            this.SpreadsheetNamedReference = spreadsheetNamedReference;
            this.SortOrder = sortOrder;
        }

        public static implicit operator GlobalDefineSurrogate(GlobalDefine value)
        {
            if (value != null)
            {
                return new GlobalDefineSurrogate(value.Id, value.Name, value.Description, value.Reference, value.Category, value.Value, value.SpreadsheetId, value.SpreadsheetNamedReference, value.SortOrder);
            }
            return null;
        }

        public static implicit operator GlobalDefine(GlobalDefineSurrogate value)
        {
            if (value != null)
            {
                return new GlobalDefine(value.Id, value.Name, value.Description, value.Reference, value.Category, value.Value, value.SpreadsheetId, value.SpreadsheetNamedReference, value.SortOrder);
            }
            return null;
        }
    }
}
