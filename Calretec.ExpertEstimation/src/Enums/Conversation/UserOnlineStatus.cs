/*
 * Two online states: Online is 0 and Offline is 1, by position.
 */
namespace Calretec.ExpertEstimation.Enums.Conversation
{
	public enum UserOnlineStatus
	{
		Online,
		Offline
	}
}
