// Stand-in for Unity Ads' ShowOptions.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public bool pause;
        public Action<ShowResult> resultCallback;
    }
}
