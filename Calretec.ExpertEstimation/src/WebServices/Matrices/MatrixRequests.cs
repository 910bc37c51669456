/*
 * Request contracts for matrix operations, each readable by protobuf-net through ProtoMember tags
 * and by DataContractSerializer through DataMember. Most carry either a MatrixId plus per-item
 * changes, or a list of DTOs for bulk updates. Every class implements both IRequest and
 * IRequestResponse. Tags are numbered from 1 within each class, and keeping them unchanged keeps
 * existing peers able to decode the messages.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    #region Compressed Requests
    /// <summary>
    /// A sealed request whose payload can only be set when it is built or deserialized.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public sealed class UpdateCarbonProfileFieldsRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// The private setter still lets protobuf-net and DataContractSerializer assign the array
        /// during deserialization. The empty-array initializer only lasts until the public
        /// constructor or the serializer replaces it.
        /// </summary>
        [ProtoMember(1), DataMember]
        public UpdateCarbonProfileFieldRequestDto[] Items { get; private set; } = new UpdateCarbonProfileFieldRequestDto[] { };

        /// <summary>
        /// This private constructor exists so the serializers have a parameterless way to create
        /// the object. Callers must use the constructor that takes items.
        /// </summary>
        private UpdateCarbonProfileFieldsRequest() { }
        /// <summary>
        /// The argument is stored as given, with no null check or copy. Passing null leaves Items
        /// null, and later changes to the caller's array show through.
        /// </summary>
        public UpdateCarbonProfileFieldsRequest(UpdateCarbonProfileFieldRequestDto[] items)
        {
            Items = items;
        }
    }
    #endregion

    [ProtoContract]
    [DataContract]
    public class AddMatrixRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// This request has no members, so it goes over the wire as an empty message. The operation
        /// itself is the whole request.
        /// </summary>
        public AddMatrixRequest()
        {
        }
    }

    [ProtoContract]
    [DataContract]
    public class RemoveMatricesRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// These are ids of whole matrices to delete. An empty list is a valid message that names
        /// nothing.
        /// </summary>
        [ProtoMember(1), DataMember]
        public List<Guid> MatricesToRemove { get; set; } = new List<Guid>();

        public RemoveMatricesRequest()
        {
        }
    }

    [ProtoContract]
    [DataContract]
    public class ReInsertMatricesRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// This is the same element type that RemoveMatricesResponse returns in ReInsertModels. The
        /// models from a removal can be sent back here to restore those matrices.
        /// </summary>
        [ProtoMember(1), DataMember]
        public List<MatrixReInsertModel> MatricesToAdd { get; set; } = new List<MatrixReInsertModel>();

        public ReInsertMatricesRequest()
        {
        }
    }

    [ProtoContract]
    [DataContract]
    public class UpdateNameRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Each element is one rename. A single request can therefore change several matrices at
        /// once.
        /// </summary>
        [ProtoMember(1), DataMember]
        public List<UpdateMatrixNameRequestDto> Requests { get; set; } = new List<UpdateMatrixNameRequestDto>();

        public UpdateNameRequest()
        {
        }
    }

    [ProtoContract]
    [DataContract]
    public class UpdateDescriptionRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1), DataMember]
        public List<UpdateMatrixDescriptionRequestDto> Requests { get; set; } = new List<UpdateMatrixDescriptionRequestDto>();

        public UpdateDescriptionRequest()
        {
        }
    }

    [ProtoContract]
    [DataContract]
    public class UpdateUnitRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1), DataMember]
        public List<UpdateMatrixUnitRequestDto> Requests { get; set; } = new List<UpdateMatrixUnitRequestDto>();

        public UpdateUnitRequest()
        {
        }
    }

    [ProtoContract]
    [DataContract]
    public class UpdateDefaultQuantityRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1), DataMember]
        public List<UpdateMatrixDefaultQuantityRequestDto> Requests { get; set; } = new List<UpdateMatrixDefaultQuantityRequestDto>();

        public UpdateDefaultQuantityRequest()
        {
        }
    }

    [ProtoContract]
    [DataContract]
    public class AddMatrixItemRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// This identifies the target matrix. An unset value arrives as Guid.Empty.
        /// </summary>
        [ProtoMember(1), DataMember] public Guid MatrixId { get; set; }

        [ProtoMember(2), DataMember] public AddMatrixItemDto MatrixItemDto { get; set; }

        /// <summary>
        /// An enum field. If it is not set, the enum's zero value is sent.
        /// </summary>
        [ProtoMember(3), DataMember] public CostEstimateCalculationMode CostEstimateCalculationMode { get; set; }

        public AddMatrixItemRequest()
        {
        }
    }

    [ProtoContract]
    [DataContract]
    public class AddMatrixItemsRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// This is one bulk DTO rather than a list, unlike the single-item AddMatrixItemRequest.
        /// </summary>
        [ProtoMember(1), DataMember] 
        public AddBulkMatrixItemsDto AddMatrixItemDetails { get; set; }

        public AddMatrixItemsRequest()
        {
        }
    }

    [ProtoContract]
    [DataContract]
    public class DeleteMatrixItemsRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1), DataMember] public Guid MatrixId { get; set; }

        /// <summary>
        /// These item ids are read within the matrix named at tag 1.
        /// </summary>
        [ProtoMember(2), DataMember] 
        public List<Guid> MatrixItemIds { get; set; } = new List<Guid>();

        public DeleteMatrixItemsRequest()
        {
        }
    }

    [ProtoContract]
    [DataContract]
    public class ReinsertMatrixItemsRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1), DataMember]
        public Guid MatrixId { get; set; }

        /// <summary>
        /// Re-insert models for items in the single matrix given by MatrixId.
        /// </summary>
        [ProtoMember(2), DataMember]
        public List<MatrixItemReInsertModel> MatrixItemsToReinsert { get; set; } = new List<MatrixItemReInsertModel>();

        public ReinsertMatrixItemsRequest()
        {

        }
    }

    [ProtoContract]
    [DataContract]
    public class UpdateMatrixItemFieldsRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1), DataMember]
        public Guid MatrixId { get; set; }

        /// <summary>
        /// OverwriteList makes protobuf-net replace the empty initial array with the decoded one
        /// instead of merging into it.
        /// </summary>
        [ProtoMember(2, OverwriteList = true), DataMember]
        public UpdateMatrixItemRequest[] Requests { get; set; } = new UpdateMatrixItemRequest[] { };

        public UpdateMatrixItemFieldsRequest()
        {
        }
    }

    [ProtoContract]
    [DataContract]
    public class UpdateMatrixItemRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Each entry pairs an item id with its new name, grid position and fields. The outer
        /// request supplies the matrix id.
        /// </summary>
        [ProtoMember(1), DataMember] public Guid MatrixItemId { get; set; } 

        [ProtoMember(2), DataMember] public string MatrixItemName { get; set; }

        /// <summary>
        /// Horizontal and Vertical are plain ints with no range check here. An unset position
        /// decodes as 0.
        /// </summary>
        [ProtoMember(3), DataMember] public int Horizontal { get; set; }

        [ProtoMember(4), DataMember] public int Vertical { get; set; }

        [ProtoMember(5), DataMember] public MatrixItemFields Fields { get; set; } 

        public UpdateMatrixItemRequest()
        {
        }
    }
    
    [ProtoContract]
    [DataContract]
    public class UpdateMatrixItemNameRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1), DataMember] 
        public Guid MatrixId { get; set; }

        /// <summary>
        /// This request finds the item by its current name within the matrix, not by an id. Both
        /// the old and new names must travel together.
        /// </summary>
        [ProtoMember(2), DataMember] 
        public string OldMatrixItemName { get; set; }

        [ProtoMember(3), DataMember] 
        public string NewMatrixItemName { get; set; }

        public UpdateMatrixItemNameRequest()
        {
        }
    }
    
    [ProtoContract]
    [DataContract]
    public class UpdateMatrixItemVerticalRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1), DataMember]
        public Guid MatrixId { get; set; }

        /// <summary>
        /// These position requests find the item by MatrixItemLocation and change only one axis.
        /// The vertical request carries NewVertical, and the horizontal one carries NewHorizontal.
        /// </summary>
        [ProtoMember(2), DataMember]
        public MatrixItemLocation Location { get; set; }

        [ProtoMember(3), DataMember] 
        public int NewVertical { get; set; }

        public UpdateMatrixItemVerticalRequest()
        {
        }
    }
    
    [ProtoContract]
    [DataContract]
    public class UpdateMatrixItemHorizontalRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1), DataMember]
        public Guid MatrixId { get; set; }

        [ProtoMember(2), DataMember]
        public MatrixItemLocation Location { get; set; }

        [ProtoMember(3), DataMember] 
        public int NewHorizontal { get; set; }

        public UpdateMatrixItemHorizontalRequest()
        {
        }
    }

    [ProtoContract]
    [DataContract]
    public class UpdateMatrixAttributeRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1), DataMember]
        public Guid MatrixId { get; set; }

        /// <summary>
        /// This is a list of attribute changes, all applied to the one matrix given by MatrixId.
        /// </summary>
        [ProtoMember(2), DataMember]
        public List<MatrixAttributeUpdateRequestDto> Requests { get; set; } = new List<MatrixAttributeUpdateRequestDto>();

        public UpdateMatrixAttributeRequest()
        {
        }
    }

    [ProtoContract]
    [DataContract]
    public class UpdateMatrixItemCostEstimateTemplateRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1), DataMember]
        public Guid MatrixId { get; set; }

        [ProtoMember(2), DataMember]
        public List<UpdateMatrixCostEstimateTemplateDto> UpdateRequests { get; set; } = new List<UpdateMatrixCostEstimateTemplateDto>();

        public UpdateMatrixItemCostEstimateTemplateRequest()
        {
        }
    }

    [ProtoContract]
    [DataContract]
    public class SaveMatrixDefinesRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// This holds the whole define list as one DTO. No initializer, so it is null unless set.
        /// </summary>
        [ProtoMember(1), DataMember] public MatrixDefineListDto MatrixDefines { get; set; }

        public SaveMatrixDefinesRequest()
        {
        }
    }

    [ProtoContract]
    [DataContract]
    public class PasteMatrixDefinesRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1), DataMember] public MatrixDefineListPasteDto MatrixDefines { get; set; }

        public PasteMatrixDefinesRequest()
        {
        }
    }

    [ProtoContract]
    [DataContract]
    public class PasteCostEstimateLinesRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1), DataMember] 
        public Guid MatrixId { get; set; }

        /// <summary>
        /// The paste payload, applied to the matrix given at tag 1.
        /// </summary>
        [ProtoMember(2), DataMember] 
        public MatrixCostEstimateTemplateCostEstimatePasteRequestDto PasteRequest { get; set; }

        public PasteCostEstimateLinesRequest()
        {
        }
    }
    
    [ProtoContract]
    [DataContract]
    public class RevertCostEstimateLinesPasteRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1), DataMember]
        public Guid MatrixId { get; set; }

        /// <summary>
        /// The revert takes the paste response DTOs rather than the original request. It carries
        /// back what the paste returned so that result can be undone.
        /// </summary>
        [ProtoMember(2), DataMember]
        public List<MatrixCostEstimateTemplateCostEstimatePasteResponseDto> PasteResponses { get; set; } = new List<MatrixCostEstimateTemplateCostEstimatePasteResponseDto>();

        public RevertCostEstimateLinesPasteRequest()
        {
        }
    }

    [ProtoContract]
    [DataContract]
    public class SaveMatrixAttributesRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1), DataMember] public MatrixAttributeMetadataListDto MatrixAttributes { get; set; }

        public SaveMatrixAttributesRequest()
        {
        }
    }

    [ProtoContract]
    [DataContract]
    public class PasteAndUpdateMatricesRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// The paste payload and the update payload share one DTO type and differ only by tag, 1 or
        /// 2. Swapping the tags would swap their meaning on the wire.
        /// </summary>
        [ProtoMember(1), DataMember] public MatricesPasteRequestDto PasteRequest { get; set; }

        [ProtoMember(2), DataMember] public MatricesPasteRequestDto UpdateRequest { get; set; }

        public PasteAndUpdateMatricesRequest()
        {
        }
    }
}
