using System.Collections.Generic;

namespace LANRIDOR.GameInternal
{
	/// <summary>
	/// Array helpers for files that do without System.Linq.
	/// </summary>
	public static class ArrayExtensions
	{
		///True when the array holds the item
		public static bool Contains<T>(this T[] array, T item)
		{
			for (int i = 0; i < array.Length; i++)
			{
				if (EqualityComparer<T>.Default.Equals(array[i], item))
				{
					return true;
				}
			}
			return false;
		}
	}
}
