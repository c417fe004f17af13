// Stand-in for the VLS2D plug-in's VLSObstructor: a shape that casts shadows, here only its normals' side.
using UnityEngine;

namespace PicoGames.VLS2D
{
    public class VLSObstructor : MonoBehaviour
    {
        public bool NormalsReversed { get; private set; }

        public void ReverseNormals()
        {
            NormalsReversed = !NormalsReversed;
        }
    }
}
