/*
 * Describes the parameters for a CoinsExport run in two shapes that share one abstract base: a
 * validation request, and a full export request that adds a target path and a byte payload. A
 * separate class lists the selectable options for the export. The base registers both subclasses
 * with ProtoInclude, so protobuf-net can rebuild the concrete type from a base-typed field. The
 * public constructors fill the shared fields through the protected base constructor, and the
 * parameterless constructors give serializers a way to create empty instances.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Extensions;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement.ExportToCoins
{
    /// <summary>
    /// The subtype tags 10001 and 10002 share a number space with the base's member tags 1 to 6, so
    /// they must not reuse those numbers or each other, and must not change once data has been
    /// exchanged.
    /// </summary>
    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    [ProtoInclude(10001, typeof(CoinsExportValidationDto))]
    [ProtoInclude(10002, typeof(CoinsExportDto))]
    public abstract class CoinsExportDtoBase
    {
        protected CoinsExportDtoBase() { }

        /// <summary>
        /// The dictionary passed in replaces the initializer, so passing null leaves LevelCodeIds
        /// null.
        /// </summary>
        protected CoinsExportDtoBase(Guid? codeSetId, Dictionary<int, Guid?> levelCodeIds, bool includeChildItems, Guid itemCodeId, Guid? resourceCodeId, Guid? resourceCategoryId)
        {
            CodeSetId = codeSetId;
            LevelCodeIds = levelCodeIds;
            IncludeChildItems = includeChildItems;
            ItemCodeId = itemCodeId;
            ResourceCodeId = resourceCodeId;
            ResourceCategoryId = resourceCategoryId;
        }

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid? CodeSetId { get; set; }

        /// <summary>
        /// Each int key maps to an optional code id, so a key can be present with a null value.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(2)]
        public Dictionary<int, Guid?> LevelCodeIds { get; set; } = new Dictionary<int, Guid?>();

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(3)]
        public Guid ItemCodeId { get; set; }

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(4)]
        public Guid? ResourceCodeId { get; set; }

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(5)]
        public Guid? ResourceCategoryId { get; set; }

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(6)]
        public bool IncludeChildItems { get; set; }
    }

    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    public sealed class CoinsExportValidationDto : CoinsExportDtoBase
    {
        private CoinsExportValidationDto() { }

        public CoinsExportValidationDto(Guid? codeSetId, Dictionary<int, Guid?> levelCodeIds, bool includeChildItems, Guid itemCodeId, Guid? resourceCodeId, Guid? resourceCategoryId)
            : base (codeSetId, levelCodeIds, includeChildItems, itemCodeId, resourceCodeId, resourceCategoryId)
        { }
    }

    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    public sealed class CoinsExportDto : CoinsExportDtoBase
    {
        private CoinsExportDto() { }

        /// <summary>
        /// This constructor takes includeChildItems after resourceCategoryId, whereas
        /// CoinsExportValidationDto takes it third, so positional calls must follow this class's
        /// order.
        /// </summary>
        public CoinsExportDto(Guid? codeSetId, Dictionary<int, Guid?> levelCodeIds, Guid itemCodeId, Guid? resourceCodeId, Guid? resourceCategoryId, bool includeChildItems, string exportFilePath, byte[] accessPayLoad)
            : base(codeSetId, levelCodeIds, includeChildItems, itemCodeId, resourceCodeId, resourceCategoryId)
        {
            AccessPayLoad = accessPayLoad;
            ExportFilePath = exportFilePath;
        }

        /// <summary>
        /// The subclass tags 101 and 102 do not overlap the base's tags 1 to 6.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(101)]
        public string ExportFilePath { get; set; }

        /// <summary>
        /// A null accessPayLoad passed to the constructor overwrites the empty default, so
        /// AccessPayLoad can be null after construction.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(102, OverwriteList = true)]
        public byte[] AccessPayLoad { get; set; } = Array.Empty<byte>();
    }

    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    public sealed class CoinsExportOptionsDto
    {
        /// <summary>
        /// CoinsExportOptionsDto has no base and no ProtoInclude. Each array starts empty, and
        /// protobuf-net replaces it rather than appending to it on deserialization.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public Calretec.ExpertEstimation.Dtos.EntitySelectionDto[] CodeSets { get; set; } = Array.Empty<Calretec.ExpertEstimation.Dtos.EntitySelectionDto>();

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(2, OverwriteList = true)]
        public Calretec.ExpertEstimation.Dtos.EntitySelectionDto[] ScheduleUserColumns { get; set; } = Array.Empty<Calretec.ExpertEstimation.Dtos.EntitySelectionDto>();

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(3, OverwriteList = true)]
        public Calretec.ExpertEstimation.Dtos.EntitySelectionDto[] ResourceUserColumns { get; set; } = Array.Empty<Calretec.ExpertEstimation.Dtos.EntitySelectionDto>();
    }
}
