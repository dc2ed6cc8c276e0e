using UnityEngine;

/// <summary>
/// On the race's "Controller" object: whether the race runs. The revive menu stops it and RestartNow starts it again.
/// </summary>
public class GameController : MonoBehaviour {
    public bool isGameRunning;
}
