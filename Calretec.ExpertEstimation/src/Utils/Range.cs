/*
 * Holds an inclusive start and end pair, serialized through both DataContract and protobuf, and
 * compared by value. Equality, hashing and the == and != operators all go through
 * Equals(Range<T>).
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using ProtoBuf;

namespace Calretec.ExpertEstimation.Utils
{
	[DataContract]
	[ProtoContract]
	public struct Range<T>
		: IEquatable<Range<T>>
		where T : IComparable<T>
	{
		public Range(T start, T end)
		{
			_start = start;
			_end = end;
		}

		[DataMember]
		[ProtoMember(1)]
		public T Start
		{
			get => _start;
			// The private setter writes the backing field, so serializers can fill it while
			// callers outside the struct cannot.
			private set => _start = value;
		}

		[DataMember]
		[ProtoMember(2)]
		public T End
		{
			get => _end;
			private set => _end = value;
		}

		[ProtoIgnore]
		public bool StartEqualsEnd
		{
			get => EqualityComparer<T>.Default.Equals(_start, _end);
		}

		/// <summary>True when the value lies between Start and End, both included.</summary>
		public bool Contains(T value)
		{
			// Range(1, 5).Contains(5) is true; a reversed Range(5, 1) never contains anything.
			return value.CompareTo(_start) >= 0 && value.CompareTo(_end) <= 0;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			// Any other type, including a Range of a different T, gives false.
			return obj is Range<T> && Equals((Range<T>)obj);
		}

		public bool Equals(Range<T> other)
		{
			return EqualityComparer<T>.Default.Equals(_start, other._start)
				&& EqualityComparer<T>.Default.Equals(_end, other._end);
		}

		public override int GetHashCode()
		{
			// Multiplying only Start's hash keeps swapped ends apart: ints (1, 2) give 1*397^2 =
			// 399, while (2, 1) give 795.
			return EqualityComparer<T>.Default.GetHashCode(_start) * 397
				^ EqualityComparer<T>.Default.GetHashCode(_end);
		}

		public static bool operator ==(Range<T> left, Range<T> right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(Range<T> left, Range<T> right)
		{
			return !left.Equals(right);
		}

		private T _start;
		private T _end;
	}
}
