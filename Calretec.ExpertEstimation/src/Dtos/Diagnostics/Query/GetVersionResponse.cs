/*
 * Sends a version as a string and exposes it as System.Version through a wrapper property that is
 * not serialized.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Diagnostics.Query
{
    [ProtoContract]
    [DataContract]
    public class GetVersionResponse : ResponseBase
    {
        [ProtoIgnore]
        public Version VersionInformation
        {
            // A null or empty VersionNumber yields new Version(), which is 0.0. Otherwise the
            // string is parsed, so "2.5.1" becomes Version 2.5.1 and malformed text throws.
            get => !String.IsNullOrEmpty(VersionNumber) ?
                new Version(VersionNumber) :
                new Version();
            // Stores value.ToString(), so Version 2.5.1 round-trips as "2.5.1"; a null value
            // throws here.
            set => VersionNumber = value.ToString();
        }

        [ProtoMember(1)]
        [DataMember]
        //maps to VersionInformation
        public string VersionNumber { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
