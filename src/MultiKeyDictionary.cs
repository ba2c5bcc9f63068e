/*
 * A dictionary of dictionaries that takes two keys, where reading an outer key creates an empty
 * inner dictionary if none exists.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
	public new Dictionary<T2, T3> this[T1 key]
	{
		get
		{ 
			if (!ContainsKey(key)) {Add(key, new Dictionary<T2, T3>());}

			Dictionary<T2, T3> values;
			TryGetValue(key, out values);
			return values;
		}
	}

    public bool ContainsKey( T1 key1, T2 key2 )
	{
		Dictionary<T2, T3> cs;

		TryGetValue(key1, out cs);
		// A missing outer key returns false and adds nothing.
		if (cs == null) {return false;}

		return cs.ContainsKey(key2);
	}
}
