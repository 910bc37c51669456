/*
 * Project attachment entity with a comment, a file name, a flag limiting import to numeric named
 * cells, and its named cell define list; both setters take the project id.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate
{
    public interface IProjectAttachment : IEntity, IIdentifiable, IHaveAttachment
    {
        string Comment { get; }
        string FileName { get; }
        bool ImportNumericNamedCellsOnly { get; }
        NamedCellDefineList NamedCellDefineList { get; }

        void SetComment(Guid projectId, string comment);
        void SetImportNumericNamedCellsOnly(Guid projectId, bool importNumericNamedCellsOnly);
    }
}
