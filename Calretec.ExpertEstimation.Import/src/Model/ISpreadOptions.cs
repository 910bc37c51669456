/*
 * Exposes spread info and resource sell settings as raw strings.
 */
namespace Calretec.ExpertEstimation.Import.Model
{
    public interface ISpreadOptions
    {
        string SprdInfo { get; }

        string ResSell { get; }
    }
}
