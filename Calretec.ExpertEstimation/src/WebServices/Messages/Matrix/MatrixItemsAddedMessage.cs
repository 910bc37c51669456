/*
 * Announces matrix items added across one or more matrices of a project. On the wire they travel
 * as a list of AddedMatrixItem entries pairing a matrix id with its item DTOs, while
 * ItemsByMatrixId presents the same data as a dictionary keyed by matrix id and converts both
 * ways.
 */
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class MatrixItemsAddedMessage : ProjectScopedMessage
    {
        public MatrixItemsAddedMessage() : base(Guid.Empty)
        { }

        public MatrixItemsAddedMessage(Guid projectId) : base(projectId)
        { }

        [DataMember]
        [ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public List<AddedMatrixItem> Items { get; set; } = new List<AddedMatrixItem>();

        [ProtoBuf.ProtoIgnore]
        public Dictionary<Guid, List<MatrixItemDto>> ItemsByMatrixId
        {
            get
            {
                // Rebuilt from Items on each read, so edits must be written back through the
                // setter; null Items gives an empty dictionary and a null MatrixItemDtos an empty
                // list, so entries for matrices A and B give keys A and B.
                return Items?.ToDictionaryWithCapacity(
                           k => k.MatrixId, v => v.MatrixItemDtos ?? new List<MatrixItemDto>()) ?? new Dictionary<Guid, List<MatrixItemDto>>();
            }
            set
            {
                // A null dictionary yields an empty Items list; each pair becomes one
                // AddedMatrixItem, with a null list turned into an empty one.
                Items = value?.Select(i => new AddedMatrixItem { MatrixId = i.Key, MatrixItemDtos = i.Value ?? new List<MatrixItemDto>() }).ToList() ?? new List<AddedMatrixItem>();
            }
        }
    }

    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class AddedMatrixItem
    {
        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid MatrixId { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2, OverwriteList = true)]
        public List<MatrixItemDto> MatrixItemDtos { get; set; } = new List<MatrixItemDto>();
    }
}
