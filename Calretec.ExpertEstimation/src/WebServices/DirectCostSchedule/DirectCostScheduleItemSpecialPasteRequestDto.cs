/*
 * Request to special-paste an item at a given line, carrying the clipboard data for that item.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.ClipboardModel;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class DirectCostScheduleItemSpecialPasteRequestDto
{
	protected DirectCostScheduleItemSpecialPasteRequestDto()
	{
	}

	/// <summary>
	/// Starts CostScheduleItem as an empty clipboard model for the caller to fill in. Deserialized
	/// instances get whatever was sent instead, and LineNumber can be set only here or by a
	/// serializer.
	/// </summary>
	public DirectCostScheduleItemSpecialPasteRequestDto(int lineNumber)
	{
		LineNumber       = lineNumber;
		CostScheduleItem = new DirectCostScheduleItemSpecialPasteClipboardModel();
	}

	[ProtoMember(1)]
	[DataMember]
	public int                                                  LineNumber       { get; private set; }
	[ProtoMember(2)]
	[DataMember]
	public DirectCostScheduleItemSpecialPasteClipboardModel CostScheduleItem { get; set; }
}
