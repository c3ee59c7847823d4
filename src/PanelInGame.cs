/*
 * Runs the in-game HUD: it shows the player's lives and the stage number, hides one enemy icon
 * each time a bot dies, and handles the pause button. The bot-death and life events are subscribed
 * only while the panel is enabled. Enabling the panel also shows the joystick and hides the banner
 * ad. The game-state listener stays subscribed from Start until the panel is destroyed, so the
 * pause button can come back when play resumes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using torreNo;

public class PanelInGame : MonoBehaviour
{ 
    public Text txtLifeOfPlayer, txtNumStage;
    public GameObject btnPause, imgGameOver;
    public Transform listEnemy;
    private TankManager tankManager;
    public Vector3 beginTarget;
    public Vector3 endTarget;
    public GameObject joyStick;
    void Awake()
    {
        tankManager = FindObjectOfType<TankManager>();
    }

    void Start()
    {
        GameState.StateChangedListeners += OnStateChange;
    }

    void OnDestroy()
    {
        GameState.StateChangedListeners -= OnStateChange;
    }

    void OnEnable()
    {
        Tank.OnBotDie += UpdateListBot;
        Player.OnChangeLife += UpdateNumLife;
        if(joyStick != null)
        {
            joyStick.SetActive(true);
        }
        
		if (ManagerAds.Ins != null) {
			ManagerAds.Ins.HideBanner ();
		}
    }

    void OnDisable()
    {
        Tank.OnBotDie -= UpdateListBot;
        Player.OnChangeLife -= UpdateNumLife;
        if (joyStick != null)
        {
            joyStick.SetActive(false);
        }
    }

    void UpdateNumLife(int num)
    {
        txtLifeOfPlayer.text =string.Empty+ num;
    }

    void UpdateListBot()
    {
        
        // This hides the child at TOTAL_ENEMY minus the death count, so icons vanish from the end
        // of the list backward; with one death, the child at TOTAL_ENEMY - 1 is hidden.
        listEnemy.GetChild(TankManager.TOTAL_ENEMY - tankManager.TotalTankDie).gameObject.SetActive(false);
    }
    public void Setup(int lifeOfPlayer, int numStage)
    {
        txtLifeOfPlayer.text =string.Empty+ lifeOfPlayer;
        txtNumStage.text = string.Empty + numStage;
        StartCoroutine(EffectShowEnemyCount());
    }

    IEnumerator EffectShowEnemyCount()
    {
        // All icons are hidden first; after 0.5 s they are shown again one every 0.1 s, in child
        // order.
        foreach (Transform e in listEnemy) {
            e.gameObject.SetActive (false);
        }
        yield return new WaitForSeconds (0.5f);
        foreach (Transform child in listEnemy)
        {
            child.gameObject.SetActive (true);
            yield return new WaitForSeconds (0.1f);
        }
        yield break;
    }

    public void OnPause()
    {
        // The button stays hidden until OnStateChange sees the Playing state again.
        btnPause.SetActive(false);
        GameController.Instance.Pause();
        SoundController.Instance.PlayPause();
        SoundController.Instance.StopStartingGame();
    }

    void OnStateChange(GameState.States state)
    {
        if (state == GameState.States.Playing)
            btnPause.SetActive(true);
    }


}
