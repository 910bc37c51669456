/*
 * Wraps a map from Guid to byte arrays for serialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
  [ProtoContract]
  [DataContract]
  public class LinkProjectDetailsDto
  {

    public LinkProjectDetailsDto()
    {
      Projects = new Dictionary<Guid, byte[]>();
    }

    /// <summary>
    /// Keeps the caller's dictionary reference rather than a copy, so later changes by the caller
    /// show through, and a null argument stays null.
    /// </summary>
    public LinkProjectDetailsDto(Dictionary<Guid, byte[]> projects)
    {
      Projects = projects;
    }

    [ProtoMember(1)]
    [DataMember]
    public Dictionary<Guid, byte[]> Projects { get; set; }
  }

}
