/*
 * Pushes a project's updated estimated costs to its subscribers by wrapping an EstimatedCostsDto.
 * The dto is held by reference, and the project id is kept by the base.
 */
using System;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Dtos.Projects;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class EstimatedCostsUpdatedMessage : ProjectScopedMessage
    {
        #region Properties

        [DataMember]
        [ProtoMember(1)]
        public EstimatedCostsDto EstimatedCosts { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// EstimatedCosts stays null with this constructor.
        /// </summary>
        public EstimatedCostsUpdatedMessage() : base(Guid.Empty) { }

        public EstimatedCostsUpdatedMessage(Guid projectId, EstimatedCostsDto estimatedCosts) : base(projectId)
        {
            EstimatedCosts = estimatedCosts;
        }

        #endregion
    }
}
