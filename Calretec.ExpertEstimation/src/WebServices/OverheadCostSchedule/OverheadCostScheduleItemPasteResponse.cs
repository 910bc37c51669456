/*
 * Carries the result of pasting overhead cost schedule items: the ids of inserted items, messages
 * about data that was ignored, the undoable operation id, an optional code set paste context, and
 * the shared error and info lists. The constructors chain so that every path sets the ids and
 * messages and turns null lists into empty ones. Only the four-argument form sets the code set
 * context. A special-paste subclass adds no data and travels over protobuf as a subtype of this
 * class.
 */
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    [DataContract]
    [ProtoContract]
    [ProtoInclude(1, typeof(OverheadCostScheduleSpecialPasteResponse))]
    public class OverheadCostScheduleItemPasteResponse : ResponseBase, ICostScheduleItemPasteResponse
    {
        /// <summary>
        /// The parameterless form delegates to the three-argument constructor with empty lists and
        /// Guid.Empty, which leaves CodeSetsPasteContext null.
        /// </summary>
        public OverheadCostScheduleItemPasteResponse() : this(new List<Guid>(), new List<string>(), Guid.Empty) { }
        
        [ProtoMember(1000)]
        [DataMember]
        public override List<ExpertEstimation.Dtos.ResponseMessage> ErrorMessages { get; set; } = new List<ExpertEstimation.Dtos.ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ExpertEstimation.Dtos.ResponseMessage> InfoMessages { get; set; } = new List<ExpertEstimation.Dtos.ResponseMessage>();

        public OverheadCostScheduleItemPasteResponse(List<Guid> insertedItems, List<string> ignoredDataMessages, Guid undoableOperationId)
        {
            // Null arguments become empty lists, so InsertedItems and IgnoredDataMessages hold a
            // list after any of these constructors. undoableOperationId is stored as passed,
            // including Guid.Empty.
            InsertedItems = insertedItems ?? new List<Guid>();
            IgnoredDataMessages = ignoredDataMessages ?? new List<string>();
			UndoableOperationId = undoableOperationId;
        }

        /// <summary>
        /// Runs the three-argument constructor first, so the null-to-empty handling applies, then
        /// adds the code set context, which may itself be null.
        /// </summary>
        public OverheadCostScheduleItemPasteResponse(List<Guid> insertedItems, List<string> ignoredDataMessages, CodeSetsPasteContext codeSetsPasteContext, Guid undoableOperationId)
            : this(insertedItems, ignoredDataMessages, undoableOperationId)
        {
            CodeSetsPasteContext = codeSetsPasteContext;
        }

        /// <summary>
        /// The private setter lets outside code change the list's contents but not replace the list
        /// itself.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public List<Guid> InsertedItems { get; private set; }

        [ProtoMember(3)]
        [DataMember]
        public List<string> IgnoredDataMessages { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public Guid UndoableOperationId { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public CodeSetsPasteContext CodeSetsPasteContext { get; set; }
    }

    /// <summary>
    /// Subtype that the base class announces with ProtoInclude tag 1, so protobuf can carry it as
    /// the base type and restore the subtype. It adds no fields and has no constructor that takes a
    /// CodeSetsPasteContext.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class OverheadCostScheduleSpecialPasteResponse : OverheadCostScheduleItemPasteResponse
    {
        public OverheadCostScheduleSpecialPasteResponse() : base(new List<Guid>(), new List<string>(), Guid.Empty) { }

        public OverheadCostScheduleSpecialPasteResponse(List<Guid> insertedItems, List<string> ignoredDataMessages, Guid undoableOperationId) :
            base(insertedItems, ignoredDataMessages, undoableOperationId)
        {
        }
    }
}
