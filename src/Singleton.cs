/*
 * Gives each MonoBehaviour type T one shared instance. The instance getter finds an existing
 * object in the scene or creates a new GameObject with T. New or persistent instances receive the
 * SingletonInstanceCreated message as an initialization hook. With isPersistant set, the first
 * instance survives scene loads and later copies destroy their GameObject.
 */
using UnityEngine;

/// <summary>
/// Makes a GameObject globally accessible using `Singleton<GameObjectType>.instance` syntax.
/// </summary>
public class Singleton< T > : MonoBehaviour where T : MonoBehaviour {
	public bool isPersistant;

	private static object _lock = new object();
	/// <summary>
	/// Cleared in OnDestroy, so the next read of instance searches for or creates one again.
	/// </summary>
	protected static T _instance = null;
	
	public static T instance
	{
		get
		{
			lock(_lock) {
				if(!_instance)
				{
					_instance = FindObjectOfType(typeof(T)) as T;
		
				    if (!_instance) {
                        var obj = new GameObject("_" + typeof(T));

                        _instance = obj.AddComponent<T>();
                        obj.SendMessage("SingletonInstanceCreated", SendMessageOptions.DontRequireReceiver);
    			    }
    			}

				return _instance;
			}
		}
	}

    public static bool HasInstance()
    {
        return _instance != null;
    }
	
	void Awake() {
		PersistantCheck();
	}

    void OnDestroy()
    {
        _instance = null;
    }
	
	protected void PersistantCheck() {
		if(isPersistant) {
			name = "_Persistant." + typeof(T);
			if(_instance) {
				if(_instance.gameObject.GetInstanceID() != gameObject.GetInstanceID()) {
					Destroy(gameObject);
				}
			} else {
				DontDestroyOnLoad(gameObject);
				_instance = gameObject.GetComponent<T>();
				// Call the initializer method.
				SendMessage("SingletonInstanceCreated", SendMessageOptions.DontRequireReceiver);
			}

		}
	}
}
