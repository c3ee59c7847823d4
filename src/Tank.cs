using UnityEngine;

/// <summary>
/// A tank on the field, the player's or an enemy's. It fires one shot at a time, takes hits, and
/// the player's tank picks up items.
/// </summary>
public class Tank : Player
{
    public delegate void BotDie();

    /// <summary>
    /// Raised after an enemy's death has been counted.
    /// </summary>
    public static event BotDie OnBotDie;

    private const string FIRE_BUTTON = "Fire";
    private const string AnimExplosionLarge = "Explosion_Tank_Large";
    private const float TIME_EXPLOSION = 0.5f;

    [HideInInspector] public PositionData currPosSpawn;
    /// <summary>
    /// False while a shot of this tank is flying; the shot gives it back when it hits.
    /// </summary>
    [HideInInspector] public bool canFire = true;
    /// <summary>
    /// Shots of this tank still flying.
    /// </summary>
    [HideInInspector] public int CountBulletFlying;

    private Mover mover;
    private TankManager tankManager;
    private PoolsManager poolsManager;
    private float timeFire;

    void Awake()
    {
        mover = GetComponent<Mover>();
        tankManager = FindObjectOfType<TankManager>();
        poolsManager = FindObjectOfType<PoolsManager>();
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    /// <summary>
    /// The player fires with the fire button; an enemy fires by itself every FireSpeed seconds
    /// unless frozen.
    /// </summary>
    void Update()
    {
        if (GameState.Instance.State != GameState.States.Playing || !mover.enabled)
        {
            return;
        }
        if (typeControl == TypeControl.Player)
        {
            if (ETCInput.GetButton(FIRE_BUTTON))
            {
                Fire();
            }
        }
        else if (!mover.IsFreeze)
        {
            timeFire += Time.deltaTime;
            if (timeFire >= FireSpeed)
            {
                timeFire = 0f;
                Fire();
            }
        }
    }

    /// <summary>
    /// Puts the tank, already given its stats by InitInfo, on the field at pos.
    /// </summary>
    public void Spawn(PositionData pos, Mover.Direct dir, RuntimeAnimatorController animController)
    {
        currPosSpawn = pos;
        transform.position = pos.Position;
        canFire = true;
        CountBulletFlying = 0;
        timeFire = 0f;
        IsShield = false;
        GetComponent<BoxCollider2D>().enabled = true;
        mover.enabled = true;
        mover.IsFreeze = false;
        gameObject.SetActive(true);
        mover.InitMove(dir, currTankType, currTankLevel, typeControl, animController, Speed);
    }

    /// <summary>
    /// A shot from the front of the tank in the direction it faces, while none is flying.
    /// </summary>
    public void Fire()
    {
        if (!canFire)
        {
            return;
        }
        canFire = false;
        CountBulletFlying++;
        Vector2 front = mover.ConvertDir(mover.CurrentDirect);
        Bullet bullet = poolsManager.BulletPool.Obtain().GetComponent<Bullet>();
        bullet.InitBullet(BulletSpeed, mover.CurrentDirect, (Vector2)transform.position + front, currTeam, this);
    }

    /// <summary>
    /// After the base rule: a carrier drops its item here; a survivor takes the colour of the
    /// health left (4 R, 3 Y, 2 G, 1 W, in TankHPType order) with its clips rebuilt; at 0 the tank
    /// dies.
    /// </summary>
    public override void DiscountHealth(int health)
    {
        bool isCarrier = HaveItem;
        base.DiscountHealth(health);
        if (IsShield)
        {
            return;
        }
        if (isCarrier)
        {
            tankManager.DropItem(transform.position);
        }
        if (Health > 0)
        {
            currTankType = (TankManager.TankHPType)(Health - 1);
            mover.InitAnimTank(currTankType, currTankLevel);
            return;
        }
        Die();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (typeControl == TypeControl.Player && collision.tag == "Item")
        {
            collision.gameObject.SetActive(false);
            tankManager.TakeItem(collision.GetComponent<Item>().type);
        }
    }

    /// <summary>
    /// Shows the large explosion and goes back to the pool. An enemy's death is counted before
    /// OnBotDie, and the last one wins the stage; the player's costs a life.
    /// </summary>
    private void Die()
    {
        GetComponent<BoxCollider2D>().enabled = false;
        mover.enabled = false;
        transform.GetChild(1).GetComponent<Animator>().Play(AnimExplosionLarge);
        Invoke("Hide", TIME_EXPLOSION);
        if (typeControl == TypeControl.Player)
        {
            tankManager.OnPlayerDie();
            return;
        }
        tankManager.OnEnemyDie(this);
        if (OnBotDie != null)
        {
            OnBotDie();
        }
        if (tankManager.TotalTankDie == TankManager.TOTAL_ENEMY)
        {
            GameController.Instance.GameOver(true);
        }
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
