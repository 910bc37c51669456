/*
 * Margin strings in Dc and Oh pairs for four resource kinds, plus RoMar and AdjMar, each kept as
 * raw text.
 */
namespace Calretec.ExpertEstimation.Import.Model
{
    public interface IResourceTypeMargins
    {
        string DcLabMar { get; }

        string OhLabMar { get; }

        string DcMatMar { get; }

        string OhMatMar { get; }

        string DcPltMar { get; }

        string OhPltMar { get; }

        string DcSubMar { get; }

        string OhSubMar { get; }

        string RoMar { get; }

        string AdjMar { get; }
    }
}
