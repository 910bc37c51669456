/*
 * Four payload kinds with explicit values 0 to 3, None being zero.
 */
namespace Calretec.ExpertEstimation.Enums.Conversation
{
	public enum PayloadDataType
	{
		None = 0,
		Text = 1,
		Resource = 2,
		Image = 3
	}
}
