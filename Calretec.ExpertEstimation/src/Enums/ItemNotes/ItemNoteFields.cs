/*
 * Int-backed flags for item note fields, with each member marked for data-contract serialization.
 * None is 0, NoteTitle is 1 and NoteContent is 2, so both together are 3.
 */
using Calretec.ExpertEstimation.FeatureToggling;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Enums.ItemNotes
{
	[Flags]
	[DataContract]
	public enum ItemNoteFields
	{
		[EnumMember]
		[SupportedInEditions(Editions.All)]
		None = 0,

		[EnumMember]
		[Description("Note Title")]
		[SupportedInEditions(Editions.All)]
		NoteTitle = 1 << 0,

		[EnumMember]
		[Description("Note Content")]
		[SupportedInEditions(Editions.All)]
		NoteContent = 1 << 1
	}
}
