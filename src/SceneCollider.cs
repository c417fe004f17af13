/*
 * Registers this GameObject's BoxCollider2D with GuiManager at Awake so open windows can disable
 * it, and logs a warning when there is none.
 */
using UnityEngine;

public class SceneCollider : MonoBehaviour
{
	void Awake()
	{
		BoxCollider2D col = gameObject.GetComponent<BoxCollider2D>();
		if(col != null)
		{
			GuiManager.instance.AddSceneCollider(col);
		}
		else
		{
			Debug.LogWarning(gameObject.name + " : no collider");
		}
	}
}
