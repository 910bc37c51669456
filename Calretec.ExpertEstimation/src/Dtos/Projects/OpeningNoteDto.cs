/*
 * Carries a project's opening note text, a separate flag for whether a note exists, and an integer
 * version.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
  [ProtoContract]
  [DataContract]
  public class OpeningNoteDto
  {
    [ProtoMember(1)]
    [DataMember]
    public string OpeningNote { get; set; }

    /// <summary>
    /// This flag is stored on its own and is not derived from OpeningNote, so the sender must set
    /// both.
    /// </summary>
    [ProtoMember(2)]
    [DataMember]
    public bool HasOpeningNote { get; set; }

    [ProtoMember(3)]
    [DataMember]
    public int Version { get; set; }
  }

}
