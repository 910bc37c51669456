/*
 * Holds a to-do list report as a ReportDto with a list of items. Each item has a priority, dates,
 * people fields and text, and serializes through DataContract and protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Projects;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.ToDoList
{
  [DataContract, ProtoContract]
  public class ToDoListReportDto : ReportDto
  {
    public ToDoListReportDto() : base(new List<ProjectMessageDto>(), string.Empty) { }
    public ToDoListReportDto(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber) : base(projectMessages, projectTenderNumber) { }


    [DataMember, ProtoMember(1)]
    public List<ToDoListReportItemDto> Items { get; set; } = new List<ToDoListReportItemDto>();
  }

  [DataContract, ProtoContract]
  public class ToDoListReportItemDto
  {
    /// <summary>
    /// Priority is a bare int; no range or ordering rule is enforced here.
    /// </summary>
    [DataMember, ProtoMember(1)]
    public int Priority { get; set; }

    [DataMember, ProtoMember(2)]
    public DateTime DateEntered { get; set; }

    /// <summary>
    /// RequiredBy and CompletedDate are nullable, so null means no date. DateEntered falls back to
    /// default(DateTime) if never assigned.
    /// </summary>
    [DataMember, ProtoMember(3)]
    public DateTime? RequiredBy { get; set; }

    [DataMember, ProtoMember(4)]
    public DateTime? CompletedDate { get; set; }

    [DataMember, ProtoMember(5)]
    public string Description { get; set; }

    [DataMember, ProtoMember(6)]
    public string EnteredBy { get; set; }

    [DataMember, ProtoMember(7)]
    public string Responsibility { get; set; }

    [DataMember, ProtoMember(8)]
    public string Comment { get; set; }
  }
}
