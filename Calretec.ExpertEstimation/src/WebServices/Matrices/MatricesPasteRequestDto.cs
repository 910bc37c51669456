/*
 * Request for pasting matrices from the clipboard: the copied matrices, how global defines and
 * take-off sets were resolved, resources renamed during the paste, a Guid-to-Guid resource id
 * lookup, resource currencies to update and the code sets paste context. It implements
 * IPasteRequest. Each collection starts empty, so a request built in code can be filled without
 * null checks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using ProtoBuf;

using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    [ProtoContract]
    [DataContract]
    public class MatricesPasteRequestDto : IPasteRequest
    {
        /// <summary>
        /// Declared first but tagged 7; protobuf-net matches members by tag, not by position, so
        /// the order of declarations does not change the wire format.
        /// </summary>
        [ProtoMember(7)]
        [DataMember]
        public CodeSetsPasteContext CodeSetsPasteContext { get; set; }

        [ProtoMember(1)]
        [DataMember]
        public List<MatrixClipboardModel> Matrices { get; set; } = new List<MatrixClipboardModel>();

        [ProtoMember(2)]
        [DataMember]
        public List<GlobalDefinePasteRequestDto> GlobalDefineResolutions { get; set; } = new List<GlobalDefinePasteRequestDto>();
        
        [ProtoMember(3)]
        [DataMember]
        public List<TakeOffSetPasteRequest> TakeOffSetResolutions { get; set; } = new List<TakeOffSetPasteRequest>();

        /// <summary>
        /// Dictionary keys must be unique, so adding the same resource name twice in code throws
        /// rather than keeping both entries.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public Dictionary<string, string> RenamedResourcesDuringPaste { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Each source Guid can appear only once as a key, so each can map to exactly one other
        /// Guid.
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public Dictionary<Guid, Guid> ResourceIdUpdateLookup { get; set; } = new Dictionary<Guid, Guid>();

        [ProtoMember(6)]
        [DataMember]
        public List<ResourceCurrencyPasteDto> ResourceCurrenciesToUpdate { get; set; } = new List<ResourceCurrencyPasteDto>();
    }
}
