// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Domain.Surrogates;

using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;

[ProtoContract]
public class NamedCellDefineListSurrogate
{
    [ProtoMember(1)]
    public List<NamedCellDefineSurrogate> Items { get; }

    /// <summary>
    /// Items has no setter, so this constructor gives the serializer an empty list to fill.
    /// </summary>
    public NamedCellDefineListSurrogate() => this.Items = new List<NamedCellDefineSurrogate>();

    public NamedCellDefineListSurrogate(List<NamedCellDefineSurrogate> items) => this.Items = items;

    /// <summary>
    /// A null list maps to null in both directions. Otherwise each item is converted one by one
    /// through NamedCellDefineSurrogate's operators into a new list.
    /// </summary>
    public static implicit operator NamedCellDefineListSurrogate(NamedCellDefineList value) => value == null
        ? null
        : new NamedCellDefineListSurrogate(value.Items.Select(i => (NamedCellDefineSurrogate)i).ToList());

    public static implicit operator NamedCellDefineList(NamedCellDefineListSurrogate value) => value == null
        ? null
        : new NamedCellDefineList(value.Items.Select(i => (NamedCellDefine)i).ToList());
}
