using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ReInsert
{
    /// <summary>
    /// Take off define model
    /// </summary>
    [Serializable]
    [DataContract(
        Name = "TakeOffReinsert",
        Namespace = "http://calretec.example/ExpertEstimation")]
    [ProtoContract]

    public class TakeOffDefineListReinsertModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TakeOffDefineListReinsertModel"/> class.
        /// </summary>
        public TakeOffDefineListReinsertModel()
        {
        }

        /// <summary>
        /// Gets or sets the defines.
        /// </summary>
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public TakeOffDefineReinsertModel[] Defines { get; set; } = Array.Empty<TakeOffDefineReinsertModel>();
    }
}
