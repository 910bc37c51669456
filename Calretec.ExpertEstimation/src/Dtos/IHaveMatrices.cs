/*
 * Gives clipboard models a settable list of matrix clipboard models.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Dtos
{
    public interface IHaveMatrices
    {
        [DataMember]
        List<MatrixClipboardModel> Matrices { get; set; }
    }
}
