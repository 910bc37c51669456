/*
 * Choices for postponing an upgrade reminder. Display attributes supply each option's label, its
 * explanation and its position in the list.
 */
using System.ComponentModel.DataAnnotations;

namespace Calretec.ProductSelector.UI.Enums
{
	public enum ProductUpgradeReminderType
	{
		/// <summary>
		/// With no explicit values, members are numbered 0 to 4 in declared order, so None is 5 and
		/// is the only member without a Display attribute.
		/// </summary>
		[Display(Name = "Remind me later", Description = "We'll remind you next time the application launches.", Order = 1)]
		RemindMeLater,
		[Display(Name = "Remind me tomorrow", Description = "We'll remind you tomorrow.", Order = 2)]
		RemindMeTomorrow,
		[Display(Name = "Remind me next week", Description = "We'll remind you in 7 days.", Order = 3)]
		RemindMeNextWeek,
		[Display(Name = "Remind me next month", Description = "We'll remind you in 30 days.", Order = 4)]
		RemindMeNextMonth,
		/// <summary>
		/// Unlike the other choices, this one is tied to the next version rather than to a span of
		/// time.
		/// </summary>
		[Display(Name = "Remind me for the next version", Description = "Skip reminders for this version, we'll remind you when the next version is released.", Order = 5)]
		RemindMeForTheNextVersion,
		/// <summary>No reminder chosen yet: the upgrade prompt is shown at every launch.</summary>
		None
	}
}
