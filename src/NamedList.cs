using System.Collections.Generic;

/// <summary>
/// A table's entries, found by their name.
/// </summary>
public class NamedList<T> : List<T> where T : NamedEntity
{
	/// <summary>
	/// The entry with this name, or null when there is none.
	/// </summary>
	public T Lookup(string name)
	{
		return Find(entry => entry.name == name);
	}
}
