/*
 * A take-off attribute with a settable Guid Id and Name.
 */
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs
{
    public interface ITakeOffAttributeViewModel
    {
        Guid Id { get; set; }

        string Name { get; set; }
    }
}
