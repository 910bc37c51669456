/*
 * Empty clipboard model for a cash-flow scenario list, carrying no data members.
 */
namespace Calretec.ExpertEstimation.ClipboardModel
{
    using System;

    using ProtoBuf;

    [Serializable]
	[ProtoContract]
	public class CashFlowScenarioListClipboardModel : IAmAClipboardModel
	{
	}
}
