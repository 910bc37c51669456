// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Domain.Surrogates;

using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;

/// <summary>
/// This is the flat wire form of NamedCellDefine: the name is field 1 and the decimal value is
/// field 2.
/// </summary>
[ProtoContract]
public class NamedCellDefineSurrogate
{
    [ProtoMember(1)]
    public string Name { get; }

    [ProtoMember(2)]
    public decimal Value { get; }

    /// <summary>
    /// With this constructor, Name stays null and Value stays zero until the serializer reads the
    /// fields in.
    /// </summary>
    public NamedCellDefineSurrogate()
    {
    }

    public NamedCellDefineSurrogate(string name, decimal value)
    {
        this.Name = name;
        this.Value = value;
    }

    /// <summary>
    /// Both operators map null to null and copy the two values across unchanged.
    /// </summary>
    public static implicit operator NamedCellDefineSurrogate(NamedCellDefine value) => value == null
        ? null
        : new NamedCellDefineSurrogate(value.Name, value.Value);

    public static implicit operator NamedCellDefine(NamedCellDefineSurrogate value) => value == null
        ? null
        : new NamedCellDefine(value.Name, value.Value);
}
