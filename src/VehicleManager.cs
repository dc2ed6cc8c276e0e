using UnityEngine;

/// <summary>
/// On the race's "Controller" object: pauses the race, or resumes it when it is paused.
/// </summary>
public class VehicleManager : MonoBehaviour {
    public void OnPauseClick()
    {
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
            UIManager.Instance.HidePauseMenu();
        }
        else
        {
            Time.timeScale = 0;
            UIManager.Instance.ShowPauseMenu();
        }
    }
}
