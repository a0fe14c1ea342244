using System.Collections.Generic;
using System.Linq;

public static class ListExtensions {
	/// <summary>
	/// Swap the references at the locations of a and b
	/// </summary>
	public static void Swap<T>( ref T a, ref T b ) {
		T c = a;
		a = b;
		b = c;
	}

	/// <summary>
	/// Adds an element only if it does not already exist in the list
	/// </summary>
	public static void SetAdd<T>( this IList<T> list, T el ) {
		// Contains uses the type's default equality, so reference types without an override are
		// only matched by identity.
		if ( !list.Contains( el ) )
			list.Add( el );
	}

	/// <summary>
	/// Adds an element only if it does not already exist in the list.  
	/// Pass an equality comparer you can overwrite the equality operator (==)
	/// </summary>
	public static void SetAdd<T>( this IList<T> list, T el, IEqualityComparer<T> comparer ) {
		if ( !list.Contains( el, comparer ) )
			list.Add( el );
	}

	/// <summary>
	/// Shift all the items of the list left by count, but do not change the size of the list.
	/// Items that are passed the left bound are ignored and the all values that were exposed 
	/// by the right limit will be default values.
	/// </summary>
	public static void ShiftLeft<T>( this IList<T> list, int count ) {
		int i;

		// The first loop moves item i+count into slot i; once i reaches Count-count, the rest gets
		// default. With count >= Count the first loop never runs and every slot is cleared.
		for ( i = 0; i < list.Count - count; ++i )
			list[i] = list[i + count];

		for ( ; i < list.Count; ++i )
			list[i] = default( T );
	}

	/// <summary>
	/// Shift all the items of the list right by count, but do not change the size of the list.
	/// Items that are passed the right bound are ignored and the all values that were exposed 
	/// by the left limit will be default values.
	/// </summary>
	public static void ShiftRight<T>( this IList<T> list, int count ) {
		int i;

		// Walks from the end so each source slot is read before it is overwritten; with Count 5
		// and count 2, slots 4..2 take 2..0, then 1..0 become default.
		for ( i = list.Count - 1; i >= count; --i )
			list[i] = list[i - count];

		for ( ; i >= 0; --i )
			list[i] = default( T );
	}
}
