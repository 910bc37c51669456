/*
 * Copies a user-defined column's id, name, description and reference into either a clipboard model
 * or a UserColumn entity.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Models;

namespace Calretec.ExpertEstimation.Domain.Translation.UserDefinedColumns
{
    public static class UserDefinedColumnTranslation
    {
        public static UserDefinedColumnClipboardModel ToClipboardModel(IUserDefinedColumn donor)
        {
            return new UserDefinedColumnClipboardModel()
            {
                Id = donor.Id,
                Description = donor.Description,
                Name = donor.Name,
                Reference = donor.Reference,
            };
        }

        public static UserColumn ToEntity(IUserDefinedColumn donor)
        {
            var id = donor.Id;
            var description = donor.Description;
            // The constructor takes id, name, description and reference by position, so swapping
            // name and description here would compile yet store them reversed.
            return new UserColumn(id, donor.Name, description, donor.Reference);
        }
    }
}
