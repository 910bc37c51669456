using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.Resources;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.CarbonProfiles
{
    /// <summary>
    /// Adds a carbon profile with default values to the current project.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class AddCarbonProfileRequest : IRequest
    {
    }
}
