using System;
using System.Runtime.Serialization;

using ProtoBuf;

using Calretec.ExpertEstimation.Dtos.SubcontractorComparison;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{ 
    /// <summary>
    /// Defines the arguments of an update fields requests of a <see cref="ISubcontractorComparison"/> for internal communication
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class UpdateSubcontractorComparisonFieldsRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Gets the Requests array of the <see cref="UpdateSubcontractorComparisonFieldsRequest"/>
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public UpdateSubcontractorComparisonFieldsRequestDto[] Requests { get; private set; } =
            Array.Empty<UpdateSubcontractorComparisonFieldsRequestDto>();


        /// <summary>
        /// Initialize an empty instance of <see cref="UpdateSubcontractorComparisonFieldsRequest"/>
        /// </summary>
        private UpdateSubcontractorComparisonFieldsRequest() { }

        /// <summary>
        /// Initialize an instance of <see cref="UpdateSubcontractorComparisonFieldsRequest"/>
        /// </summary>
        /// <param name="requests">
        /// An array <see cref="UpdateSubcontractorComparisonFieldsRequestDto"/> used to make an update request of a <see cref="ISubcontractorComparison"/>
        /// </param>
        public UpdateSubcontractorComparisonFieldsRequest(UpdateSubcontractorComparisonFieldsRequestDto[] requests)
        {
            // The array is stored as given. Because tag 1 uses OverwriteList, a deserialized
            // message holds only the sent entries, and null passed here replaces the empty
            // default.
            Requests = requests;
        }
    }
}
