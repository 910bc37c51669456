/*
 * A progress claim date with a comment.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IProgressClaimDate : IGetPersisted
    {
        DateTime Date { get; }
        string Comment { get; }
    }
}
