/*
 * Holds a tank's combat stats and control role, set in one call to InitInfo, and tracks damage
 * taken. InitInfo tags the object Player or Remote, then fills speed, bullet speed, fireSpeed,
 * damage and bullet type from the level, and health either as 1 or from the HP colour depending on
 * team. DiscountHealth lowers health unless a shield is up and clears the item flag on the first
 * hit that lands. A static life count is shared by all instances and raises OnChangeLife whenever
 * it is set.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public enum TypeControl
    {
        Player,
        Remote,
        AI
    }

    public delegate void ChangeNumLife(int numLife);

    /// <summary>
    /// Static, so subscribers hear about the shared life count no matter which tank changed it.
    /// </summary>
    public static event ChangeNumLife OnChangeLife;

    public TypeControl typeControl;
    public TankManager.Team currTeam;
    public TankManager.TankHPType currTankType;
    public TankManager.TankType currTankLevel;

    private float id;
    private string playerName;
    private Bullet.TypeBullet typeBullet;
    private float speed;
    private float fireSpeed;
    private int damage;
    private int health;
    private float bulletSpeed;
    /// <summary>
    /// Shared by every Player instance rather than kept per tank.
    /// </summary>
    private static int lifeOfPlayer;
    private bool isItem;
    private bool isShield;

    public void InitInfo(TypeControl typeControl, TankManager.TankHPType tankType, TankManager.Team team, TankManager.TankType level, bool haveItem)
    {
        this.typeControl = typeControl;
        currTeam = team;
        currTankType = tankType;
        currTankLevel = level;
        isItem = haveItem;

        // Both Remote and AI control get the Remote tag, one of the tags Mover.CheckCurrDir treats
        // as blocking.
        if (typeControl == TypeControl.Player)
        {
            gameObject.tag = "Player";
        }
        else
        {
            gameObject.tag = "Remote";
        }

        // The first Team value gets health 1 for every level and a STONE bullet for ArmorTank; any
        // other team takes health from the HP colour, 4 for TankR and 1 otherwise, and always uses
        // BRICK.
        if (currTeam == default(TankManager.Team))
        {
            switch (currTankLevel)
            {
                case TankManager.TankType.NormalTank:
                    speed = 4f;
                    bulletSpeed = 11f;
                    fireSpeed = 0.5f;
                    damage = 1;
                    typeBullet = Bullet.TypeBullet.BRICK;
                    health = 1;
                    break;
                case TankManager.TankType.FastTank:
                    speed = 8f;
                    bulletSpeed = 15f;
                    fireSpeed = 0.5f;
                    damage = 1;
                    typeBullet = Bullet.TypeBullet.BRICK;
                    health = 1;
                    break;
                case TankManager.TankType.PowerTank:
                    speed = 6f;
                    bulletSpeed = 20f;
                    fireSpeed = 0.3f;
                    damage = 1;
                    typeBullet = Bullet.TypeBullet.BRICK;
                    health = 1;
                    break;
                case TankManager.TankType.ArmorTank:
                    speed = 6f;
                    bulletSpeed = 15f;
                    fireSpeed = 0.3f;
                    damage = 1;
                    typeBullet = Bullet.TypeBullet.STONE;
                    health = 1;
                    break;
            }
        }
        else
        {
            switch (currTankType)
            {
                case TankManager.TankHPType.TankW:
                    health = 1;
                    break;
                case TankManager.TankHPType.TankG:
                    health = 1;
                    break;
                case TankManager.TankHPType.TankY:
                    health = 1;
                    break;
                case TankManager.TankHPType.TankR:
                    health = 4;
                    break;
            }

            switch (currTankLevel)
            {
                case TankManager.TankType.NormalTank:
                    speed = 4f;
                    bulletSpeed = 11f;
                    fireSpeed = 0.5f;
                    damage = 1;
                    typeBullet = Bullet.TypeBullet.BRICK;
                    break;
                case TankManager.TankType.FastTank:
                    speed = 8f;
                    bulletSpeed = 15f;
                    fireSpeed = 0.5f;
                    damage = 1;
                    typeBullet = Bullet.TypeBullet.BRICK;
                    break;
                case TankManager.TankType.PowerTank:
                    speed = 6f;
                    bulletSpeed = 20f;
                    fireSpeed = 0.3f;
                    damage = 1;
                    typeBullet = Bullet.TypeBullet.BRICK;
                    break;
                case TankManager.TankType.ArmorTank:
                    speed = 6f;
                    bulletSpeed = 15f;
                    fireSpeed = 0.3f;
                    damage = 1;
                    typeBullet = Bullet.TypeBullet.BRICK;
                    break;
            }
        }
    }

    /// <summary>
    /// A shield absorbs the whole hit and plays a sound; otherwise health drops by the amount with
    /// no lower limit here, e.g. health 4 hit for 1 leaves 3. The first landed hit on an item
    /// carrier plays the item sound and clears the flag, so later hits do not.
    /// </summary>
    public virtual void DiscountHealth(int health)
    {
        if (isShield)
        {
            SoundController.Instance.PlayShieldHit();
            return;
        }

        this.health -= health;

        if (isItem)
        {
            SoundController.Instance.PlayShowItem();
            isItem = false;
        }
    }

    #region Getter and Setter

    public float ID
    {
        get { return id; }
        set { id = value; }
    }

    public string PlayerName
    {
        get { return playerName; }
        set { playerName = value; }
    }

    public float BulletSpeed
    {
        get { return bulletSpeed; }
        set { bulletSpeed = value; }
    }

    public int Health
    {
        get { return health; }
        set { health = value; }
    }

    public float Speed
    {
        get { return speed; }
        set { speed = value; }
    }

    public float FireSpeed
    {
        get { return fireSpeed; }
        set { fireSpeed = value; }
    }

    /// <summary>
    /// Mover reads this only when InitAnimTank runs, so clearing the item in DiscountHealth does
    /// not by itself change the clips.
    /// </summary>
    public bool HaveItem
    {
        get { return isItem; }
    }

    public Bullet.TypeBullet TypeBullet
    {
        get { return typeBullet; }
        set { typeBullet = value; }
    }

    public int Damage
    {
        get { return damage; }
        // Values below 1 are stored as 1, e.g. 0 or -2 both become 1.
        set
        {
            damage = value;

            if (damage < 1)
            {
                damage = 1;
            }
        }
    }

    public bool IsShield
    {
        get { return isShield; }
        set { isShield = value; }
    }

    public static int LifeOfPlayer
    {
        get { return lifeOfPlayer; }
        // Every set raises the event with the stored value, whether or not it changed.
        set
        {
            lifeOfPlayer = value;

            if (OnChangeLife != null)
            {
                OnChangeLife(lifeOfPlayer);
            }
        }
    }

    #endregion
}
