/*
 * Carries project message settings through protobuf-net as a dictionary from a string key to a
 * ProjectMessageLevel. Null converts to null in both directions.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using ProtoBuf;

#pragma warning disable RECS0165
namespace Calretec.ExpertEstimation.Domain.Surrogates;

[ProtoContract]
public class ProjectMessageSettingsSurrogate
    {
        public ProjectMessageSettingsSurrogate()
        {
            // Starts empty, so a surrogate built without arguments holds an empty dictionary
            // rather than null.
            ProjectMessageDefinedLevels = new Dictionary<string, ProjectMessageLevel>();
        }

        public ProjectMessageSettingsSurrogate(Dictionary<string, ProjectMessageLevel> projectMessageDefinedLevels)
        {
            ProjectMessageDefinedLevels = projectMessageDefinedLevels;
        }

        [ProtoMember(1)]
        public Dictionary<string, ProjectMessageLevel> ProjectMessageDefinedLevels { get; }

        public static implicit operator ProjectMessageSettingsSurrogate(ProjectMessageSettings value)
        {
            // The surrogate constructor stores the given dictionary reference as it is, and no
            // copy is made here.
            return value == null ? null : new ProjectMessageSettingsSurrogate(value.ProjectMessageDefinedLevels);
        }

        public static implicit operator ProjectMessageSettings(ProjectMessageSettingsSurrogate value)
        {
            return value == null ? null : new ProjectMessageSettings(value.ProjectMessageDefinedLevels);
        }
    }
