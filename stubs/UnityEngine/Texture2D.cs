// Stand-in for the Unity engine: an image. There is no renderer, so a screen read leaves it blank.
namespace UnityEngine
{
    public class Texture2D : Object
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; private set; }

        public int height { get; private set; }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }
    }
}
