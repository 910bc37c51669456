using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
	/// <summary>
	/// Contains a list of Metrics that need to be deleted from the database.
	/// </summary>
	[DataContract, ProtoContract]
	public class RemoveMetricsRequest : IRequest, IRequestResponse
	{
        public RemoveMetricsRequest()
        {
        }

        /// <summary>
        /// Passing null replaces the empty default. protobuf-net then writes no elements, so the
        /// receiver still gets an empty array.
        /// </summary>
        public RemoveMetricsRequest(Guid[] ids)
        {
            Ids = ids;
        }

        /// <summary>
        /// The Ids of the Metrics that need to be deleted.
        /// </summary>
        [DataMember]
		[ProtoMember(1, OverwriteList = true)]
        public Guid[] Ids { get; set; } = new Guid[0];
    }
}
