/*
 * Base protobuf contract holding the Guid Id shared by many request and result DTOs; it registers
 * each subtype so protobuf-net can serialize through an EntityDto reference and rebuild the
 * concrete type when deserializing.
 */
using System;

using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos
{
    // Each ProtoInclude number is the wire tag that marks which subtype a message holds, so a
    // number already in use must keep its type; changing or reusing one makes earlier-encoded data
    // deserialize as the wrong type. A new subtype needs both an unused number here and its own
    // ProtoContract.
    [ProtoContract]
    [ProtoInclude(
        100001,
        typeof(Codes.CodeDto)
    )]
    [ProtoInclude(
        100002, typeof( Codes.CodeReInsertModel )
    )]
    [ProtoInclude(
        100003, typeof( CodeSets.CodeSetDto )
    )]
    [ProtoInclude(
        100004,
        typeof(CodeSets.Command.UpdateCodeSetDescriptionRequestDto)
    )]
    [ProtoInclude(
        100005,
        typeof(CodeSets.Command.UpdateCodeSetNameRequestDto)
    )]
    [ProtoInclude(
        100006,
        typeof( CodeSets.Command.UpdateCodeSetValuesCalculatedBasedOnSpreadResultsRequestDto )
    )]
    [ProtoInclude(
        100007,
        typeof( EntitySelectionDto )
    )]
    [ProtoInclude(
        100008,
        typeof( WebServices.ResourceCalculationTemplate.LineDto )
    )]
    [ProtoInclude(
        100009,
        typeof( WebServices.Metrics.MetricCalculationSheetDto )
    )]
    [ProtoInclude(
        100010,
        typeof( WebServices.Metrics.MetricDto )
    )]
    [ProtoInclude(
        100011,
        typeof( ProjectAttachments.Query.ProjectAttachmentDto )
    )]
    [ProtoInclude(
        100012,
        typeof( Projects.CalendarDto )
    )]
    [ProtoInclude(
        100017,
        typeof( ResourceCalculationTemplates.ResourceCalculationSheetDto )
    )]
    [ProtoInclude(
        100018,
        typeof( ResourceCalculationTemplates.ResourceCalculationTemplateDto )
    )]
    [ProtoInclude(
        100019,
        typeof( ResourceCalculationTemplates.TemplateCalendarDto )
    )]
    [ProtoInclude(
        100020,
        typeof( TakeOffSets.TakeOffSetDto )
    )]
    [ProtoInclude(
        100021,
        typeof( TakeOffSets.UpdateTakeOffSetDescriptionRequest )
    )]
    [ProtoInclude(
        100022,
        typeof( TakeOffSets.UpdateTakeOffSetNameRequest )
    )]
    [ProtoInclude(
        100023,
        typeof( TakeOffSets.UpdateTakeOffSetReferenceNameRequest )
    )]
    [ProtoInclude(
        100024,
        typeof( WebServices.QuotationComparison.UpdateQuoterFactorRequestDto )
    )]
    [ProtoInclude(
        100025,
        typeof( WebServices.QuotationComparison.UpdateQuoterNameRequestDto )
    )]
    [ProtoInclude(
        100026,
        typeof( WebServices.QuotationComparison.UpdateQuoterNotesRequestDto )
    )]
    [ProtoInclude(
        100027,
        typeof( CodeSets.Command.UpdateCodeSetReferenceRequestDto )
    )]
    [ProtoInclude(
        100028,
        typeof( CodeSets.Command.UpdateCodeSetInheritAllocationsModeRequestDto )
    )]
    public class EntityDto
    {
        // Tag 100 sits in the same message as the subtype tags above, so it must differ from all
        // of them; subtype members live in the nested subtype message and can reuse small tags
        // such as 1.
        [ProtoMember( 100 )]
        public Guid Id { get; set; }
    }
}
