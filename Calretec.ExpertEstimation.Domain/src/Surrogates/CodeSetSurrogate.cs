/*
 * Mirrors a code set for protobuf-net and also exposes it through ICodeSetBase, IEntity,
 * IIdentifiable and IHaveAName, so the surrogate's read-only properties satisfy those interfaces.
 * The two implicit operators copy the scalar settings, convert the code list element by element
 * through Code and CodeSurrogate, and map a null code set to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CodeAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CodeSetSurrogate : ICodeSetBase, IEntity, IIdentifiable, IHaveAName
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public string Name { get; }

        [ProtoMember(3)]
        public string Description { get; }

        [ProtoMember(4)]
        public List<CodeSurrogate> Items { get; }

        [ProtoMember(5)]
        public bool ValuesCalculatedBasedOnSpreadResults { get; }

        [ProtoMember(6)]
        public string Reference { get; }

        [ProtoMember(7)]
        public CodeSetInheritAllocationsMode InheritAllocationsMode { get; }

        public CodeSetSurrogate()
        {
            Items = new List<CodeSurrogate>();
        }

        /// <summary>
        /// The parameter order differs from the ProtoMember tag order, with reference before the
        /// spread-results flag. The tags, not this order, decide the wire layout, so both operators
        /// must keep passing arguments in this order.
        /// </summary>
        public CodeSetSurrogate(Guid id, string name, string description, string reference, bool valuesCalculatedBasedOnSpreadResults, CodeSetInheritAllocationsMode inheritAllocationsMode, List<CodeSurrogate> items)
        {
            Id = id;
            Name = name;
            Description = description;
            Reference = reference;
            ValuesCalculatedBasedOnSpreadResults = valuesCalculatedBasedOnSpreadResults;
            InheritAllocationsMode = inheritAllocationsMode;
            Items = items;
        }

        public static implicit operator CodeSetSurrogate(CodeSet value)
        {
            return value != null ? new CodeSetSurrogate(value.Id, value.Name, value.Description, value.Reference, value.ValuesCalculatedBasedOnSpreadResults, value.InheritAllocationsMode, value.Items.Select(i => (CodeSurrogate)(Code)i).ToList()) : null;
        }

        public static implicit operator CodeSet(CodeSetSurrogate value)
        {
            // Select is typed to ICode so that CodeSet receives a List<ICode>. Each CodeSurrogate
            // is converted through Code first.
            return value != null ? new CodeSet(value.Id, value.Name, value.Description, value.Reference, value.ValuesCalculatedBasedOnSpreadResults, value.InheritAllocationsMode, value.Items.Select<CodeSurrogate, ICode>(i => (Code)i).ToList()) : null;
        }
    }
}
