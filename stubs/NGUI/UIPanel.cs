// Stand-in for the NGUI plug-in: a panel of widgets with a draw depth and an alpha.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public int depth;
    public float alpha = 1f;
}
