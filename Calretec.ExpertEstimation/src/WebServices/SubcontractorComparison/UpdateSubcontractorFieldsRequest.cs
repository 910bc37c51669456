using System;
using System.Runtime.Serialization;

using ProtoBuf;

using Calretec.ExpertEstimation.Dtos.SubcontractorComparison;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{ 
    /// <summary>
    /// Defines the token used to make a update request of subcontractor fields
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class UpdateSubcontractorFieldsRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Gets the an Array of SubcontractorFieldsRequestDTo of the <see cref="UpdateSubcontractorFieldsRequest"/> request
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public UpdateSubcontractorFieldsRequestDto[] Requests { get; private set; } = Array.Empty<UpdateSubcontractorFieldsRequestDto>();


        /// <summary>
        /// Initialize an empty instance of <see cref="UpdateSubcontractorFieldsRequest"/>
        /// </summary>
        private UpdateSubcontractorFieldsRequest() { }

        /// <summary>
        /// Initialize an instance of <see cref="UpdateSubcontractorFieldsRequest"/> with the specified values
        /// </summary>
        /// <param name="requests">
        /// An array of <see cref="UpdateSubcontractorFieldsRequestDto"/> used to make a update fields request
        /// </param>
        public UpdateSubcontractorFieldsRequest(UpdateSubcontractorFieldsRequestDto[] requests)
        {
            // The array is stored by reference. A null argument replaces the empty-array default,
            // so readers of Requests cannot assume it is non-null.
            Requests = requests;
        }
    }
}
