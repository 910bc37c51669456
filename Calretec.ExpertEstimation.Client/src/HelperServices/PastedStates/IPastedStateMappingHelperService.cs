/*
 * Maps the states inside a pasted clipboard model of the given type.
 */
namespace Calretec.ExpertEstimation.Client.HelperServices.PastedStates
{
    public interface IPastedStateMappingHelperService<TClipboardModel> : IHelperService
    {
        void MapStates(TClipboardModel request);
    }
}
