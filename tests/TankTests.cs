/*
 * Checks the tank rules on stage 1 by spawning tanks through TankManager via Session, firing
 * directly or by command, and advancing with waits. Each test then reads bullets, health,
 * positions, map cells, HUD text and printed sounds. Most tests start with enemies: false, so only
 * the tanks a test places are on the field. Bullets, tanks and items are found with
 * Object.FindObjectsOfType, which in Unity returns only active objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using HP = TankManager.TankHPType;
using Kind = TankManager.TankType;

/// <summary>
/// Tanks: shots between tanks, enemies, hits and lives, items, the base, the win and the rules
/// they rest on. Rows 6 and 7 of stage 1 are open from edge to edge.
/// </summary>
public class TankTests
{
    /// <summary>
    /// An empty result means every shot has hit something or been cancelled.
    /// </summary>
    private static Bullet[] Shots()
    {
        return Object.FindObjectsOfType<Bullet>();
    }

    [Fact]
    public void OpposingShotsCancelAndSameTeamShotsPass()
    {
        Session s = new Session(1, enemies: false);
        // The player at (3, 6) faces right and the enemy at (22, 6) faces left on the same open
        // row, so their shots meet head on.
        Tank player = s.Tanks.SpawnTank(Player.TypeControl.Player, HP.TankY, TankManager.Team.Team1, Kind.NormalTank,
            new PositionData(new Vector2(3, 6)), Mover.Direct.IdleRight, false);
        Tank enemy = s.Enemy(22, 6, Mover.Direct.IdleLeft);
        player.Fire();
        enemy.Fire();
        s.Run("wait 72");
        Assert.Empty(Shots());
        // Both tanks can fire again, so a cancelled shot gives back its tank's fire permit.
        Assert.True(player.canFire && enemy.canFire);
        // The player is hidden and replaced at the same cell by a second Team2 tank, so both shots
        // now come from one team.
        player.gameObject.SetActive(false);
        Tank other = s.Enemy(3, 6, Mover.Direct.IdleRight);
        other.Fire();
        enemy.Fire();
        s.Run("wait 72");
        // The two same-team shots pass each other and are both still flying.
        Assert.Equal(2, Shots().Length);
        s.Run("wait 60");
        // White Team2 tanks start with one health point, so health still at 1 means the same-team
        // shots did no damage.
        Assert.True(enemy.Health == 1 && other.Health == 1);
        Assert.True(other.canFire && enemy.canFire);
    }

    [Fact]
    public void EnemiesEnterAtFreeSpawnersLeaveThemWanderAndShoot()
    {
        Session s = new Session(1);
        PositionData[] spawners = s.Map.Team2Position;
        bool sawShot = false, sawTurn = false, sawMore = false;
        for (int frame = 0; frame < 900; frame++)
        {
            s.Run("wait 1");
            Tank[] enemies = Object.FindObjectsOfType<Tank>().Where(t => t.typeControl == Player.TypeControl.AI).ToArray();
            // Never more than four enemies are on the field at once.
            Assert.InRange(enemies.Length, 0, 4);
            sawMore |= enemies.Length >= 3;
            sawShot |= Shots().Length > 0;
            sawTurn |= enemies.Any(t => t.GetComponent<Mover>().CurrentDirect != Mover.Direct.MoveDown);
            // Each enemy's recorded spawn point is one of the map's spawners.
            Assert.All(enemies, t => Assert.Contains(t.currPosSpawn, spawners));
            foreach (PositionData spawner in spawners)
            {
                // Counts enemies within one cell of a spawner on both axes. At most one may be
                // there, and a spawner flagged as spawning must have one.
                int near = enemies.Count(t => Mathf.Abs(t.transform.position.x - spawner.Position.x) <= 1
                                           && Mathf.Abs(t.transform.position.y - spawner.Position.y) <= 1);
                Assert.InRange(near, 0, 1);
                Assert.True(near == 1 || !spawner.isSpawning);
            }
        }
        // Over the run there were three or more enemies at once, a shot, and some direction other
        // than MoveDown.
        Assert.True(sawMore && sawShot && sawTurn);
    }

    [Fact]
    public void RedEnemyTakesFourHitsChangingColourAndItsKillIsCounted()
    {
        Session s = new Session(1, enemies: false);
        s.Run("wait 150");
        // A red armour enemy at (10, 3) faces down toward the player at (10, 1), which fires
        // straight up at it.
        Tank enemy = s.Enemy(10, 3, Mover.Direct.IdleDown, Kind.ArmorTank, red: true);
        // Cells 8–9 of row 3 after each hit: a red tank starts with 4 health, turns YY, GG and WW,
        // and is gone from the row after the fourth hit.
        string[] rows = { "YY", "GG", "WW", ".." };
        foreach (string row in rows)
        {
            s.Run("fire", "wait 20");
            Assert.Equal(row, s.Row(3).Substring(8, 2));
        }
        Assert.Equal(1, s.Tanks.TotalTankDie);
        Assert.Equal(1, s.Tanks.KillsOf(Kind.ArmorTank));
        // One armour kill scores 400.
        Assert.Equal(400, s.Tanks.Score);
        Assert.Contains("enemy icons: 19", s.Screen());
        // The icon at index 19, the last of twenty, is the one hidden.
        Assert.False(Commands.Find<PanelInGame>().listEnemy.GetChild(19).gameObject.activeSelf);
        // The killed tank stays active for a while after its last hit and is gone within 30 more
        // steps.
        s.Run("wait 30");
        Assert.False(enemy.gameObject.activeSelf);
    }

    [Fact]
    public void PlayerHitLosesALifeAndComesBackUnlessShielded()
    {
        Session s = new Session(1, enemies: false);
        Tank enemy = s.Enemy(10, 4, Mover.Direct.IdleDown);
        // A shielded player that is hit plays ShieldHit and keeps all three lives.
        s.Player.IsShield = true;
        enemy.Fire();
        s.Run("wait 20");
        Assert.Contains("Lives: 3", s.Screen());
        Assert.Contains("sound: ShieldHit", s.Printed());
        s.Player.IsShield = false;
        enemy.Fire();
        s.Run("wait 20");
        Assert.Contains("Lives: 2", s.Screen());
        // Between death and return, no player tank has an enabled collider.
        Assert.Empty(Object.FindObjectsOfType<Tank>().Where(t => t.typeControl == Player.TypeControl.Player && t.GetComponent<BoxCollider2D>().enabled));
        s.Run("wait 60");
        Assert.Equal(new Vector3(10, 1), s.Player.transform.position);
        // With one life left, the next hit ends the game.
        Player.LifeOfPlayer = 1;
        enemy.Fire();
        s.Run("wait 20");
        Assert.Contains("imgGameOver: GAME OVER", s.Screen());
    }

    [Fact]
    public void ItemsTakenByThePlayerDoTheirWork()
    {
        Session s = new Session(1, enemies: false);
        Tank enemy = s.Enemy(20, 6, Mover.Direct.IdleDown, frozen: false);
        // Drops an item of the given type from the pool right on the player and waits one step for
        // the pickup.
        void Take(Item.ItemType type)
        {
            Commands.Find<PoolsManager>().ItemPool.Obtain().GetComponent<Item>().Show(type, s.Player.transform.position);
            s.Run("wait 1");
        }
        Take(Item.ItemType.Shovel);
        // The shovel turns cell (11, 3) into STONE_USELESS.
        Assert.Equal(Map.CellMapType.STONE_USELESS, s.Map.GetCellMapType(new Vector2(11, 3)));
        Take(Item.ItemType.Helmet);
        Take(Item.ItemType.Clock);
        Take(Item.ItemType.Tank);
        // Helmet shields the player, clock freezes the moving enemy, and tank raises lives from 3
        // to 4. No item remains after pickup.
        Assert.True(s.Player.IsShield && enemy.GetComponent<Mover>().IsFreeze);
        Assert.Contains("Lives: 4", s.Screen());
        Assert.Empty(Object.FindObjectsOfType<Item>());
        Take(Item.ItemType.Star);
        // One star raises Normal to Fast, whose speed of 8 matches level 1 in the InitInfo table.
        Assert.Equal(Kind.FastTank, s.Player.currTankLevel);
        Assert.Equal(8f, s.Player.GetComponent<Mover>().Speed);
        Take(Item.ItemType.Star);
        Take(Item.ItemType.Star);
        Take(Item.ItemType.Star);
        Assert.Equal(Kind.ArmorTank, s.Player.currTankLevel);
        s.Run("fire", "wait 30", "fire", "wait 30", "fire", "wait 60");
        // Four stars give level 3, where Team1 fires STONE bullets, so three shots clear the stone
        // at (9, 8).
        Assert.Equal(Map.CellMapType.ROAD, s.Map.GetCellMapType(new Vector2(9, 8))); // stone shot
        s.Run("wait 500");
        // After 500 more steps both the shield and the freeze have run out.
        Assert.False(s.Player.IsShield || enemy.GetComponent<Mover>().IsFreeze);
    }

    [Fact]
    public void AShotOnTheBaseDestroysItAndLosesTheStage()
    {
        Session s = new Session(1, enemies: false);
        s.Run("stick 0 1 60", "wait 20");
        // The enemy at (8, 1) faces right along the base row, which the player has left by moving
        // up.
        Tank enemy = s.Enemy(8, 1, Mover.Direct.IdleRight);
        for (int shot = 0; shot < 3; shot++)
        {
            enemy.Fire();
            s.Run("wait 20");
        }
        // After three shots the base row reads .XX#, and the game is lost with a base-death and a
        // game-over sound.
        Assert.Equal(".XX#", s.Row(1).Substring(10, 4));
        string printed = s.Printed();
        Assert.Contains("sound: BossDie", printed);
        Assert.Contains("sound: GameOver", printed);
        Assert.Contains("imgGameOver: GAME OVER", s.Screen());
        s.Run("wait 240");
        string end = s.Screen();
        Assert.Contains("btnReplay: Replay", end);
        // A lost stage offers Replay and no Next.
        Assert.DoesNotContain("btnNext", end);
    }

    [Fact]
    public void TheTwentiethKillWinsTheStage()
    {
        Session s = new Session();
        // Set before the stage starts, so enemies come quickly enough to reach twenty within the
        // 600-frame limit.
        s.Tanks.timeSpawnEnemy = 0.1f;
        s.Run("tap PanelMenu.OnNewGame", "tap PanelSelectMap.OnSelectMap 1");
        for (int frame = 0; frame < 600 && s.Tanks.TotalTankDie < TankManager.TOTAL_ENEMY; frame++)
        {
            s.Run("wait 1");
            foreach (Tank enemy in Object.FindObjectsOfType<Tank>())
            {
                // Tanks already at zero health stay active for a while after the kill and are
                // skipped here.
                if (enemy.typeControl == Player.TypeControl.AI && enemy.Health > 0)
                {
                    enemy.DiscountHealth(enemy.Health);
                }
            }
        }
        Assert.Equal(TankManager.TOTAL_ENEMY, s.Tanks.TotalTankDie);
        // The twentieth kill ends the stage, and the end screen then offers Next.
        Assert.Equal(GameState.States.GameOver, GameState.Instance.State);
        s.Run("wait 240");
        Assert.Contains("btnNext: Next", s.Screen());
    }

    [Fact]
    public void InitInfoTakesThePlayersSideFromTheLevelAndEnemiesHealthFromColour()
    {
        Session s = new Session(1, enemies: false);
        // Reuses the player's own component and initialises it again for each combination.
        Player tank = s.Player;
        // Each level row holds speed, bullet speed and fire speed. Level 2, for example, gives 6,
        // 20 and 0.3.
        float[,] levels = { { 4, 11, .5f }, { 8, 15, .5f }, { 6, 20, .3f }, { 6, 15, .3f } };
        for (int level = 0; level < 4; level++)
        {
            foreach (TankManager.Team team in new[] { TankManager.Team.Team1, TankManager.Team.Team2 })
            {
                foreach (HP colour in new[] { HP.TankW, HP.TankR })
                {
                    tank.InitInfo(Player.TypeControl.AI, colour, team, (Kind)level, false);
                    Assert.Equal(new[] { levels[level, 0], levels[level, 1], levels[level, 2] },
                        new[] { tank.Speed, tank.BulletSpeed, tank.FireSpeed });
                    // Only Team1 at level 3 fires STONE bullets. Every other combination fires
                    // BRICK.
                    bool stone = team == TankManager.Team.Team1 && level == 3;
                    Assert.Equal(stone ? Bullet.TypeBullet.STONE : Bullet.TypeBullet.BRICK, tank.TypeBullet);
                    // Only red Team2 tanks get 4 health. Every other combination here gets 1.
                    Assert.Equal(team == TankManager.Team.Team2 && colour == HP.TankR ? 4 : 1, tank.Health);
                    Assert.Equal("Remote", tank.tag);
                }
            }
        }
    }

    [Fact]
    public void AHitOnACarrierDropsItsItemButAShieldKeepsIt()
    {
        Session s = new Session(1, enemies: false);
        // A red armour carrier at (6, 6) shows as II on row 6.
        Tank carrier = s.Enemy(6, 6, Mover.Direct.IdleDown, Kind.ArmorTank, red: true, item: true);
        Assert.Contains("II", s.Row(6));
        s.Printed();
        carrier.IsShield = true;
        // A shielded hit leaves health at 4, keeps the item and drops nothing.
        carrier.DiscountHealth(1);
        Assert.True(carrier.HaveItem && carrier.Health == 4);
        Assert.Empty(Object.FindObjectsOfType<Item>());
        carrier.IsShield = false;
        // An unshielded hit plays ShieldHit and then ShowItem. The carrier loses its item, turns
        // TankY, and the item appears at its position.
        carrier.DiscountHealth(1);
        Assert.Equal("sound: ShieldHit\nsound: ShowItem\n", s.Printed());
        Assert.False(carrier.HaveItem);
        Assert.Equal(HP.TankY, carrier.currTankType);
        Item item = Assert.Single(Object.FindObjectsOfType<Item>());
        Assert.Equal(carrier.transform.position, item.transform.position);
    }

    [Fact]
    public void AnEnemyHemmedInOnEverySideWaitsUntilAWayOpens()
    {
        Session s = new Session(1, enemies: false);
        // A moving enemy at (8, 6) is boxed in by frozen enemies two cells away on each side.
        Tank enemy = s.Enemy(8, 6, Mover.Direct.IdleDown, frozen: false);
        Tank left = s.Enemy(6, 6, Mover.Direct.IdleDown);
        s.Enemy(10, 6, Mover.Direct.IdleDown);
        s.Enemy(8, 8, Mover.Direct.IdleDown);
        s.Enemy(8, 4, Mover.Direct.IdleDown);
        s.Run("wait 300");
        Assert.Equal(new Vector3(8, 6), enemy.transform.position);
        // Removing the left neighbour opens a way, and the enemy then moves left.
        left.gameObject.SetActive(false);
        s.Run("wait 300");
        Assert.True(enemy.transform.position.x < 8);
    }
}
