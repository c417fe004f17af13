/*
 * Lets UI events open or close a window through GuiManager, targeting guiObject or, when that is
 * unset, its own GameObject.
 */
using UnityEngine;

public class GuiObjectController : MonoBehaviour
{
	public GameObject guiObject;

    public void Show()
    {
        Init();
    	GuiManager.instance.ShowGui(guiObject);
    }

    public void Hide()
    {
		Init();
    	GuiManager.instance.HideGui(guiObject);
    }

	private void Init()
	{
		if(guiObject == null)
		{
			guiObject = gameObject;
		}
	}
}
