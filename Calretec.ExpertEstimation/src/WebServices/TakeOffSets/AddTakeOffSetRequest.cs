using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.TakeOffSets
{
    /// <summary>
    /// Adds a take-off set with the default name, reference and description.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class AddTakeOffSetRequest : IRequest
    {
    }
}
