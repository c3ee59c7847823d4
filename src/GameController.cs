using UnityEngine;

/// <summary>
/// Leads the game through its screens: the menu, the stage choice, a stage in play, the pause and
/// the end of a stage. It keeps the stage number and the high score.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;

    private const int START_LIFE = 3;
    private const float TIME_SHOW_END_GAME = 3f;

    public PanelMenu panelMenu;
    public PanelSelectMap panelSelectMap;
    public PanelInGame panelInGame;
    public PanelPause panelPause;
    public PanelEndGame panelEndGame;

    private MapManager mapManager;
    private TankManager tankManager;
    private int currentMap;
    private int highScore;
    private bool isGameOver;
    private bool isWin;

    /// <summary>
    /// The number of the stage in play.
    /// </summary>
    public int CurrentMap
    {
        get { return currentMap; }
    }

    void Awake()
    {
        Instance = this;
        mapManager = GetComponent<MapManager>();
        tankManager = GetComponent<TankManager>();
    }

    void Start()
    {
        GameState.Instance.State = GameState.States.Menu;
        panelMenu.OnShow();
    }

    /// <summary>
    /// Leaves any stage and shows the stage choice.
    /// </summary>
    public void Prepare()
    {
        ClearStage();
        Time.timeScale = 1f;
        GameState.Instance.State = GameState.States.Menu;
        panelInGame.gameObject.SetActive(false);
        panelPause.gameObject.SetActive(false);
        panelEndGame.gameObject.SetActive(false);
        panelSelectMap.gameObject.SetActive(true);
    }

    /// <summary>
    /// A new game from the given stage, with 3 lives and no score.
    /// </summary>
    public void NewGame(int stage)
    {
        tankManager.ResetScore();
        Player.LifeOfPlayer = START_LIFE;
        StartStage(stage);
    }

    public void Restart()
    {
        NewGame(currentMap);
    }

    /// <summary>
    /// The next stage, keeping lives and score; after the last one, stage 1.
    /// </summary>
    public void NextGame()
    {
        StartStage(mapManager.HasStage(currentMap + 1) ? currentMap + 1 : 1);
    }

    public void Pause()
    {
        Time.timeScale = 0f;
        GameState.Instance.State = GameState.States.Paused;
        panelPause.gameObject.SetActive(true);
    }

    public void Resume()
    {
        Time.timeScale = 1f;
        panelPause.gameObject.SetActive(false);
        GameState.Instance.State = GameState.States.Playing;
    }

    /// <summary>
    /// Ends the stage once: a loss shows the game-over sign, and after a short delay the field is
    /// cleared and the end screen shows the result.
    /// </summary>
    public void GameOver(bool isWin)
    {
        if (isGameOver)
        {
            return;
        }
        isGameOver = true;
        this.isWin = isWin;
        GameState.Instance.State = GameState.States.GameOver;
        if (!isWin)
        {
            panelInGame.imgGameOver.SetActive(true);
        }
        Invoke("ShowEndGame", TIME_SHOW_END_GAME);
    }

    void ShowEndGame()
    {
        ClearStage();
        if (tankManager.Score > highScore)
        {
            highScore = tankManager.Score;
        }
        panelEndGame.Setup(isWin, tankManager.KillsOf(TankManager.TankType.NormalTank),
            tankManager.KillsOf(TankManager.TankType.FastTank), tankManager.KillsOf(TankManager.TankType.PowerTank),
            tankManager.KillsOf(TankManager.TankType.ArmorTank), tankManager.Score, highScore);
        panelEndGame.gameObject.SetActive(true);
    }

    void StartStage(int stage)
    {
        ClearStage();
        currentMap = stage;
        isGameOver = false;
        Time.timeScale = 1f;
        panelSelectMap.gameObject.SetActive(false);
        panelPause.gameObject.SetActive(false);
        panelEndGame.gameObject.SetActive(false);
        panelInGame.imgGameOver.SetActive(false);
        panelInGame.gameObject.SetActive(true);
        panelInGame.Setup(Player.LifeOfPlayer, stage);
        mapManager.LoadMap(stage);
        tankManager.StartStage();
        GameState.Instance.State = GameState.States.Playing;
        SoundController.Instance.PlayStartingGame();
    }

    void ClearStage()
    {
        CancelInvoke("ShowEndGame");
        tankManager.ClearStage();
        mapManager.ClearMap();
    }
}
