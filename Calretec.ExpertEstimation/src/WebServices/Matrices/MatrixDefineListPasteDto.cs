/*
 * Request for pasting global defines into one matrix, carrying the matrix id, an integer version
 * hash and the array of defines.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    [ProtoContract]
    [DataContract]
    public class MatrixDefineListPasteDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid MatrixId { get; set; }
        
        [ProtoMember(2)]
        [DataMember]
        public int VersionHash { get; set; }

        /// <summary>
        /// Array.Empty shares a single zero-length array, which is harmless because it has no
        /// elements to change, and OverwriteList makes protobuf-net replace it on read.
        /// </summary>
        [ProtoMember(3, OverwriteList = true)]
        [DataMember]
        public virtual GlobalDefinePasteRequestDto [] MatrixDefines { get; set; } = Array.Empty<GlobalDefinePasteRequestDto>();
    }
}
