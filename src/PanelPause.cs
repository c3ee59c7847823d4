/*
 * Forwards the pause menu buttons to GameController; going back to the menu also stops the
 * starting-game sound before Prepare runs.
 */
using UnityEngine;
using torreNo;

public class PanelPause : MonoBehaviour
{
    

    public void OnResume()
    {
        GameController.Instance.Resume();
    }
    

   public void OnReplay()
    {
        GameController.Instance.Restart();
    }

    public void OnMenu()
    {
        SoundController.Instance.StopStartingGame();
        GameController.Instance.Prepare();
    }
}
