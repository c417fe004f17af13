/*
 * Wraps one window GameObject for GuiTweener. It caches the window's colliders, panels, transform
 * and optional PreparedPanel, and applies depth, alpha, scale, angle and position to them.
 * Assigning guiObject rebuilds every cache and the instance id. Each container subscribes to
 * TweenContainerUpdateRequest; when the event carries its id, it rescans the same GameObject,
 * picking up panels and colliders that changed during preparation.
 */
using UnityEngine;

public class GuiTweenContainer
{
	// Fields
	private BoxCollider2D[] guiColliders;
	private Transform cachedTransform;
	private UIPanel[] panels;
	private PreparedPanel panelCtl;

	public GuiTweener tweenStyle;
	public int instanceId {get;set;}

	private GameObject cachedGameObject;

	// Constructors
	public GuiTweenContainer()
	{
	}

	public GuiTweenContainer(GameObject guiObj, GuiTweener style)
	{
		EventManager.Subscribe(UIEvent.TweenContainerUpdateRequest, UpdateContainer);
		
		tweenStyle = style;
		guiObject = guiObj;
	}

	// Properties
	
	public GameObject guiObject
	{
		set
		{
            cachedGameObject = value;
            
			// Passing true includes inactive children, so colliders and panels under hidden
			// children are covered too.
			guiColliders = cachedGameObject.GetComponentsInChildren<BoxCollider2D>(true);
			cachedTransform = cachedGameObject.transform;
			panels = cachedGameObject.GetComponentsInChildren<UIPanel>(true);
            
            instanceId = cachedGameObject.GetInstanceID();
			panelCtl = cachedGameObject.GetComponent<PreparedPanel>();
		}
	}
	
	//Methods
	public void Prepare(System.Action callback)
	{
		if(panelCtl != null)
		{
			panelCtl.Prepare(callback);
		}
		else if(callback != null)
		{
			// Without a PreparedPanel, the callback still goes through TimeManager's delayed call
			// rather than running at once.
			TimeManager.instance.DelayedCall(callback);
		}
	}
	
	public void EnableGuiColliders(bool isEnabled)
	{
		if(guiColliders != null)
		{
			for(int i = 0; i < guiColliders.Length; i++)
			{
				guiColliders[i].enabled = isEnabled;
			}
		}
	}
	
	public void SetActive(bool isActive)
	{
		NGUITools.SetActive(cachedGameObject, isActive);
	}
	
	public void SetZOrder(int zOrder)
	{
		if(panels != null)
		{
			for(int i = 0; i < panels.Length; i++)
			{
				panels[i].depth = zOrder;
			}
		}
	}

	public void SetAlpha(float alphaFactor)
	{
		for(int i = 0; i < panels.Length; i++)
		{
			panels[i].alpha = alphaFactor;
		}
	}

	public void SetScale(Vector3 scale)
	{
		cachedTransform.localScale = scale;
	}

	public void SetAngle(float zAngle)
	{
		Vector3 angle = new Vector3(0, 0, zAngle);
		cachedTransform.eulerAngles = angle;
	}

	public void SetPos(Vector3 pos)
	{
		cachedTransform.localPosition = pos;
	}
	
	private void UpdateContainer(params object[] args)
	{
		if(instanceId==(int)args[0])
		{
			guiObject = cachedGameObject;
		}
	}
}
