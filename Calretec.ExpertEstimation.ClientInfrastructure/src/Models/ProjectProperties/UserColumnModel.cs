/*
 * A user-defined column built from a ProjectUserColumnDto, with its type supplied separately and
 * fixed afterwards. Besides the copied fields, it derives a display element name and a
 * properties-pane header and offers duplicate checks for name and reference against another
 * column.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties
{
    [Serializable]
    public class UserColumnModel : IModel
    {
        public UserColumnModel(ProjectUserColumnDto projectUserColumnDto, UserColumnType userColumnType)
        {
            Id = projectUserColumnDto.Id;
            Name = projectUserColumnDto.Name;
            Description = projectUserColumnDto.Description;
            Reference = projectUserColumnDto.Reference;
            UserColumnType = userColumnType;
        }

        public Guid Id { get; set; }

        public UserColumnType UserColumnType { get; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Reference { get; set; }

        /// <summary>
        /// Prefixes the name with udc_ and passes it through GenerateValidFrameworkElementName; it
        /// is recomputed on each read, so renaming the column changes it.
        /// </summary>
        public string UniqueDisplayColumnName => (Extensions.StringExtensions.GenerateValidFrameworkElementName("udc_" + Name));

        /// <summary>
        /// Formats the resource string with Name then Reference and is recomputed on each read.
        /// </summary>
        public string PropertiesPaneString =>
            Properties.Resources.UserColumnHeaderFormatString.FormatWith(Name, Reference);

        /// <summary>
        /// True only when columnId belongs to another column and the names match, ignoring case
        /// under the current culture. For example, with Id A and Name "Wall", (B, "WALL") is true
        /// and (A, "WALL") is false. A null Name compares as empty.
        /// </summary>
        public bool CheckForSameColumnName(Guid columnId, string nameBeingChecked)
        {
            return columnId != Id
                   && (Name ?? "").Equals(nameBeingChecked, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Same rule as the name check, applied to Reference.
        /// </summary>
        public bool CheckForSameColumnReference(Guid columnId, string referenceBeingChecked)
        {
            return columnId != Id
                   && (Reference ?? "").Equals(referenceBeingChecked, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
