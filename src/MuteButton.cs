using UnityEngine;

namespace CandyBear
{
    public class MuteButton : MonoBehaviour
    {
        public bool IsMuted { get; private set; }

        public void Clicked()
        {
            IsMuted = !IsMuted;
        }
    }
}
