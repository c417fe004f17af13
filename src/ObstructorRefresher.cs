/*
 * Marks its transform as changed every frame for code checking Transform.hasChanged.
 */
using UnityEngine;

public class ObstructorRefresher : MonoBehaviour {
    private Transform _tr;

    protected void Awake() {
        _tr = GetComponent<Transform>();
    }

    protected void Update() {
        _tr.hasChanged = true;
    }
}
