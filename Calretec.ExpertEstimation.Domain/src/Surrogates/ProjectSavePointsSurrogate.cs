/*
 * Converts a ProjectSavePoints aggregate to and from a protobuf-net contract holding a project id,
 * its save points, a lock record id and a version. Each save point is converted on its own through
 * SavePoint and SavePointSurrogate. Null maps to null in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ProjectSavePointsSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }
        
        [ProtoMember(2)]
        public List<SavePointSurrogate> SavePoints { get; }
        
        [ProtoMember(3)]
        public Guid LockRecordId { get; }
        
        [ProtoMember(4)]
        public int Version { get; }
        
        /// <summary>
        /// Defaults to an empty list so a surrogate with no save points has an empty collection
        /// rather than null.
        /// </summary>
        public ProjectSavePointsSurrogate()
        {
            SavePoints = new List<SavePointSurrogate>();
        }

        public ProjectSavePointsSurrogate(Guid projectId, List<SavePointSurrogate> savePoints, Guid lockRecordId, int version)
        {
            ProjectId = projectId;
            SavePoints = savePoints;
            LockRecordId = lockRecordId;
            Version = version;
        }
        
        public static implicit operator ProjectSavePointsSurrogate(ProjectSavePoints value)
        {
            // Save points are converted in order; the explicit cast to SavePoint lets the implicit
            // conversion to SavePointSurrogate apply.
            return value != null 
                ? new ProjectSavePointsSurrogate(value.Id, value.SavePoints.Select(i => (SavePointSurrogate)(SavePoint)i).ToList(),  value.LockRecordId, value.Version) 
                : (ProjectSavePointsSurrogate) null;
        }

        public static implicit operator ProjectSavePoints(ProjectSavePointsSurrogate value)
        {
            // Surrogates are turned back into SavePoint and passed as ISavePoint. The lock record
            // id goes to the constructor, while Version is set afterwards.
            return value != null
                ? new ProjectSavePoints(value.ProjectId, value.SavePoints.Select(i => (ISavePoint)(SavePoint)i).ToList(),
                    value.LockRecordId){Version = value.Version}
                : null;
        }
    }
}
