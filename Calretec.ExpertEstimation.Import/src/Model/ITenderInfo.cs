/*
 * Tender title, client and default tender, each held as text.
 */
namespace Calretec.ExpertEstimation.Import.Model
{
    public interface ITenderInfo
    {
        string TenTitle { get; }

        string TenClient { get; }

        string DefTender { get; }
    }
}
