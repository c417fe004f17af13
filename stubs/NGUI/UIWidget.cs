// Stand-in for the NGUI plug-in: a drawn widget; only its alpha is kept.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
}
