/*
 * A resource user-defined column: it passes id, name, description and reference to the shared base
 * and fixes UserColumnType to Resource.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties
{
    public class ProjectPropertiesResourceUserColumnClientDataModel : ProjectPropertiesUserColumnClientDataModel
    {
        public ProjectPropertiesResourceUserColumnClientDataModel(Guid id, string name, string description, string reference)
            : base(id, name, description, reference)
        {
        }

        public override UserColumnType UserColumnType => UserColumnType.Resource;
    }
}
