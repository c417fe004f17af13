// Stand-in for the NGUI plug-in: a sound player; with no sound device it prints that its clip played.
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
    public void Play()
    {
        Debug.Log("sound: " + gameObject.name + " played");
    }
}
