/*
 * Keyed cache holding entries either as raw LitJson `JsonData` or as ready `T` objects. The
 * indexer converts a raw entry to `T` on first read, then keeps only that converted copy.
 */
using System.Collections.Generic;
using System.Collections;
using LitJson;

public class CacheWrap<T>
{

	private Hashtable _cacheSets = new Hashtable ();
	private Hashtable _cacheObjs = new Hashtable ();

	public int Count {
		get { return _cacheSets.Count + _cacheObjs.Count; }
	}

	public void Add (object key, JsonData value)
	{
		_cacheSets.Add (key, value);
	}
	
	public void Add (object key, T value)
	{
		_cacheObjs.Add (key, value);
	}
	
	public virtual object this [object key] {
		set {
			_cacheObjs [key] = value;
		}
		get {
			// Keys found in neither table return null. `Add` throws on a duplicate key within one
			// table, while the setter overwrites.
			object result = _cacheObjs [key];
			if (result == null) {
				JsonData obj = (JsonData)_cacheSets [key];
				if (obj != null) {
					result = JsonMapper.ToObject<T> (obj.ToJson ());
					_cacheObjs.Add (key, result);
					_cacheSets.Remove (key);
				}
			}
			return result;
		}
	}
	
	public void Clear ()
	{
		_cacheSets.Clear ();
		_cacheObjs.Clear ();
	}
	
}
