/*
 * Updates one field on several items, given arrays of new values and old values.
 */
using System;

namespace Calretec.ExpertEstimation.Client.Features.Update
{
    public interface IUpdateStrategy
    {
        void Execute(Guid lockScope, Object[] items, object field, Object[] values, Object[] oldValues);
    }
}
