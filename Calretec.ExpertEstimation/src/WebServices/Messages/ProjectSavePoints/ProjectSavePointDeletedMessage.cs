/*
 * Reports save points deleted from one project, keeping whole ProjectSavePointDto entries rather
 * than only their ids.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.ProjectSavePoints
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectSavePointDeletedMessage : ProjectScopedMessage
    {
        public ProjectSavePointDeletedMessage() : base(Guid.Empty)
        {
        }

        /// <summary>
        /// Accepts any sequence and materializes it once with ToList, so a lazy query passed in
        /// runs here and its results are frozen; null throws ArgumentNullException.
        /// </summary>
        public ProjectSavePointDeletedMessage(Guid projectId, IEnumerable<ProjectSavePointDto> deletedProjectSavePoints) : base(projectId)
        {
            this.DeletedProjectSavePoints = deletedProjectSavePoints.ToList();
        }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<ProjectSavePointDto> DeletedProjectSavePoints { get; set; } = new List<ProjectSavePointDto>();
    }
}
