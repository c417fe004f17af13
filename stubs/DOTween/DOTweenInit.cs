// Stand-in for the DOTween plug-in: what DOTween.Init returns; capacities need no setting here.
namespace DG.Tweening
{
    public class DOTweenInit
    {
        public DOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity)
        {
            return this;
        }
    }
}
