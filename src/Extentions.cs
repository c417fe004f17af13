/*
 * Extension helpers route pooling calls on components to ObjectPool, empty a transform by
 * recycling its children, and mirror a hierarchy's lighting setup by reversing obstructor normals
 * and turning radial lights 180 degrees about Y.
 */
using PicoGames.VLS2D;
using UnityEngine;

public static class Extentions
{
    public static void CreatePool<T>(this T obj, int initialPoolSize = 0) where T : Component
    {
        ObjectPool.CreatePool(obj, initialPoolSize);
    }

    public static T Spawn<T>(this T component, Transform parent=null, Vector3 position=default(Vector3), Quaternion rotation=default(Quaternion)) where T : Component
    {
        return ObjectPool.Spawn(component, parent, position, rotation);
    }

    public static void Recycle(this Component obj, float delay = 0)
    {
        ObjectPool.Recycle(obj, delay);
    }

    public static void Clear(this Transform tr)
    {
        int count = tr.childCount;
        // Walks backwards because unparenting a child shifts the indices of the children after it;
        // each child is unparented before it is recycled.
        for (int i = count - 1; i >= 0; i--)
        {
            Transform t = tr.GetChild(i);
            if (t != null)
            {
                t.parent = null;
                Recycle(t);
            }
        }
        tr.DetachChildren();
    }

    public static void FlipX(this Transform tr)
    {
        VLSObstructor obstructor = tr.gameObject.GetComponent<VLSObstructor>();
        if (obstructor != null)
        {
            obstructor.ReverseNormals();
        }

        VLSRadial radial = tr.gameObject.GetComponent<VLSRadial>();
        if (radial != null)
        {
            var rotation = tr.localRotation.eulerAngles;
            rotation.y += 180;
            tr.localRotation = Quaternion.Euler(rotation);
        }

        // Recurses into every descendant, so flipping the same tree twice reverses the normals
        // back and adds 360 degrees to each radial light, restoring it.
        foreach (Transform child in tr)
        {
            child.FlipX();
        }
    }
}
