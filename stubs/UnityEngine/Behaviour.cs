// Stand-in for the Unity engine: a component that can be switched off.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    Refresh();
                }
            }
        }
    }
}
