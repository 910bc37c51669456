/*
 * Defines the project information DTO and request/response pairs for project details, connected
 * clients, locks, the project note lock id, link project checks and calculation status. Every
 * request except GetInvalidLinkProjectsRequest has no members, so its type alone says what is
 * asked. Every response derives from ResponseBase and overrides its ErrorMessages and InfoMessages
 * lists, tagging them 1000 and 1001 so they stay clear of the payload field, which is tag 1.
 */
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.ProjectPolicies;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectInformation.Query
{
    /// <summary>
    /// Flat snapshot of project details and settings, tagged 1 to 25 for protobuf. A new field
    /// needs a new number, because a reused tag would make older data fill the wrong property.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class ProjectInformationDto
    {
        [DataMember]
        [ProtoMember(1)]
        public string ProjectName { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string ProjectDescription { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string Client { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string TenderNumber { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public string ProjectReferenceCode { get; set; }

        /// <summary>
        /// protobuf-net writes the enum's numeric value, so renumbering ProjectStatus members
        /// changes what stored or sent data means.
        /// </summary>
        [DataMember]
        [ProtoMember(6)]
        public ProjectStatus ProjectStatus { get; set; }

        /// <summary>
        /// Nullable, so a missing creation time stays null rather than becoming a default date.
        /// </summary>
        [DataMember]
        [ProtoMember(7)]
        public DateTimeOffset? Created { get; set; }

        [DataMember]
        [ProtoMember(8)]
        public Guid ProjectId { get; set; }

        [DataMember]
        [ProtoMember(9)]
        public Guid FolderId { get; set; }

        [DataMember]
        [ProtoMember(10)]
        public bool IsProjectLocked { get; set; }

        [DataMember]
        [ProtoMember(11)]
        public bool IsProtected { get; set; }

        /// <summary>
        /// Starts empty, and without OverwriteList protobuf-net appends decoded policies to that
        /// initial list.
        /// </summary>
        [DataMember]
        [ProtoMember(12)]
        public List<ProjectPolicyDto> ProjectPolicies { get; set; } = new List<ProjectPolicyDto>();

        /// <summary>
        /// Has no initialiser, so it stays null unless the sender sets it, and readers must check
        /// for null; the same holds for ProjectFormattingProperties.
        /// </summary>
        [DataMember]
        [ProtoMember(13)]
        public FeatureUsageTotalsDto FeatureUsageTotals { get; set; }

        /// <summary>
        /// Raw note bytes starting as the shared empty array. OverwriteList makes protobuf-net
        /// replace the array instead of extending it.
        /// </summary>
        [DataMember]
        [ProtoMember(14, OverwriteList = true)]
        public byte[] ProjectNote { get; set; } = Array.Empty<byte>();

        [DataMember]
        [ProtoMember(15)]
        public ProjectPropertiesDisplayDto ProjectFormattingProperties { get; set; }

        [DataMember]
        [ProtoMember(16)]
        public bool CalculateUnfinishedTotals { get; set; }

        [DataMember]
        [ProtoMember(17)]
        public bool CheckCostEstimatesAreReadOnly { get; set; }

        [DataMember]
        [ProtoMember(18)]
        public bool FinishedCostEstimatesAreReadOnly { get; set; }

        [DataMember]
        [ProtoMember(19)]
        public string TaxName { get; set; }

        /// <summary>
        /// Decimal, so a rate written in base ten keeps its exact digits instead of picking up
        /// binary floating-point rounding.
        /// </summary>
        [DataMember]
        [ProtoMember(20)]
        public decimal TaxRate { get; set; }

        [DataMember]
        [ProtoMember(21)]
        public bool ProvisionalSumValuesAreInclusiveOfTax { get; set; }

        [DataMember]
        [ProtoMember(22)]
        public string OtherResourceTypeTitle { get; set; }

        [DataMember]
        [ProtoMember(23)]
        public bool EnforceUppercaseResourceNames { get; set; }

        [DataMember]
        [ProtoMember(24)]
        public string ProjectNameForReporting { get; set; }

        [DataMember]
        [ProtoMember(25)]
        public bool AllowReadOnlyAccess { get; set; }
    }

    /// <summary>
    /// Carries no data; the type itself is the whole request.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetProjectInformationRequest : IRequest
    {
    }
    
    [DataContract]
    [ProtoContract]
    public class GetConnectedClientsRequest : IRequest
    {
    }
    
    [DataContract]
    [ProtoContract]
    public class GetCurrentLocksRequest : IRequest
    {
    }
    
    [DataContract]
    [ProtoContract]
    public class GetProjectNoteLockIdRequest : IRequest
    {
    }
    
    [DataContract]
    [ProtoContract]
    public class GetLinkProjectsRequiringRevalidationRequest : IRequest
    {
    }
    
    /// <summary>
    /// The only request here with a payload. LinkProjectDetails has no initialiser and is null
    /// unless the sender sets it.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetInvalidLinkProjectsRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public LinkProjectDetailsDto LinkProjectDetails { get; set; }
    }
    
    [DataContract]
    [ProtoContract]
    public class GetCurrentCalculationStatusRequest : IRequest
    {
    }

    /// <summary>
    /// Wraps one ProjectInformationDto at tag 1. It has no initialiser, so it stays null unless the
    /// sender fills it.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetProjectInformationResponse : ResponseBase
    {
        [DataMember]
        [ProtoMember(1)]
        public ProjectInformationDto ProjectInformation { get; set; }

        /// <summary>
        /// Every response in this file repeats this override with tag 1000 and InfoMessages with
        /// tag 1001. Keeping those numbers lets all the responses carry their messages under the
        /// same field numbers.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    [DataContract]
    [ProtoContract]
    public class GetConnectedClientsResponse : ResponseBase
    {
        /// <summary>
        /// Starts empty, so a response with no clients decodes to an empty list rather than null
        /// under protobuf-net.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<Dtos.MessageSubscription.ConnectedClientDto> ConnectedClients { get; set; } = new List<Dtos.MessageSubscription.ConnectedClientDto>();

        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
    
    [DataContract]
    [ProtoContract]
    public class GetCurrentLocksResponse : ResponseBase
    {
        [DataMember]
        [ProtoMember(1)]
        public List<Dtos.Locks.LockDto> Locks { get; set; } = new List<Dtos.Locks.LockDto>();

        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
    
    [DataContract]
    [ProtoContract]
    public class GetProjectNoteLockIdResponse : ResponseBase
    {
        /// <summary>
        /// Carries one lock id, not a list of locks.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid LockId { get; set; }

        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
    
    [DataContract]
    [ProtoContract]
    public class GetLinkProjectsRequiringRevalidationResponse : ResponseBase
    {
        /// <summary>
        /// Same shape as GetInvalidLinkProjectsResponse: a list of project ids that starts empty.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<Guid> ProjectIds { get; set; } = new List<Guid>();

        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
    
    [DataContract]
    [ProtoContract]
    public class GetInvalidLinkProjectsResponse : ResponseBase
    {
        [DataMember]
        [ProtoMember(1)]
        public List<Guid> ProjectIds { get; set; } = new List<Guid>();

        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
    
    [DataContract]
    [ProtoContract]
    public class GetCurrentCalculationStatusResponse : ResponseBase
    {
        /// <summary>
        /// Has no initialiser and stays null unless the sender sets a status.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Dtos.Projects.ProjectCalculationStatusDto ProjectCalculationStatus { get; set; }

        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
