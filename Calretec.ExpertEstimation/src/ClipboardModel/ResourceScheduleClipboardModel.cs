/*
 * Carries a resource schedule copied from a project: the source project id and name, names of
 * first-level resources by id, the schedule details, take-off sets, a map from strings to sets of
 * strings, a code schedule, and the original resource order by name and by id. The constructor
 * starts the collections as empty instances, but ResourceScheduleDetails and CodeScheduleDetails
 * are left null until assigned or deserialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class ResourceScheduleClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ProjectId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string ProjectName { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public Dictionary<Guid, string> FirstLevelResourceNamesById { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public ResourceScheduleDetailsClipboardModel ResourceScheduleDetails { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public TakeOffSetClipboardModel[] TakeOffSets { get; set; }

        /// <summary>
        /// Uses the default string comparers, so both the keys and the entries in each set are
        /// case-sensitive.
        /// </summary>
        [ProtoMember(6)]
        [DataMember]
        public Dictionary<string, HashSet<string>> ResourceTakeOffReferenceDependencies { get; set; }

        /// <summary>
        /// Separate from ResourceScheduleDetails.CodeScheduleDetails; this class does not link the
        /// two.
        /// </summary>
        [ProtoMember(7)]
        [DataMember]
        public CodeScheduleClipboardModel CodeScheduleDetails { get; set; }

        /// <summary>
        /// The name order and id order arrays are kept apart; nothing here checks that they have
        /// the same length or list the same resources.
        /// </summary>
        [ProtoMember(8)]
        [DataMember]
        public string[] OriginalResourceOrderByName { get; set; }

        [ProtoMember(9)]
        [DataMember]
        public Guid[] OriginalResourceOrderById { get; set; }

        public ResourceScheduleClipboardModel()
        {
            TakeOffSets = Array.Empty<TakeOffSetClipboardModel>();
            ResourceTakeOffReferenceDependencies = new Dictionary<string, HashSet<string>>();
            FirstLevelResourceNamesById = new Dictionary<Guid, string>();
            OriginalResourceOrderById = Array.Empty<Guid>();
            OriginalResourceOrderByName = Array.Empty<string>();
        }
    }
}
