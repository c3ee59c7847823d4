/*
 * Runs the main menu panel. Enabling it shows the banner ad, and a new game starts by hiding the
 * panel and calling Prepare. A listener, held only while the panel is enabled, keeps the sound
 * toggle matched to Settings.
 */
using UnityEngine;
using UnityEngine.UI;
using torreNo;

public class PanelMenu : MonoBehaviour {
    public PanelSelectMap panelSelectMap;
    public ToggleButton toggSound;
    void OnEnable()
    {
        Settings.SoundChangedListeners += Settings_SoundChangedListeners;
		if (ManagerAds.Ins != null) {
			ManagerAds.Ins.ShowBanner ();
		}
    }

    void OnDisable()
    {
        Settings.SoundChangedListeners -= Settings_SoundChangedListeners;
    }

    private void Settings_SoundChangedListeners(bool enabled)
    {
        toggSound.Toggle= enabled;
    }

    public void OnShow()
    {
        gameObject.SetActive(true);
    }

    public void OnHidden()
    {
        gameObject.SetActive(false);
    }

    public void OnNewGame()
    {
        SoundController.Instance.Click();
        OnHidden();
        GameController.Instance.Prepare();
    }

    public void ButtonSound()
    {
        // This flips the stored sound setting, and the toggle is set here as well rather than left
        // to the listener alone.
        Settings.Instance.SoundEnabled = !Settings.Instance.SoundEnabled;
        toggSound.Toggle = Settings.Instance.SoundEnabled;
        SoundController.Instance.Click();
    }

    public void ButtonMusic()
    {
        SoundController.Instance.Click();
    }

    public void ButtonMoreGame()
    {
        // Hands a fixed store page address to Application.OpenURL.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.arcadegame");
    }





}
