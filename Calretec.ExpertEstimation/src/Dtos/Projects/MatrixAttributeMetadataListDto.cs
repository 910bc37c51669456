/*
 * Pairs a matrix's Guid and a version hash with the list of its attribute metadata for
 * serialization.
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
  public class MatrixAttributeMetadataListDto
  {
    [ProtoMember(1)]
    [DataMember]
    public Guid MatrixId { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public int VersionHash { get; set; }

    /// <summary>
    /// OverwriteList is not set, so protobuf-net appends decoded items to the existing list, which
    /// starts empty here.
    /// </summary>
    [ProtoMember(3)]
    [DataMember]
    public virtual List<MatrixAttributeMetadataDto> MatrixAttributes { get; set; } = new List<MatrixAttributeMetadataDto>();
  }
}
