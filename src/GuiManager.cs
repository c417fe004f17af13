/*
 * Keeps a stack of open GUI windows and sends every show and hide through a GuiTweener animation
 * and a FadeSpriteController dim. Opening the first window disables the registered scene
 * components and colliders, and each later window disables the one beneath it. Colliders come back
 * only in GuiAnimationFinished, once the animation ends. Depths grow with the stack, so newer
 * windows draw above older ones and the dim sits just beneath the top. LoadLevel sets isListening
 * false, covers the screen, then clears state before loading; until then, show and hide requests
 * are dropped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class GuiManager : Singleton<GuiManager>
{
	// Public fields

	public const float loadingDelayDuration = 0.2f;
	public const float guiAnimationDuration = 0.5f;
	public const float loadLevelFadeDuration = 0.8f;
 
	// Constants

	private const int MaxZOrder = 999;
	/// <summary>
	/// Depth step per stacked window: with two windows open, the next one gets (2+1)*100 = 300 and
	/// the dim gets 299.
	/// </summary>
	private const int zOrderDelta = 100;
    
	// Fields

	private Hashtable tweenStyleTable = new Hashtable();
	
	/// <summary>
	/// The tweener of the latest show or hide; UpdateTweenStyle swaps it for the requested type.
	/// </summary>
	private GuiTweener tweenCtl;
	private FadeSpriteController fadeSprite;
	
	private string levelToLoad = string.Empty;
	
	private List<MonoBehaviour> componentsToDisable = new List<MonoBehaviour>();
	private List<BoxCollider2D> sceneColliders = new List<BoxCollider2D>();
	
	/// <summary>
	/// Open windows in stack order; the last item is the topmost and the only one that can be
	/// hidden.
	/// </summary>
	private List<GuiTweenContainer> guiObjectsPool = new List<GuiTweenContainer>();
	/// <summary>
	/// Keyed by GameObject instance id, so reopening a window reuses its container and the tweener
	/// it was first created with.
	/// </summary>
	private Dictionary<int, GuiTweenContainer> guiContainers = new Dictionary<int, GuiTweenContainer>();
	
	private GuiTweenContainer lastHidedContainer;
	
	private GameObject _nextGui;
	
	private bool isListening = true;
	
	private bool isComponentsEnabled = false;
	
	private System.Action _fadeOutCallback;
	
	// Constructors

	public GuiManager()
	{
	}

	// Public methods
	public void SetFadeSprite(FadeSpriteController fs, bool isInstantFadeOut)
	{
		fadeSprite = fs;
		if(isInstantFadeOut)
		{
			DOVirtual.DelayedCall(loadingDelayDuration, FadeOut);
		}
	}
	
	public void ShowGui<T>(GameObject guiObject) where T: GuiTweener
	{
		if(!isListening)
		{
			return;
		}
		
		bool isFirstContainer = guiObjectsPool.Count == 0;
		if(isFirstContainer)
		{
			// Only the first window locks the scene; later windows only lock the window beneath
			// them.
			EnableComponents(false);
		}
		else
		{
			guiObjectsPool[guiObjectsPool.Count - 1].EnableGuiColliders(false);
		}

		UpdateTweenStyle<T>();

		GuiTweenContainer container = GetTweenContainer(guiObject, tweenCtl);
		
		// Colliders stay off during the show animation; GuiAnimationFinished turns them on.
		container.EnableGuiColliders(false);
		container.SetActive(true);

		guiObjectsPool.Add(container);

		// Runs after the Add, so the depths count the new window. With one window already open,
		// the new one lands at 300 and the dim at 299. When this is not the first window,
		// FadeSpriteController swaps dim panels.
		HalfFade(true, isFirstContainer);

		tweenCtl.ShowGui(container, GetGuiZOrder(), true, guiAnimationDuration, GuiAnimationFinished);
	}

	public void ShowGui(GameObject guiObject)
	{
		ShowGui<PlainGuiTweener>(guiObject);
	}
    
	public void HideGui(GameObject guiObject, GameObject next = null)
	{
		if(!isListening || guiObjectsPool.Count == 0)
		{
			return;
		}
		
		GuiTweenContainer container = guiObjectsPool[guiObjectsPool.Count - 1];
		
		// A request for any window other than the topmost is ignored.
		if(guiObject.GetInstanceID() == container.instanceId)
		{
			_nextGui = next;
			Hide(container);
		}
	}
	
	public void HideLast(GameObject next = null)
	{
		if(!isListening || guiObjectsPool.Count == 0)
		{
			return;
		}
		GuiTweenContainer container = guiObjectsPool[guiObjectsPool.Count - 1];
		_nextGui = next;
		Hide(container);
	}
	
	public void AddSceneCollider(BoxCollider2D col)
	{
		if(sceneColliders.Contains(col))
		{
			return;
		}
		col.enabled = isComponentsEnabled;
		sceneColliders.Add(col);
	}
	
	public void AddComponentToDisable(MonoBehaviour com)
	{
		if(componentsToDisable.Contains(com))
		{
			return;
		}
		
		com.enabled = isComponentsEnabled;
		componentsToDisable.Add(com);
	}


	public void FadeOut()
	{
		if(_fadeOutCallback != null)
		{
			var callback = _fadeOutCallback;
			_fadeOutCallback = null;
			// The field is cleared before scheduling, so the callback runs once. It takes the
			// place of EnableComponents(true), so scene components are not re-enabled here.
			DOVirtual.DelayedCall(loadingDelayDuration*2, () => {callback();});
		}
		else
		{
			DOVirtual.DelayedCall(loadingDelayDuration*2, () => {EnableComponents(true);});
		}
		FullFade(false);
	}

	public void FadeIn()
	{
		EnableComponents(false);
		FullFade(true);
	}
   
	// Private methods
	private void Hide(GuiTweenContainer container)
	{
		container.EnableGuiColliders(false);
        
		// Hides with the tweener stored in the container, which can differ from the latest style.
		tweenCtl = container.tweenStyle;
        
		// Depth is taken before removal, so it matches the depth the window was shown at.
		tweenCtl.ShowGui(container, GetGuiZOrder(), false, guiAnimationDuration, GuiAnimationFinished);
		
		lastHidedContainer = guiObjectsPool[guiObjectsPool.Count - 1];
		guiObjectsPool.RemoveAt(guiObjectsPool.Count - 1);
        
		bool isLast = guiObjectsPool.Count == 0;

		// With windows left, the dim swaps panels and fades in at the new top's depth. With none
		// left, it fades out in place.
		HalfFade(!isLast, isLast);
	}
    
	private GuiTweenContainer GetTweenContainer(GameObject gameObject, GuiTweener style)
	{
		GuiTweenContainer container = null;
		int id = gameObject.GetInstanceID();
		
		if(guiContainers.ContainsKey(id))
		{
			container = guiContainers[id];
		}
		else
		{
			container = new GuiTweenContainer(gameObject, style);
			guiContainers[id] = container;	
		}
		
		return container;
	}

	private int GetHalfFadeZOrder()
	{
		return GetGuiZOrder() - 1;
	}
    
	private int GetFullFadeZOrder()
	{
		return MaxZOrder;
	}

	private int GetGuiZOrder()
	{
		return (guiObjectsPool.Count + 1) * zOrderDelta;
	}
	
	private void SingletonInstanceCreated() 
	{
		levelToLoad = string.Empty;
	}
	
	private void UpdateTweenStyle<T>() where T : GuiTweener
	{
		// Reusing the current tweener skips the SkipAnimation below; its own ShowGui ends any
		// running animation.
		if(tweenCtl is T)
		{
			return;
		}
		
		System.Type styleType = typeof(T);
        if(tweenStyleTable.ContainsKey(styleType))
        {
            tweenCtl = tweenStyleTable[styleType] as GuiTweener;
        }
        else
        {
        	// Each style is added once as a component on this manager's GameObject and cached by
        	// its type.
        	tweenCtl = gameObject.AddComponent<T>();
        	tweenStyleTable[styleType] = tweenCtl;
        }
        
        // Ends any animation the selected tweener is still playing, which fires that animation's
        // finish callback before the tweener is reused.
        tweenCtl.SkipAnimation();
    }
	
	public void LoadLevel(string levelName)
    {
        if(!isListening)
        {
        	return;
        }

        // Set first, so repeated calls and all GUI requests are dropped until Clear resets it.
        isListening = false;
        levelToLoad = levelName;

        CallAfterFadeIn(LoadCachedLevel);
    }
    
    public void CallAfterFadeIn(System.Action callback)
    {
        FadeIn();
        // The delay matches the 0.8 s full fade, so the callback runs once the screen is covered.
        DOVirtual.DelayedCall(loadLevelFadeDuration, () => {callback();});
    }

	public void CallAfterFadeOut(System.Action callback)
	{
		// Held for the next FadeOut, which runs it instead of re-enabling components.
		_fadeOutCallback = callback;
	}

	public void FullFade(bool direction)
	{
		if(fadeSprite != null)
		{
			fadeSprite.FullFade(direction, loadLevelFadeDuration, GetFullFadeZOrder());
		}
	}

	private void HalfFade(bool direction, bool isLast)
	{
		if(fadeSprite != null)
		{
			fadeSprite.HalfFade(direction, guiAnimationDuration, GetHalfFadeZOrder(), isLast);
		}
	}
    
    private void Clear()
    {
        componentsToDisable.Clear();
        sceneColliders.Clear();
        guiObjectsPool.Clear();
        
        isListening = true;
        levelToLoad = string.Empty;

        Resources.UnloadUnusedAssets();
    }
    
    private void LoadCachedLevel()
    {
		if(levelToLoad != string.Empty)
        {
            // Copied because Clear empties levelToLoad before the load call.
            string name = levelToLoad;
            Clear();
            Application.LoadLevel(name);
        }
    }
	
	private void EnableComponents(bool isEnabled)
	{
		// Stored so that components and colliders registered later start in the same state.
		isComponentsEnabled = isEnabled;
		
		for(int i = 0; i < componentsToDisable.Count; i++)
		{
			// Entries whose objects were destroyed compare equal to null in Unity and are skipped.
			if(componentsToDisable[i] != null)
			{
				componentsToDisable[i].enabled = isEnabled;
			}
		}
		
		for(int i = 0; i < sceneColliders.Count; i++)
		{
			if(sceneColliders[i] != null)
			{
				sceneColliders[i].enabled = isEnabled;
			}
		}
	}
	
	private void GuiAnimationFinished(bool direction)
	{
		if(!isListening)
		{
			return;
		}
		if(direction)
		{
			// A show has finished, so the pending next window it answered is dropped.
			_nextGui = null;
			guiObjectsPool[guiObjectsPool.Count - 1].EnableGuiColliders(true);
		}
		else
		{
			if(lastHidedContainer != null)
			{
				lastHidedContainer.SetActive(false);
				lastHidedContainer = null;
			}
			
			if(guiObjectsPool.Count == 0)
			{
				EnableComponents(true);
			}
			else
			{
				guiObjectsPool[guiObjectsPool.Count - 1].EnableGuiColliders(true);
			}

			if(_nextGui != null)
			{
				// Deferred through a zero-delay call instead of running inside the tweener's
				// finish callback; _nextGui is read when the call runs.
				DOVirtual.DelayedCall(0, () =>
				{
					ShowGui(_nextGui);
				});
			}
		}
	}	
}
