/*
 * Result of undoing a carbon profile paste; the client can keep both arrays and send them back in
 * a PasteCarbonProfilesRequest to redo the paste.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.CarbonProfiles
{
    /// <summary>
    /// What an undone paste removed and overwrote: pasting NewProfiles and
    /// UpdateExistingCarbonProfiles again redoes the paste.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UndoPasteCarbonProfileResponse : ResponseBase
    {
        // ReSharper disable once UnusedMember.Local
        private UndoPasteCarbonProfileResponse()
        {
        }

        /// <summary>
        /// Either argument may be null and then becomes an empty array, so callers can iterate both
        /// properties without null checks.
        /// </summary>
        public UndoPasteCarbonProfileResponse(CarbonProfileClipboardModel[] newProfiles, CarbonProfileClipboardModel[] updateExistingCarbonProfiles)
        {
            NewProfiles = newProfiles ?? Array.Empty<CarbonProfileClipboardModel>();
            UpdateExistingCarbonProfiles = updateExistingCarbonProfiles ?? Array.Empty<CarbonProfileClipboardModel>();
        }

        /// <summary>
        /// The profiles the undo removed; OverwriteList makes protobuf replace the default array
        /// instead of adding to it.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public CarbonProfileClipboardModel[] NewProfiles { get; private set; } = Array.Empty<CarbonProfileClipboardModel>();

        /// <summary>
        /// The pasted values of the profiles the undo gave their earlier values back.
        /// </summary>
        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public CarbonProfileClipboardModel[] UpdateExistingCarbonProfiles { get; private set; } = Array.Empty<CarbonProfileClipboardModel>();

        /// <summary>
        /// Fields 1000 and 1001 keep the messages apart from the payload numbers; they must stay
        /// stable.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
