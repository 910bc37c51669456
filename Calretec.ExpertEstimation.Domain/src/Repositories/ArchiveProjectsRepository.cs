/*
 * Keeps archived project data as byte arrays, one per Guid, by forwarding every call to an
 * IArchiveProjectSession. Both Add overloads end in the aggregate Add, and both Update overloads
 * end in the session's Update(id, data).
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ArchiveProjects;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class ArchiveProjectsRepository : IArchiveProjectsRepository
    {
        private readonly IArchiveProjectSession _session;

        public ArchiveProjectsRepository(IArchiveProjectSession session)
        {
            _session = session;
        }

        public ArchiveProject Get(Guid id)
        {
            return _session.Load(id);
        }

        public void Add(Guid id, byte[] data)
        {
            Add(new ArchiveProject(id, data));
        }

        public void Add(ArchiveProject aggregate)
        {
            // Adding an id that already exists overwrites its exported project file rather than
            // inserting a second record.
            if (_session.Exists(aggregate.Id))
            {
                Update(aggregate);
                return;
            }
            _session.Add(aggregate);
        }

        public void Update(ArchiveProject aggregate)
        {
            Update(aggregate.Id, aggregate.ExportedProjectFile);
        }

        public void Update(Guid id, byte[] data)
        {
            _session.Update(id, data);
        }

        public void Delete(ArchiveProject aggregate)
        {
            _session.Delete(aggregate.Id);
        }
    }
}
