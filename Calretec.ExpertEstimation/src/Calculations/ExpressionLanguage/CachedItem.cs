/*
 * Holds a parsed node with an expiry time in local ticks, which UpdateExpiry resets to now plus
 * the given minutes.
 */
using System;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage
{
	public sealed class CachedItem<TNode>
	{
		public readonly TNode ParsedItem;
		public long ExpiryTicks = Int32.MaxValue;

		public CachedItem(TNode parsedItem)
			=> ParsedItem = parsedItem;

		public void UpdateExpiry(int expiresIn)
			=> ExpiryTicks = DateTime.Now.AddMinutes(expiresIn).Ticks;
	}
}
