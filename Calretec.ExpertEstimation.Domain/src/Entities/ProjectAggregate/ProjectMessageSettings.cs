/*
 * Maps string keys to the ProjectMessageLevel a project defines for each one.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate
{
    [ProtoContract(Surrogate = typeof(ProjectMessageSettingsSurrogate))]
    public class ProjectMessageSettings : IGetPersisted
    {
        public ProjectMessageSettings()
        {
            // Starts empty so that a newly built Project has a usable dictionary.
            ProjectMessageDefinedLevels = new Dictionary<string, ProjectMessageLevel>();
        }

        [JsonConstructor]
        public ProjectMessageSettings(Dictionary<string, ProjectMessageLevel> projectMessageDefinedLevels)
        {
            // Stores the dictionary as given, including null, and shares it with the caller
            // instead of copying it.
            ProjectMessageDefinedLevels = projectMessageDefinedLevels;
        }

        /// <summary>
        /// Publicly settable, so the dictionary can be replaced wholesale without raising any
        /// domain fact.
        /// </summary>
        public Dictionary<string, ProjectMessageLevel> ProjectMessageDefinedLevels { get; set; }
    }
}
