/*
 * Pools instances of prefab components so they can be reused instead of destroyed. Each prefab is
 * keyed by its component's instance ID and gets three parallel stacks, for component, GameObject
 * and Transform, which are always pushed and popped together. spawnedObjects maps a spawned
 * component's ID back to its prefab's ID. CreatePool must run for a prefab before Spawn can return
 * pooled copies. Spawn pops or instantiates, and Recycle pushes a tracked object back under the
 * pool's own transform and deactivates it, while untracked objects are destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : Singleton<ObjectPool> {
    private Dictionary<int, Stack<Component>> pooledComponents = new Dictionary<int, Stack<Component>>();
    private Dictionary<int, Stack<GameObject>> pooledGameObjects = new Dictionary<int, Stack<GameObject>>();
    private Dictionary<int, Stack<Transform>> pooledTransforms = new Dictionary<int, Stack<Transform>>();
    private Dictionary<int, int> spawnedObjects = new Dictionary<int, int>();

    /// <summary>
    /// Cached on first use; reading it creates the pool singleton if none exists yet.
    /// </summary>
    private static Transform _cachedTransform = null;

    public static Transform cachedTransform {
        get {
            if (_cachedTransform == null) {
                _cachedTransform = instance.transform;
            }
            return _cachedTransform;
        }
    }
   
        
    public static void CreatePool<T>(T component, int initialPoolSize = 0) where T : Component {
        GameObject prefab = component.gameObject;
        Transform tr = component.transform;
        int instanceID = component.GetInstanceID();

        // A second call for the same prefab does nothing, so its initial size is ignored.
        if (!instance.pooledComponents.ContainsKey(instanceID)) {
            Stack<Component> componentStack = new Stack<Component>();
            instance.pooledComponents.Add(instanceID, componentStack);

            Stack<GameObject> gameObjectStack = new Stack<GameObject>();
            instance.pooledGameObjects.Add(instanceID, gameObjectStack);

            Stack<Transform> transformStack = new Stack<Transform>();
            instance.pooledTransforms.Add(instanceID, transformStack);


            if (initialPoolSize > 0) {
                Transform parent = cachedTransform;
                bool activeInHierarchy = prefab.activeSelf;

                // The prefab is deactivated while copying so the prewarmed copies start inactive,
                // and its own active state is put back afterwards.
                prefab.SetActive(false);

                Transform childTr;
                for (int i = 0; i < initialPoolSize; i++) {
                    childTr = InstantiateObject(tr, parent, Vector3.zero, Quaternion.identity);
                    componentStack.Push(childTr.GetComponent<T>());
                    gameObjectStack.Push(childTr.gameObject);
                    transformStack.Push(childTr);
                }

                prefab.SetActive(activeInHierarchy);
            }
        }
    }

	public static T Spawn<T>(T component, Transform parent=null, Vector3 position=new Vector3(), Quaternion rotation= new Quaternion()) where T : Component {
        int instanceID = component.GetInstanceID();
        // The default argument is the all-zero quaternion, which is no rotation at all.
        if (rotation.Equals(new Quaternion())) {
            rotation = Quaternion.identity;
        }

        T obj = null;
        Object comp = null;
        GameObject gameObject = null;
        Transform tr = null;

        if (instance.pooledComponents.ContainsKey(instanceID)) {
            if (instance.pooledComponents[instanceID].Count > 0) {
                comp = instance.pooledComponents[instanceID].Pop();
                gameObject = instance.pooledGameObjects[instanceID].Pop();
                tr = instance.pooledTransforms[instanceID].Pop();


                // A pooled object destroyed elsewhere compares equal to null here, so that entry
                // is discarded and control falls through to a new instantiation.
                if (comp != null) {
                    obj = (T)comp;

                    // Setting parent keeps the world scale and so changes localScale; saving and
                    // restoring it keeps the object's own scale under the new parent.
                    Vector3 s = tr.localScale;

                    tr.parent = parent;
                    tr.localScale = s;
                    tr.localPosition = position;
                    tr.localRotation = rotation;

                    gameObject.SetActive(true);

                    // Records which pool this instance belongs to so Recycle can return it.
                    instance.spawnedObjects[obj.GetInstanceID()] = instanceID;

                    return obj;
                }
            }

            tr = InstantiateObject(component.transform, parent, position, rotation);
            gameObject = tr.gameObject;
           
            obj = gameObject.GetComponent<T>();
            instance.spawnedObjects[obj.GetInstanceID()] = instanceID;
        } else {
            // Prefabs without a pool are instantiated untracked, so Recycle later destroys them.
            obj = InstantiateObject(component.transform, parent, position, rotation).GetComponent<T>();
        }

        return obj;
    }

    private static Transform InstantiateObject(Transform tr, Transform parent=null, Vector3 position = new Vector3(), Quaternion rotation = new Quaternion()) {
        Transform t = Instantiate(tr, position, rotation) as Transform;

        Vector3 s = t.localScale;

        t.parent = parent;
        t.localScale = s;
        t.localPosition = position;
        t.localRotation = rotation;

        return t;
    }



    public static void Recycle(Component component, float delay=0) {
        int prefabID;
        int instanceID = component.GetInstanceID();
        if (instance.spawnedObjects.TryGetValue(instanceID, out prefabID)) {
            // The push and deactivate steps run either now or, with a positive delay, through
            // TimeManager.
            System.Action recycleDelegate = () => {
                GameObject gameObject = component.gameObject;
                Transform tr = component.transform;

                instance.pooledComponents[prefabID].Push(component);
                instance.pooledGameObjects[prefabID].Push(gameObject);
                instance.pooledTransforms[prefabID].Push(tr);
                instance.spawnedObjects.Remove(instanceID);

                tr.parent = cachedTransform;

                gameObject.SetActive(false);
            };
            if (delay > 0) {
                TimeManager.instance.DelayedCall(recycleDelegate, delay);
            }
            else {
                recycleDelegate();
            }

        }
        else {
            Destroy(component.gameObject, delay);
        }
    }

	/// <summary>
	/// Puts the pool's container at the local origin with unit scale when the singleton creates it.
	/// </summary>
	void SingletonInstanceCreated() {
        cachedTransform.localPosition = Vector3.zero;
        cachedTransform.localRotation = Quaternion.identity;
        cachedTransform.localScale = Vector3.one;
	}
}
