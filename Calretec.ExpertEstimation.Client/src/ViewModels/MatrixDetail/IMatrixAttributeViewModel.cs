/*
 * Read-only view of a matrix attribute: its id, name and attribute type.
 */
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail
{
    public interface IMatrixAttributeViewModel
    {
        Guid Id { get; }

        string Name { get; }

        MatrixAttributeType AttributeType { get; }
    }
}
