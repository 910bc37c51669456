/*
 * Requests for resource folders: adding a category folder or a named one under a parent, deleting
 * folders, re-inserting them from saved models, renaming, and changing folder allocations under a
 * lock scope. Each class gives its members explicit DataMember orders that match their protobuf
 * tags, so both serialisers write the fields in the same sequence.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Resource
{
    [DataContract]
    [ProtoContract]
    public class AddCategoryFolderRequest : IRequest
    {
        [DataMember(Order = 1)]
        [ProtoMember(1)]
        public Guid ParentId { get; set; }

        /// <summary>
        /// This is a plain Guid, unlike the nullable scope on ReInsertRequest, so an unset scope
        /// arrives as Guid.Empty rather than null.
        /// </summary>
        [DataMember(Order = 2)]
        [ProtoMember(2)]
        public Guid LockScope { get; set; }
    }

    [DataContract]
    [ProtoContract]
    public class CreateNamedCategoryFolderRequest : IRequest
    {
        [DataMember(Order = 1)]
        [ProtoMember(1)]
        public Guid ParentId { get; set; }

        /// <summary>
        /// Nothing here checks the name, so a null or empty Name is passed on unchanged.
        /// </summary>
        [DataMember(Order = 2)]
        [ProtoMember(2)]
        public string Name { get; set; }
    }

    [DataContract]
    [ProtoContract]
    public class DeleteFolderRequest : IRequest
    {
        [DataMember(Order = 1)]
        [ProtoMember(1)]
        public List<Guid> FolderIdsToDelete { get; set; } = new List<Guid>();
    }

    [DataContract]
    [ProtoContract]
    public class ReInsertFoldersRequest : IRequest
    {
        [DataMember(Order = 1)]
        [ProtoMember(1)]
        public List<ResourceFolderReInsertModel> ReInsertModels { get; set; } = new List<ResourceFolderReInsertModel>();

        /// <summary>
        /// The id is nullable, so a re-insert can be sent without any operation id.
        /// </summary>
        [DataMember(Order = 2)]
        [ProtoMember(2)]
        public Guid? UndoableOperationId { get; set; }
    }

    [DataContract]
    [ProtoContract]
    public class UpdateResourceFolderNameRequest : IRequest
    {
        [DataMember(Order = 1)]
        [ProtoMember(1)]
        public Guid FolderId { get; set; }

        [DataMember(Order = 2)]
        [ProtoMember(2)]
        public string NewName { get; set; }
    }

    [DataContract]
    [ProtoContract]
    public class UpdateFolderAllocationRequest : IRequest
    {
        [DataMember(Order = 1)]
        [ProtoMember(1)]
        public Guid LockScope { get; set; }

        [DataMember(Order = 2)]
        [ProtoMember(2)]
        public List<UpdateResourceFolderAllocationRequestDto> Requests { get; set; } =
            new List<UpdateResourceFolderAllocationRequestDto>();
    }
}
