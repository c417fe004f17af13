// Stand-in for the VLS2D plug-in's VLSLight: a 2D light's settings, with no renderer behind them.
using UnityEngine;

namespace PicoGames.VLS2D
{
    public class VLSLight : MonoBehaviour
    {
        public Color Color { get; set; }
        public int ShadowLayer;

        /// <summary>
        /// The real light rebuilds its mesh here; with no renderer there is nothing to rebuild.
        /// </summary>
        public void UpdateLight()
        {
        }
    }
}
