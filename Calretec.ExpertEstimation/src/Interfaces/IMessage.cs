/*
 * Message carrying an optional, settable client id.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IMessage
    {
        int? ClientId { get; set; }
    }
}
