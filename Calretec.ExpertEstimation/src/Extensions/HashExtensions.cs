using System;

namespace Calretec.ExpertEstimation.Extensions
{
    public static class HashExtensions
    {
        /// <summary>
        /// Rotates the bits of value left by positions, carrying the bits shifted out back in on
        /// the right.
        /// </summary>
        public static int ShiftAndWrapHashCode(this int value, int positions)
        {
            // Only the low five bits count, so 33 rotates by 1 and 32 by 0.
            positions = positions & 0x1F;

            // Save the existing bit pattern, but interpret it as an unsigned integer.
            uint number = BitConverter.ToUInt32(BitConverter.GetBytes(value), 0);
            // Preserve the bits to be discarded.
            uint wrapped = number >> (32 - positions);
            // Shift and wrap the discarded bits.
            return BitConverter.ToInt32(BitConverter.GetBytes((number << positions) | wrapped), 0);
        }
    }
}
