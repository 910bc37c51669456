/*
 * Wraps a dictionary of user-defined column values, keyed by column id, in its own contract so it
 * can be nested as one value per resource in ResourceUserColumnValuesChangedMessage.
 */
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource.NestedCollectionDtos
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class UserDefinedColumnValuesDto
    {
        public UserDefinedColumnValuesDto()
        {
        }

        public UserDefinedColumnValuesDto(Dictionary<Guid, string> userDefinedColumnValues)
        {
            // Stores the caller's dictionary by reference, replacing the empty default.
            UserDefinedColumnValues = userDefinedColumnValues;
        }

        /// <summary>
        /// Private setter: only the constructor or a serializer can assign it. OverwriteList
        /// replaces the default on deserialization.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, string> UserDefinedColumnValues { get; private set; } = new Dictionary<Guid, string>();
    }
}
