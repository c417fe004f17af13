/*
 * Generic persistent key-value store for singletons. It keeps a Hashtable in memory and saves it
 * as a JSON string in PlayerPrefs under the type name plus "Data", for example "ScoreManagerData".
 * Singleton sends SingletonInstanceCreated, which loads the table; since the table starts null,
 * that must happen before any accessor is used. SetData writes through to PlayerPrefs at once,
 * while SetDataNonSerialized only changes memory until Serialize runs, at the latest in OnDisable.
 */
using System.Collections;
using UnityEngine;

public class DataManager<T> : Singleton<T> where T : MonoBehaviour
{
	private Hashtable hash;
    private string serializeKey;

    public DataManager()
    {
        serializeKey = typeof(T) + "Data";
    }

    /// <summary>
    /// Get an object from the Data hash. Returns the default value if it doesn't exist.
    /// </summary>
	public U GetData<U>(string key) 
	{
        // Missing keys give default(U), for example 0.0 for double.
        U result = default(U);

        if (hash.ContainsKey(key))
        {
            result = (U)hash[key];
        }
        
		return result;
	}

    public U GetData<U>(object key)
    {
        return GetData<U>(key.ToString());
    }

	/// <summary>
	/// Set data
	/// </summary>
    public void SetData(object key, object value)
    {
        SetData(key.ToString(), value);
    }
    

    /// <summary>
    /// Set data
    /// </summary>
    public void SetData(string key, object value)
    {
        SetDataNonSerialized(key, value);
        Serialize();
    }

    public void SetDataNonSerialized(string key, object value)
    {
        hash[key] = value;
    }

    public void SetData(object key, int value)
    {
        SetIntData(key.ToString(), value);
    }
    

    public void SetData(string key, int value)
    {
        SetIntData(key, value);
    }

    /// <summary>
    /// Ints are boxed as double, so read them back with GetData&lt;double&gt;; unboxing a double as
    /// int throws InvalidCastException.
    /// </summary>
    public void SetDataNonSerialized(string key, int value)
    {
        hash[key] = (double)value;
    }

    private void SetIntData(string key, int value)
    {
        SetDataNonSerialized(key, value);
        Serialize();
    }

    public bool ContainsKey(string key)
    {
        return hash.ContainsKey(key);
    }

    public ICollection Keys()
    {
        return hash.Keys;
    }

    protected virtual void Init()
    {

    }

    private void Restore()
    {
        if (hash != null)
        {
            return;
        }

        // Init only runs when nothing was ever saved, so it seeds the defaults for a first run.
        if (PlayerPrefs.HasKey(serializeKey))
        {
            hash = Decode(PlayerPrefs.GetString(serializeKey)) as Hashtable;
        }
        else
        {
            hash = new Hashtable();
            Init();
        }
    }
	
	public void Serialize()
	{
		PlayerPrefs.SetString(serializeKey, Encode(hash));
	}

    protected string Encode(object o)
    {
		return NGUIJson.jsonEncode(o);
    }

    protected object Decode(string data)
    {
		return NGUIJson.jsonDecode(data);
    }


    void SingletonInstanceCreated()
    {
        Restore();
        if (!isPersistant)
        {
            EventManager.Subscribe(DataEvent.RestoreDataRequest, RestoreDataRequest);
        }
    }

    public void RestoreDataRequest(params object[] args)
    {
        // Dropping the table makes Restore reload the last saved copy, which discards changes made
        // only through SetDataNonSerialized.
        hash = null;
        Restore();
        Serialize();
    }

    void OnLevelWasLoaded(int index)
    {
        // Persistent managers subscribe after each scene load, pairing with the unsubscribe in
        // OnDisable; the others subscribe once at creation.
        if (isPersistant)
        {
            EventManager.Subscribe(DataEvent.RestoreDataRequest, RestoreDataRequest);
        }
    }

    void OnDisable()
    {
        Serialize();
        EventManager.Unsubscribe(DataEvent.RestoreDataRequest, RestoreDataRequest);
    }
}
