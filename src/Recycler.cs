/*
 * Exposes a public method that calls the Recycle extension on its transform.
 */
using UnityEngine;

public class Recycler : MonoBehaviour
{
    public void Recycle()
    {
        transform.Recycle();
    }
}
