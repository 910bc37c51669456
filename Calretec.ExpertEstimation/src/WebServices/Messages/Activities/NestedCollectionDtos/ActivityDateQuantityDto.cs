/*
 * Wraps a date-to-quantity map so that a dictionary of these can be serialized. Protobuf has no
 * direct dictionary-of-dictionary form.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Activities.NestedCollectionDtos
{
    [DataContract]
    [ProtoContract]
    public sealed class ActivityDateQuantityDto
    {
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public Dictionary<DateTime, decimal?> DateQuantities { get; set; }
            = new Dictionary<DateTime, decimal?>();
    }
}
