/*
 * Represents one named project margin (percentage, calculation type, enabled flag and order) as a
 * serializable snapshot of an IProjectMargin. The static Create overloads copy from the interface,
 * either one item or a whole array. The setters are private, so values cannot be changed through
 * the public API after construction.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
  [ProtoContract]
  [DataContract]
  public sealed class ProjectMarginDto : IProjectMargin
  {
    private ProjectMarginDto()
    {
      //Required by serialization
    }

    public ProjectMarginDto(Guid id, string name, decimal percentage, MarginCalculationType calculationType, bool enabled, int order)
    {
      Id = id;
      Name = name;
      Percentage = percentage;
      CalculationType = calculationType;
      Enabled = enabled;
      Order = order;
    }


    [ProtoMember(1)]
    [DataMember]
    public Guid Id { get; private set; }

    [ProtoMember(2)]
    [DataMember]
    public string Name { get; private set; }

    [ProtoMember(3)]
    [DataMember]
    public decimal Percentage { get; private set; }

    [ProtoMember(4)]
    [DataMember]
    public MarginCalculationType CalculationType { get; private set; }

    [ProtoMember(5)]
    [DataMember]
    public bool Enabled { get; private set; }

    [ProtoMember(6)]
    [DataMember]
    public int Order { get; private set; }

    public static ProjectMarginDto Create(IProjectMargin projectMargin)
    {
      return new ProjectMarginDto(projectMargin.Id, projectMargin.Name, projectMargin.Percentage, projectMargin.CalculationType, projectMargin.Enabled, projectMargin.Order);
    }

    /// <summary>
    /// Maps each element through the single-item Create and keeps the input order. A null array
    /// makes Select throw ArgumentNullException, and a null element throws NullReferenceException.
    /// </summary>
    public static ProjectMarginDto[] Create(IProjectMargin[] projectMargin)
    {
      return projectMargin.Select(Create).ToArray();
    }
  }
}
