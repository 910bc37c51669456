/*
 * Tags a view layout with a view Guid and a version number string.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings
{
    public interface IViewLayoutModel
    {
        Guid ViewId { get; set; }
        string VersionNumber { get; set; }
    }
}
