/*
 * Pairs a matrix's Guid and a version hash with its list of matrix defines for serialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Matrices;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
  [ProtoContract]
  [DataContract]
  public class MatrixDefineListDto
  {
    [ProtoMember(1)]
    [DataMember]
    public Guid MatrixId { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public int VersionHash { get; set; }

    /// <summary>
    /// The list starts empty, and protobuf-net appends incoming items to it because OverwriteList
    /// is not set.
    /// </summary>
    [ProtoMember(3)]
    [DataMember]
    public virtual List<MatrixDefineDto> MatrixDefines { get; set; } = new List<MatrixDefineDto>();
  }
}
