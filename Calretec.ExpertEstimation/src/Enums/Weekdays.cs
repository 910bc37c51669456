using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Enums
{
	/// <summary>
	/// Representation of VBA weekdays, each days defines a corrosponding bit index starting at the least significant bit of an integer.
	/// </summary>
	[Serializable]
	[Flags]
	[DataContract]
	public enum Weekdays
	{
		/// <summary>
		/// VBA Constant vbSunday.
		/// </summary>
		[EnumMember]
		Sunday = 1,

		/// <summary>
		/// VBA Constant vbMonday.
		/// </summary>
		[EnumMember]
		Monday = 1 << 1,

		/// <summary>
		/// VBA Constant vbTuesday.
		/// </summary>
		[EnumMember]
		Tuesday = 1 << 2,

		/// <summary>
		/// VBA Constant vbWednesday.
		/// </summary>
		[EnumMember]
		Wednesday = 1 << 3,

		/// <summary>
		/// VBA Constant vbThursday.
		/// </summary>
		[EnumMember]
		Thursday = 1 << 4,

		/// <summary>
		/// VBA Constant vbFriday.
		/// </summary>
		[EnumMember]
		Friday = 1 << 5,

		/// <summary>
		/// VBA Constant vbSaturday.
		/// </summary>
		[EnumMember]
		Saturday = 1 << 6
	}
}
