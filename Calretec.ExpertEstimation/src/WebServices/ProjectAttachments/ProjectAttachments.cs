/*
 * Defines the messages for the project attachment services: uploading a spreadsheet, replacing its
 * bytes, setting its numeric-named-cells flag and comments, deleting attachments, and syncing
 * spreadsheet defines into global defines, either one spreadsheet at a time or as a batch.
 * Requests carry ids, raw file bytes or lists of defines and locks. Responses come in two forms:
 * the save responses compute Success from a list of rejection reasons, while the others inherit
 * from ResponseBase and override its error and info message lists at tags 1000 and 1001. Each
 * member is tagged for both protobuf-net and DataContractSerializer, so its tag numbers must stay
 * stable and unique within its class.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.WebServices.ProjectAttachments
{
    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    public class UploadSpreadsheetRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// OverwriteList = true makes protobuf-net replace the initial empty array with the
        /// received bytes instead of appending to it. Both byte[] members in this file use this
        /// setting.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public byte[] ByteArray { get; set; } = new byte[0]; // Byte Array & Filename only needed when the FileUploads are added to the SpreadsheetService:==> [UploadSpreadsheetOperationContract(true, true, true)] - Otherwise ignored in the Service Call

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(2)]
        public string Filename { get; set; } // Byte Array & Filename only needed when the FileUploads are added to the SpreadsheetService:==> [UploadSpreadsheetOperationContract(true, true, true)] - Otherwise ignored in the Service Call
    }

    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    public class UpdateSpreadsheetRequest : IRequest, IRequestResponse
    {
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid Id { get; set; }

        /// <summary>
        /// Id and Data travel together. If the sender sets no Data, protobuf-net leaves the empty
        /// array from the initializer rather than null.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(2, OverwriteList = true)]
        public byte[] Data { get; set; } = new byte[0];
    }

    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    public class UpdateAttachmentShowNumericNamedCellsRequest : IRequest, IRequestResponse
    {
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid SpreadsheetId { get; set; }

        /// <summary>
        /// False is both the default and the explicit "off" value. protobuf-net does not write a
        /// false bool, so the receiver cannot tell whether the flag was sent.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(2)]
        public bool ShowNumericNamedCellsOnly { get; set; }
    }

    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    public class UpdateAttachmentCommentsRequest : IRequest, IRequestResponse
    {
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid SpreadsheetId { get; set; }

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(2)]
        public string Comments { get; set; }
    }

    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    public class DeleteSpreadsheetsRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Every attachment to delete goes in this one list. DeleteSpreadsheetsResponse reports the
        /// outcome through its message lists.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1)]
        public List<Guid> AttachmentIdsToDelete { get; set; } = new();
    }

    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    public class SyncSpreadsheetDefinesRequest : IRequest, IRequestResponse
    {
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid SpreadsheetId { get; set; }

        /// <summary>
        /// Like the other collections here, this list starts empty, so protobuf-net never gives the
        /// receiver a null list when no defines were sent.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(2)]
        public List<SpreadsheetDefineDto> SpreadsheetDefines { get; set; } = new List<SpreadsheetDefineDto>();

        // This is a switch used to turn on/off the behavior that merges local definitions to global defines. CWS created as of January 2023 only need this behavior so the CWS doesn't run slow.
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(3)]
        public bool ReuseExistingDefines { get; set; } = false;

        /// <summary>
        /// protobuf-net does not write an int of 0, so an explicit version 0 and an absent version
        /// look the same to the receiver.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(4)]
        public int GlobalDefinesVersion { get; set; } = 0;

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(5)]
        public List<LockDto> ProjectLocks { get; set; } = new();
    }

    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    public class CreateLinkedGlobalDefinesFromSpreadsheetDefinesRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Each entry in this batch carries its own spreadsheet, defines, flag, version and locks,
        /// and the wrapper also carries a top-level version, flag and lock list. Both levels are
        /// sent, so keep them consistent when building a batch.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1)]
        public List<SyncSpreadsheetDefinesRequest> Requests { get; set; } = new ();

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(2)]
        public int GlobalDefinesVersion { get; set; } = 0;

        // This is a switch used to turn on/off the behavior that merges local definitions to global defines. CWS created as of January 2023 only need this behavior so the CWS doesn't run slow.
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(3)]
        public bool ReuseExistingDefines { get; set; } = false;

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(4)]
        public List<LockDto> ProjectLocks { get; set; } = new();
    }

    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    public class AddSpreadsheetSaveResponse :  ISaveResponse   // AddAttachmentToProjectUsingCIP
    {
        /// <summary>
        /// Success comes from ReasonsWhySaveWasRejected through IsNullOrEmpty. It is neither a
        /// DataMember nor a sent ProtoMember, so the receiver recomputes it from the deserialized
        /// list. For example, a list holding one reason gives false.
        /// </summary>
        [ProtoBuf.ProtoIgnore] public bool Success => ReasonsWhySaveWasRejected.IsNullOrEmpty(); //via ISaveResponse/IResponse

        /// <summary>
        /// Both save responses put this list at tag 100, so the two messages match on the wire for
        /// this field.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(100)]
        public List<string> ReasonsWhySaveWasRejected { get; set; } = new List<string>(); // via ISaveResponse/IResponse
    }

    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    public class UpdateSpreadsheetSaveResponse : ISaveResponse  // AddAttachmentToProjectReplaceCIP
    {
        /// <summary>
        /// Success is derived the same way as in AddSpreadsheetSaveResponse: a null or empty reason
        /// list reads as success.
        /// </summary>
        [ProtoBuf.ProtoIgnore] public bool Success => ReasonsWhySaveWasRejected.IsNullOrEmpty(); // via isaveresponse/iresponse

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(100)]
        public List<string> ReasonsWhySaveWasRejected { get; set; } = new List<string>(); // via ISaveResponse/IResponse
    }

    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    public class DeleteSpreadsheetsResponse : ResponseBase  // DeleteAttachmentFromProjects
    {
        /// <summary>
        /// These overrides re-declare ResponseBase's message lists at tags 1000 and 1001, the same
        /// pair used by each response in this file. Here both lists start empty.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();  // via ISuccessDeterminingResponse

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    public class SyncSpreadsheetDefinesResponse : ResponseBase
    {
        /// <summary>
        /// These lists have no initializer, so they stay null unless the service assigns them or
        /// they arrive on the wire.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; }

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; }
    }

    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    public class CreateLinkedGlobalDefinesFromSpreadsheetDefinesResponse : ResponseBase
    {
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; }

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; }
    }

    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    public class UpdateAttachmentCommentsResponse : ResponseBase
    {
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; }

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; }
    }

    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    public class UpdateAttachmentUpdateImportNumericNamedCellsOnlyResponse : ResponseBase
    {
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; }

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; }
    }
}
