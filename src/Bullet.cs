/*
 * Models a shot that InitBullet activates. It then flies at a fixed velocity along one of four
 * headings and reacts to trigger contacts by tag. It damages tanks of the other team, wears down
 * map cells, cancels an enemy shot and ends the game at the Phoenix. EndShot gives the owner tank
 * back its fire permission and lowers its flying count. It then stops and deactivates the object a
 * moment later, leaving it ready for a later InitBullet.
 */
using UnityEngine;

public class Bullet : MonoBehaviour 
{
	public enum TypeBullet
	{
		BRICK,
		STONE,
	}
	private const string AnimBulletLarge = "Explosion_Bullet_Large";
    private const string AnimBulletSmall = "Explosion_Bullet_Small";
	public Sprite[] spritesBullet;
	private float speed = 1f;
	private TankManager.Team team;
	private Mover.Direct direct;
	private Rigidbody2D rb2D;
	private Tank tank;
	private Animator anim;
	public Mover.Direct Direct
	{
		get { return direct; }
	}

	/// <summary>
	/// The fields must be set before SetActive(true), because OnEnable reads direct and speed when
	/// the object turns active. On an object that is already active, OnEnable does not run again,
	/// so the velocity is left as it was.
	/// </summary>
	public void InitBullet(float speed, Mover.Direct direct, Vector2 pos, TankManager.Team team, Tank parent)
	{
		tank = parent;
		this.team = team;
		this.speed = speed;
		this.direct = direct;
		transform.position = pos;
		gameObject.SetActive(true);
		GetComponent<SpriteRenderer>().enabled = true;
		GetComponent<SpriteRenderer>().sortingOrder = 2;
		GetComponent<BoxCollider2D>().enabled = true;
	}

	/// <summary>
	/// Does nothing without an Animator. Any type other than EXPLOSION_SMALL plays the large clip.
	/// </summary>
	public void ShowExplosion(AnimatorProvider.AnimationType exploType)
	{
		if (anim == null) return;

		anim.enabled = true;

		if (exploType == AnimatorProvider.AnimationType.EXPLOSION_SMALL)
		{
			anim.Play(AnimBulletSmall);
		}
		else anim.Play(AnimBulletLarge);
	}

	void Awake()
	{
		anim = gameObject.GetComponent<Animator>();
	}

	/// <summary>
	/// The sprite index follows the heading: 0 up, 1 down, 2 right, 3 left. The 5 second HideBullet
	/// call caps the lifetime of a shot that hits nothing.
	/// </summary>
	void OnEnable()
	{
		rb2D = gameObject.GetComponent<Rigidbody2D>();
		switch (direct) 
		{
			case Mover.Direct.MoveUp:
				gameObject.GetComponent<SpriteRenderer>().sprite = spritesBullet[0];
	            rb2D.velocity = Vector2.up * speed;
				break;
			case Mover.Direct.MoveDown:
				gameObject.GetComponent<SpriteRenderer>().sprite = spritesBullet[1];
	            rb2D.velocity = Vector2.down * speed;
				break;
			case Mover.Direct.MoveRight:
				gameObject.GetComponent<SpriteRenderer>().sprite = spritesBullet[2];
	            rb2D.velocity = Vector2.right * speed;
				break;
			case Mover.Direct.MoveLeft:
				gameObject.GetComponent<SpriteRenderer>().sprite = spritesBullet[3];
    	        rb2D.velocity = Vector2.left * speed;
				break;
		}

		Invoke("HideBullet", 5f);
	}

	void OnDisable()
	{
		CancelInvoke("HideBullet");
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		switch (collision.tag) 
		{
			case "Bullet":
				
				if(collision.gameObject.GetComponent<Bullet>().team == team)
					return;

				// Only one of the two shots, chosen at random, shows the blast, and the other
				// shot's collider is turned off so the pair is handled once: that shot is stopped,
				// hidden and gives its tank the fire back here.
				if(Random.Range(0, 2) == 0)
				{
					ShowExplosion(AnimatorProvider.AnimationType.EXPLOSION_SMALL);
				}
				else
				{
					collision.GetComponent<Bullet>().ShowExplosion(AnimatorProvider.AnimationType.EXPLOSION_SMALL);
				}
				collision.GetComponent<BoxCollider2D>().enabled = false;
				collision.GetComponent<Bullet>().EndShot();
				if(tank.typeControl == Player.TypeControl.Player)
					SoundController.Instance.PlayBrickHit();
				break;
			case "Cell":
				collision.GetComponent<CellMap>().DestroyCell(tank.TypeBullet, direct);
				ShowExplosion(AnimatorProvider.AnimationType.EXPLOSION_SMALL);
				if(tank.typeControl == Player.TypeControl.Player)
				{
					if(collision.GetComponent<CellMap>().CellType == Map.CellMapType.STONE)
						SoundController.Instance.PlayStoneHit();
					else
					{
						SoundController.Instance.PlayBrickHit();
					}
				}
				break;
			// A hit that leaves health above 0 hides the sprite and shows the small blast;
			// otherwise the bullet shows nothing itself.
			case "Player":
				if(collision.gameObject.GetComponent<Tank>().currTeam == team)
					return;
                
				collision.gameObject.GetComponent<Tank>().DiscountHealth(tank.Damage);
                if (collision.gameObject.GetComponent<Tank>().Health > 0)
                {
                    GetComponent<SpriteRenderer>().enabled = false;
                    ShowExplosion(AnimatorProvider.AnimationType.EXPLOSION_SMALL);
                    if (tank.typeControl == Player.TypeControl.Player) 
					{
						SoundController.Instance.PlayExplosionN();
					}
                }
				break;
			case "Remote":
				if(collision.gameObject.GetComponent<Tank>().currTeam == team)
					return;

				collision.gameObject.GetComponent<Tank>().DiscountHealth(tank.Damage);
				if (collision.gameObject.GetComponent<Tank>().Health > 0)
                {
                    ShowExplosion(AnimatorProvider.AnimationType.EXPLOSION_SMALL);
					SoundController.Instance.PlayShieldHit();
				}
				break;
			// Hitting the Phoenix ends the game as a loss, whichever team fired, because no team
			// check is made here.
			case "Phoenix":
				collision.gameObject.GetComponent<ToggleButton>().Toggle = true;
				ShowExplosion(AnimatorProvider.AnimationType.EXPLOSION_SMALL);
				GameController.Instance.GameOver(false);
				SoundController.Instance.PlayBossDie();
				SoundController.Instance.PlayGameOver();
				break;
			case "Boss":
                
				break;
			// The border stops the shot at once, rather than after EndShot's 0.02 s delay.
			case "Border":
				DelayStopBullet();
				ShowExplosion(AnimatorProvider.AnimationType.EXPLOSION_SMALL);
				if(tank.typeControl == Player.TypeControl.Player)SoundController.Instance.PlayStoneHit();
				break;
			// Items are passed through: returning skips EndShot, so the shot keeps flying.
			case "Item":
				return;
			default:
				break;
		}
		// Every tag except same-team hits and Item ends the shot here, including Boss and unknown
		// tags.
		EndShot();
	}

	/// <summary>
	/// Each call lowers the tank's flying count by one. Movement stops after 0.02 s, and the object
	/// is deactivated after 0.1 s. That deactivation also cancels the pending 5 second HideBullet
	/// through OnDisable.
	/// </summary>
	private void EndShot()
	{
		tank.canFire = true;
		tank.CountBulletFlying--;
		Invoke("DelayStopBullet", .02f);
		Invoke("HideBullet", .1f);
	}

	private void DelayStopBullet()
	{
		GetComponent<BoxCollider2D>().enabled = false;
		rb2D.velocity = Vector2.zero;
	}

	private void HideBullet()
	{
		anim.enabled = false;
		gameObject.SetActive(false);
	}

}
