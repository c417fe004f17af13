using UnityEngine;

/// <summary>
/// Sits on a piece's colliding parts and on each power-up, and reports the player's contact.
/// </summary>
public class CollisionController : MonoBehaviour
{
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (gameObject.CompareTag("PowerUp"))
        {
            GetComponent<PowerUpAnimation>().StartHideAnimation();
            EventManager.Invoke(GameEvent.PowerUpCollected);
        }
        else
        {
            EventManager.Invoke(GameEvent.ObstacleTriggeredByPlayer, this);
        }
    }

    /// <summary>
    /// The name of the piece this part belongs to (the object holding its LevelController).
    /// </summary>
    public string GetLevelName()
    {
        return GetComponentInParent<LevelController>().name;
    }
}
