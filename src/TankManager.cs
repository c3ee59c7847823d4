using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Puts the tanks on the field: the player's at the Team1 spawn, and the stage's enemies at free
/// spawners, a few at a time. It counts the kills by kind, the score and the player's lives, and
/// carries out the items the player picks up.
/// </summary>
public class TankManager : MonoBehaviour
{
    public enum Team
    {
        Team1,
        Team2
    }

    public enum TankHPType
    {
        TankW,
        TankG,
        TankY,
        TankR
    }

    public enum TankType
    {
        NormalTank,
        FastTank,
        PowerTank,
        ArmorTank
    }

    public const int TOTAL_ENEMY = 20;
    private const float TIME_RESPAWN = 1f;

    public int maxEnemyOnMap = 4;
    public float timeSpawnEnemy = 2f;
    /// <summary>
    /// How long a shield from the helmet and a freeze from the clock last.
    /// </summary>
    public float timeItem = 10f;

    private PoolsManager poolsManager;
    private MapManager mapManager;
    private AnimatorProvider animatorProvider;
    private Tank playerTank;
    private int totalTankDie;
    private int numEnemySpawned;
    private int score;
    private int[] kills = new int[4];
    private bool isFreeze;

    public int TotalTankDie
    {
        get { return totalTankDie; }
    }

    public int Score
    {
        get { return score; }
    }

    public int KillsOf(TankType type)
    {
        return kills[(int)type];
    }

    void Awake()
    {
        poolsManager = GetComponent<PoolsManager>();
        mapManager = GetComponent<MapManager>();
        animatorProvider = GetComponent<AnimatorProvider>();
    }

    public void ResetScore()
    {
        score = 0;
    }

    public void StartStage()
    {
        totalTankDie = 0;
        numEnemySpawned = 0;
        kills = new int[4];
        SpawnPlayer();
        InvokeRepeating("SpawnEnemy", 1f, timeSpawnEnemy);
    }

    public void ClearStage()
    {
        CancelInvoke();
        isFreeze = false;
        playerTank = null;
        poolsManager.TankPool.FreeAll();
        poolsManager.BulletPool.FreeAll();
        poolsManager.ItemPool.FreeAll();
    }

    public Tank SpawnTank(Player.TypeControl typeControl, TankHPType tankType, Team team, TankType level,
                            PositionData pos, Mover.Direct dir, bool haveItem)
    {
        Tank tank = poolsManager.TankPool.Obtain().GetComponent<Tank>();
        tank.InitInfo(typeControl, tankType, team, level, haveItem);
        tank.Spawn(pos, dir, animatorProvider.tankController);
        return tank;
    }

    void SpawnPlayer()
    {
        playerTank = SpawnTank(Player.TypeControl.Player, TankHPType.TankY, Team.Team1, TankType.NormalTank,
            mapManager.CurrentMap.Team1Position[0], Mover.Direct.IdleUp, false);
    }

    /// <summary>
    /// One enemy of a random kind at a random free spawner, while the stage has enemies left and
    /// fewer than maxEnemyOnMap are alive. ArmorTank enemies are red (4 hits); the 4th, 11th and
    /// 18th carry an item.
    /// </summary>
    void SpawnEnemy()
    {
        if (numEnemySpawned >= TOTAL_ENEMY || numEnemySpawned - totalTankDie >= maxEnemyOnMap)
        {
            return;
        }
        List<PositionData> free = new List<PositionData>();
        foreach (PositionData pos in mapManager.CurrentMap.Team2Position)
        {
            if (!pos.isSpawning)
            {
                free.Add(pos);
            }
        }
        if (free.Count == 0)
        {
            return;
        }
        PositionData spawner = free[Random.Range(0, free.Count)];
        spawner.isSpawning = true;
        numEnemySpawned++;
        TankType level = (TankType)Random.Range(0, 4);
        TankHPType tankType = level == TankType.ArmorTank ? TankHPType.TankR : TankHPType.TankW;
        Tank tank = SpawnTank(Player.TypeControl.AI, tankType, Team.Team2, level, spawner, Mover.Direct.IdleDown,
            numEnemySpawned % 7 == 4);
        tank.GetComponent<Mover>().IsFreeze = isFreeze;
    }

    /// <summary>
    /// Counts the kill by kind and scores it 100, 200, 300 or 400. A tank killed before it left its
    /// spawner frees the spawner.
    /// </summary>
    public void OnEnemyDie(Tank tank)
    {
        if (tank.transform.position == (Vector3)tank.currPosSpawn.Position)
        {
            mapManager.CurrentMap.CheckOutSpawner(tank.currPosSpawn.Position);
        }
        totalTankDie++;
        kills[(int)tank.currTankLevel]++;
        score += 100 * ((int)tank.currTankLevel + 1);
    }

    /// <summary>
    /// Takes a life; the tank comes back while any are left, otherwise the stage is lost.
    /// </summary>
    public void OnPlayerDie()
    {
        Player.LifeOfPlayer -= 1;
        if (Player.LifeOfPlayer > 0)
        {
            Invoke("SpawnPlayer", TIME_RESPAWN);
        }
        else
        {
            GameController.Instance.GameOver(false);
        }
    }

    public void DropItem(Vector3 position)
    {
        poolsManager.ItemPool.Obtain().GetComponent<Item>().Show((Item.ItemType)Random.Range(0, 5), position);
    }

    /// <summary>
    /// Shovel: stone wall round the base. Helmet: shield. Clock: enemies frozen. Star: the next
    /// TankType. Tank: one more life.
    /// </summary>
    public void TakeItem(Item.ItemType type)
    {
        switch (type)
        {
            case Item.ItemType.Shovel:
                mapManager.CurrentMap.ConstructForPhoenix();
                break;
            case Item.ItemType.Helmet:
                playerTank.IsShield = true;
                CancelInvoke("StopShield");
                Invoke("StopShield", timeItem);
                break;
            case Item.ItemType.Clock:
                SetFreeze(true);
                CancelInvoke("StopFreeze");
                Invoke("StopFreeze", timeItem);
                break;
            case Item.ItemType.Star:
                if (playerTank.currTankLevel < TankType.ArmorTank)
                {
                    playerTank.InitInfo(Player.TypeControl.Player, playerTank.currTankType, Team.Team1,
                        playerTank.currTankLevel + 1, false);
                    Mover mover = playerTank.GetComponent<Mover>();
                    mover.Speed = playerTank.Speed;
                    mover.InitAnimTank(playerTank.currTankType, playerTank.currTankLevel);
                }
                break;
            case Item.ItemType.Tank:
                Player.LifeOfPlayer += 1;
                break;
        }
    }

    void StopShield()
    {
        playerTank.IsShield = false;
    }

    void StopFreeze()
    {
        SetFreeze(false);
    }

    void SetFreeze(bool value)
    {
        isFreeze = value;
        foreach (Tank tank in FindObjectsOfType<Tank>())
        {
            if (tank.typeControl == Player.TypeControl.AI)
            {
                tank.GetComponent<Mover>().IsFreeze = value;
            }
        }
    }
}
