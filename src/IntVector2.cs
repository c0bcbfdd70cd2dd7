/*
 * Represents a serializable pair of integer grid coordinates, with value equality, hashing and a
 * "[x : y]" string form.
 */
namespace FitIt3D 
{
	using UnityEngine;

	[System.Serializable]
	public struct IntVector2
	{
		public int x, y;

		public IntVector2(int xCoordinate, int yCoordinate)
		{
			x = xCoordinate;
			y = yCoordinate;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj)) return true;
			if (obj is IntVector2)
			{
				var other = (IntVector2) obj;
				return x == other.x && y == other.y;
			}

			return false;
		}

		public static bool operator == (IntVector2 intVector2A, IntVector2 intVector2B)
		{
			// A struct operand boxed for IsNull is never null, so the result comes from comparing
			// x and y.
			if (IsNull(intVector2A) && !IsNull(intVector2B)) return false;
			if (!IsNull(intVector2A) && IsNull(intVector2B)) return false;
			if (IsNull(intVector2A) && IsNull(intVector2B)) return true;
			return intVector2A.x.Equals(intVector2B.x) && intVector2A.y.Equals(intVector2B.y);
		}

		public static bool operator != (IntVector2 intVector2A, IntVector2 intVector2B)
		{
			return !(intVector2A == intVector2B);
		}

		public override int GetHashCode()
		{
			var hashEquation = 26;

			// The hash is the sum times 26. (1,2) and (2,1) both hash to 78, which is allowed
			// because Equals still tells them apart.
			return (x.GetHashCode() + y.GetHashCode()) * hashEquation;
		}

		public override string ToString()
		{
			return string.Format("[{0} : {1}]", x, y);
		}

		private static bool IsNull(object obj)
		{
			return ReferenceEquals(obj, null);
		}
	}
}
