/*
 * Request that names items by an array of ids. The array starts empty when the private constructor
 * is used.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.CarbonProfiles.Query
{
    [ProtoContract]
    [DataContract]
    public sealed class ByIdRequest : IRequest
    {
        private ByIdRequest()
        {
        }

        /// <summary>
        /// Stores the given array as is, so passing null replaces the empty default with null.
        /// </summary>
        public ByIdRequest(Guid[] ids)
        {
            Ids = ids;
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid[] Ids { get; set; } = Array.Empty<Guid>();
    }
}
