using UnityEngine;

/// <summary>
/// On the gameplay scene's Manager: undoes a pause.
/// </summary>
public class PauseResume : MonoBehaviour
{
    public void UnFreeze()
    {
        Time.timeScale = 1;
    }

    public void resumeGame()
    {
        Variables.isPaused = false;
    }
}
