// Stand-in for NGUI's BetterList<T>: a growable list that widgets fill with geometry.
using System.Collections.Generic;

public class BetterList<T>
{
	List<T> mList = new List<T>();

	public void Add(T item) { mList.Add(item); }
}
