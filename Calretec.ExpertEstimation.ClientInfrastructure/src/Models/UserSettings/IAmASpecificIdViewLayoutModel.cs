/*
 * Marks a layout model that carries its own settable Guid Id.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings
{
    public interface IAmASpecificIdViewLayoutModel
    {
        Guid Id { get; set; }
    }
}
