/*
 * Metadata naming a field's type and holding the field itself as an object.
 */
using System;

namespace Calretec.ExpertEstimation.Client.Features.Update
{
    public interface IUpdateMetadata
    {
        Type FieldType { get; }
        object Field { get; }
    }
}
