namespace Calretec.ExpertEstimation.Extensions
{
	public static class IntExtension
	{
		/// <summary>
		/// Tests the specified value to see if it is even.
		/// </summary>
		public static bool IsEven(this int value)
		{
			return value % 2 == 0;
		}


		/// <summary>
		/// Gets the ordinal suffix for an integer.
		/// </summary>
		/// <param name="number">The number.</param>
		/// <returns>Ordinal suffix ("st", "nd", "rd" or "th").</returns>
		public static string ToOrdinal(this int number)
		{
			// 11, 12 and 13 take "th" even though they end in 1, 2 or 3. For example 112 gives
			// "th" but 101 gives "st".
			switch (number % 100)
			{
				case 11:
				case 12:
				case 13:
					return "th";
			}

			// Negative numbers have negative remainders and fall to "th". For example -1 gives
			// "th".
			switch (number % 10)
			{
				case 1:
					return "st";
				case 2:
					return "nd";
				case 3:
					return "rd";
				default:
					return "th";
			}
		}
	}
}
