using UnityEngine;

/// <summary>
/// The stage choice: a stage button starts a new game there, and back returns to the menu.
/// </summary>
public class PanelSelectMap : MonoBehaviour
{
    public PanelMenu panelMenu;

    public void OnSelectMap(int stage)
    {
        SoundController.Instance.Click();
        GameController.Instance.NewGame(stage);
    }

    public void OnBack()
    {
        SoundController.Instance.Click();
        gameObject.SetActive(false);
        panelMenu.OnShow();
    }
}
