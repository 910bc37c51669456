/*
 * Clipboard content that carries user defined column models alongside the copied data.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    public interface ICopyUserDefinedColumns
    {
        List<UserDefinedColumnClipboardModel> UserDefinedColumns { get; }
    }
}
