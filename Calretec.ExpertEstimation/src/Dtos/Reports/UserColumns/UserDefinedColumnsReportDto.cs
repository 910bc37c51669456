/*
 * Carries a user-defined columns report: a column-name lookup by Guid, and one
 * UserDefinedColumnReportDto whose UserColumnValues list holds the result rows. Each row pairs a
 * Value string with costs split into labour, material, plant, subcontract and other, plus cost and
 * sell totals, their percentages, an item count and quantities per unit.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Projects;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.UserColumns
{
  [DataContract, ProtoContract]
  public class UserDefinedColumnsReportDto : ReportDto
  {
    public UserDefinedColumnsReportDto() : base(new List<ProjectMessageDto>(), string.Empty) { }
    public UserDefinedColumnsReportDto(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber) : base(projectMessages, projectTenderNumber) { }

    /// <summary>
    /// Declared before tag 1 but tagged 2. protobuf-net matches by tag number, not declaration
    /// order, while DataContractSerializer without an explicit Order sorts members alphabetically.
    /// It has no initializer, so it stays null until set.
    /// </summary>
    [DataMember, ProtoMember(2)]
    public UserDefinedColumnReportDto UserDefinedColumnReportDto { get; set; }

    [DataMember, ProtoMember(1)]
    public Dictionary<Guid, string> UserDefinesdColumnNamesById { get; set; } = new Dictionary<Guid, string>();
  }

  [DataContract, ProtoContract]
  public class UserDefinedColumnReportDto
  {
    [DataMember, ProtoMember(1)]
    public Guid Id { get; set; }

    [DataMember, ProtoMember(2)]
    public string Name { get; set; }

    [DataMember, ProtoMember(3)]
    public string Description { get; set; }

    [DataMember, ProtoMember(4)]
    public string Reference { get; set; }

    [DataMember, ProtoMember(5)]
    public List<UserDefinedColumnResultReportDto> UserColumnValues { get; set; } = new List<UserDefinedColumnResultReportDto>();
  }

  [DataContract, ProtoContract]
  public class UserDefinedColumnResultReportDto
  {
    /// <summary>
    /// Gives UnitQuantities the same empty starting state that the other dictionaries in these
    /// files get from property initializers.
    /// </summary>
    public UserDefinedColumnResultReportDto()
    {
      UnitQuantities = new Dictionary<string, decimal>();
    }

    [DataMember, ProtoMember(1)]
    public string Value { get; set; }

    [DataMember, ProtoMember(2)]
    public decimal Labour { get; set; }

    [DataMember, ProtoMember(3)]
    public decimal Material { get; set; }

    [DataMember, ProtoMember(4)]
    public decimal Plant { get; set; }

    [DataMember, ProtoMember(5)]
    public decimal Subcontract { get; set; }

    [DataMember, ProtoMember(6)]
    public decimal Other { get; set; }

    [DataMember, ProtoMember(7)]
    public decimal CostTotal { get; set; }

    /// <summary>
    /// PercentOfCost and PercentOfSell are stored values; this type does not derive them from
    /// CostTotal or SellTotal, so their scale is whatever the producer wrote.
    /// </summary>
    [DataMember, ProtoMember(8)]
    public decimal PercentOfCost { get; set; }

    [DataMember, ProtoMember(9)]
    public decimal SellTotal { get; set; }

    [DataMember, ProtoMember(10)]
    public decimal PercentOfSell { get; set; }

    [DataMember, ProtoMember(11)]
    public decimal ItemCount { get; set; }

    [DataMember, ProtoMember(12)]
    public Dictionary<string, decimal> UnitQuantities { get; set; }
  }
}
