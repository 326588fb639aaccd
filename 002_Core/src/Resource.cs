/*
 * Thin wrappers over Unity's Resources API, with no caching. The synchronous Load and LoadAll
 * return null for an empty name and log any UnityException instead of throwing it. LoadAsync
 * drives a ResourceRequest frame by frame and passes the result to a callback.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

public class Resource : ResourcePath {
	
	#region Load

	public static Object Load(string fullname)
	{
		return _Load<Object>(fullname);
	}
	
	public static T Load<T>(string fullname) where T : Object
	{
		return _Load<T>(fullname); 
	}

	static T _Load<T>(string fullname) where T : Object
	{
		// Null or empty names return null before Resources is called.
		if (string.IsNullOrEmpty(fullname))
			return null;
		
		T _asset = null;
		try {
			
			if (_asset == null) 
				_asset = Resources.Load<T>(fullname);
			
		} catch (UnityException ex) {
			Print.LogException(ex);
		}
		
		return _asset;
	}
	
	public static Object[] LoadAll(string fullname)
	{
		return _LoadAll<Object>(fullname);
	}
	
	public static T[] LoadAll<T>(string fullname) where T : Object
	{
		return _LoadAll<T>(fullname);
	}

	static T[] _LoadAll<T>(string fullname) where T : Object
	{
		if (string.IsNullOrEmpty(fullname))
			return null;
		
		T[] _asset = null;
		try {
			
			if (_asset == null || _asset.Length == 0) 
				_asset = Resources.LoadAll<T>(fullname);
			
		} catch (UnityException ex) {
			Print.LogException(ex);
		}
		
		return _asset;
	}
	
	public static IEnumerator LoadAsync(string fullname, UnityAction<Object> callback)
	{
		return _LoadAsync<Object>(fullname, callback);
	}
	
	public static IEnumerator LoadAsync<T>(string fullname, UnityAction<T> callback) where T : Object
	{
		return _LoadAsync<T>(fullname, callback);
	}
	
	/// <summary>
	/// Must be run as a coroutine; the callback fires once, with null for an empty name.
	/// </summary>
	static IEnumerator _LoadAsync<T>(string fullname, UnityAction<T> callback) where T : Object
	{
		if (string.IsNullOrEmpty(fullname)){
			if (callback != null) callback(null);
			yield break;
		}
		
		T _asset = null;
		if (_asset == null) 
		{
			ResourceRequest request = Resources.LoadAsync<T>(fullname);
			// Yields once per frame until the request finishes; Unity treats the yielded false as
			// a plain one-frame wait.
			while (!request.isDone){
				yield return false;
			}
			// The as cast gives null when the loaded object is not a T.
			_asset = request.asset as T;
		}
		
		if (callback != null) callback(_asset);
	}
	#endregion

}
