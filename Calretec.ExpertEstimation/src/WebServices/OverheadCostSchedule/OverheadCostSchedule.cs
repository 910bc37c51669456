/*
 * Defines the request messages sent to the overhead cost schedule services: adding or inserting
 * blank rows, removing rows by id, pasting clipboard rows along with the defines, take-off sets
 * and renames that travel with them, and special paste. Each class is marked for both protobuf-net
 * and DataContractSerializer, so each member carries a DataMember and a numbered ProtoMember. The
 * protobuf wire identifies fields by those numbers, not by property names, so a number must stay
 * unique within its class and unchanged once peers exchange it. The classes hold no logic and only
 * carry values to their handlers.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    public class AddOverheadScheduleItemsRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// NumberToAdd is a plain int with no range check here, so any handling of zero or negative
        /// counts happens wherever the request is processed.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1)]
        public int NumberToAdd { get; set; }

        /// <summary>
        /// protobuf-net writes the enum as its underlying integer, so renumbering or reordering
        /// CostEstimateCalculationMode members changes what existing peers read.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(2)]
        public CostEstimateCalculationMode CostEstimateCalculationMode { get; set; }

        /// <summary>
        /// ScopeReferenceId is a non-nullable Guid, so an unset scope reaches the receiver as
        /// Guid.Empty rather than null.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(3)]
        public Guid ScopeReferenceId { get; set; } // AS OF November 2019 (nav ver 1.16), we use the ScopeReferenceId instead of Level and Departments
    }

    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    public class InsertBlankOverheadScheduleItemsRequest : IRequest, IRequestResponse
    {
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1)]
        public int NumberToAdd { get; set; }

        /// <summary>
        /// This request carries a target line and the mode at tag 3 but, unlike
        /// AddOverheadScheduleItemsRequest, it has no scope id.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(2)]
        public int InsertAtLineNumber { get; set; }

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(3)]
        public CostEstimateCalculationMode CostEstimateCalculationMode { get; set; }
    }

    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    public class RemoveOverheadScheduleItemsRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// The initializer gives an empty list when protobuf-net builds the object, because an
        /// empty repeated field is not written to the wire. DataContractSerializer skips
        /// constructors and initializers, so under that serializer a missing member stays null.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1)]
        public List<Guid> Ids { get; set; } = new();

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(2)]
        public Guid LockScope { get; set; }
    }

    /// <summary>
    /// Bundles a whole paste into one message: the copied rows to place at LineNumber, plus the
    /// global defines, take-off sets and resource renames that travel with them.
    /// </summary>
    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    public class OverheadCostSchedulePasteRequest : IRequest, IRequestResponse
    {
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1)]
        public int LineNumber { get; set; }

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(2)]
        public List<OverheadCostScheduleItemClipboardModel> CostScheduleItems { get; set; } = new();

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(3)]
        public List<GlobalDefinePasteRequestDto> NewGlobalDefines { get; set; } = new();

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(4)]
        public List<TakeOffSetPasteRequest> NewTakeOffSets { get; set; } = new();

        /// <summary>
        /// Describes renames by name, while ResourceIdUpdateLookup below describes the same renames
        /// by resource id.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(5)]
        public Dictionary<string, string> RenamedResourcesDuringPaste { get; set; } = new();

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(6)]
        public Dictionary<Guid, Guid> ResourceIdUpdateLookup { get; set; } = new(); // dictionary of the resource Ids effected by RenamedResourcesDuringPaste - this way we don't have to reference the RenamedResourcesDuringPaste Dictionary in the services just to pass indirect information along

        /// <summary>
        /// ItemNotes and CodeSetsPasteContext have no initializer, so both are null whenever the
        /// sender leaves them out.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(7)]
        public ItemNotesClipboardModel ItemNotes { get; set; }

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(8)]
        public CodeSetsPasteContext CodeSetsPasteContext { get; set; }

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(9)]
        public bool IsSourceItemsDirect { get; set; }
    }

    /// <summary>
    /// Special paste sends one DTO per target item instead of clipboard rows, plus the calculation
    /// mode at tag 2.
    /// </summary>
    [ProtoContract]
    [System.Runtime.Serialization.DataContract]
    public class OverheadCostScheduleSpecialPasteRequest : IRequest, IRequestResponse
    {
        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(1)]
        public List<OverheadCostScheduleItemSpecialPasteRequestDto> ItemSpecialPasteRequests { get; set; } = new();  // Should contain as many entries as there are selected items in SslLines and items being copied TO

        [System.Runtime.Serialization.DataMember]
        [ProtoBuf.ProtoMember(2)]
        public CostEstimateCalculationMode CostEstimateCalculationMode { get; set; }
    }
}
