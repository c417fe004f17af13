/*
 * Lets a window finish setup before its animation. Prepare stores the callback and calls
 * StartPreparing; a subclass then calls Prepared, which toggles IsActive, makes the container
 * rescan, and queues the callback.
 */
using UnityEngine;

public class PreparedPanel : MonoBehaviour
{
	private System.Action prepareCallback;
	protected bool IsActive = false;
	public void Prepare(System.Action callback)
	{
		prepareCallback = callback;
		StartPreparing();
	}

	public virtual void StartPreparing()
	{
	}

	protected void Prepared()
	{
		IsActive = !IsActive;
		EventManager.Invoke(UIEvent.TweenContainerUpdateRequest, gameObject.GetInstanceID());
		
		if(prepareCallback != null)
		{
			TimeManager.instance.DelayedCall(prepareCallback);
		}
	}
}
