/*
 * Holds a named span of non-working time, given by start and finish dates, marked for binary,
 * protobuf-net and DataContract serialization.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
  [Serializable]
  [ProtoContract]
  [DataContract]
  public class NonWorkingDayDto
  {

    public NonWorkingDayDto()
    {
    }

    /// <summary>
    /// Copies the three values from the interface. A null argument throws NullReferenceException,
    /// and no check keeps StartDate at or before FinishDate.
    /// </summary>
    public NonWorkingDayDto(INonWorkingDay nonWorkingDay)
    {
      Name = nonWorkingDay.Name;
      StartDate = nonWorkingDay.StartDate;
      FinishDate = nonWorkingDay.FinishDate;
    }

    public NonWorkingDayDto(string name, DateTime startDate, DateTime finishDate)
    {
      Name = name;
      StartDate = startDate;
      FinishDate = finishDate;
    }

    [ProtoMember(1)]
    [DataMember]
    public string Name { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public DateTime StartDate { get; set; }

    [ProtoMember(3)]
    [DataMember]
    public DateTime FinishDate { get; set; }
  }

}
