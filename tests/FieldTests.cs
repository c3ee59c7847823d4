/*
 * Drives stage 1 through a Session and checks the field: joystick moves, shots against brick,
 * stone and the border, the shovel wall on the base's ring, and the Map rules under them. Scripted
 * tests pass command strings to Session.Run, then compare exact positions, text from Row, cell
 * types or printed output. The rest call Map and CellMap directly, writing Data or hitting single
 * cells with DestroyCell.
 */
using UnityEngine;
using Xunit;
using CellType = Map.CellMapType;

/// <summary>
/// The field: driving, shooting walls, the base wall and the map rules they rest on.
/// Stage 1 has the player at (10, 1), brick at cells 9-10 of row 5, stone above at row 8, mud at
/// cells 7-8 and water at cell 4 of rows 1-2, and the base's ring from cell 11 to 14, with stone
/// above it and on its right.
/// </summary>
public class FieldTests
{
    /// <summary>
    /// Assert.Equal compares Vector3 by its exact Equals, not its tolerant ==, so positions must
    /// land exactly on these values.
    /// </summary>
    private static Vector3 At(float x, float y)
    {
        return new Vector3(x, y);
    }

    [Fact]
    public void JoystickDrivesCellByCellAndIsStopped()
    {
        Session s = new Session(1, enemies: false);
        Tank player = s.Player;
        // Even the push given 1 rather than 60 ends exactly on the next cell, so the tank moves
        // whole cells.
        s.Run("stick 0 1 1", "wait 20");
        Assert.Equal(At(10, 2), player.transform.position);
        s.Run("stick 0 1 60", "wait 20");
        Assert.Equal(At(10, 3), player.transform.position); // brick ahead
        s.Run("stick 1 0 30", "wait 20");
        Assert.Equal(At(10, 3), player.transform.position); // the base's ring
        Assert.Equal(">>", s.Row(3).Substring(8, 2));
        s.Run("stick 0 -1 60", "wait 20");
        Assert.Equal(At(10, 1), player.transform.position); // the edge
        s.Run("stick -1 0 1", "wait 20");
        // The wait of 20 that finished a road cell above leaves this mud cell unfinished; 15 more
        // reach (9, 1).
        Assert.InRange(player.transform.position.x, 9.1f, 9.9f); // half speed on mud
        s.Run("wait 15");
        Assert.Equal(At(9, 1), player.transform.position);
        s.Run("stick -1 0 120", "wait 20");
        Assert.Equal(At(6, 1), player.transform.position); // water
        s.Enemy(6, 4, Mover.Direct.IdleDown);
        s.Run("stick 0 1 60", "wait 20");
        Assert.Equal(At(6, 2), player.transform.position); // another tank
        s.Run("stick 1 0 1", "wait 40");
        Assert.Equal(At(7, 2), player.transform.position); // turning away from it
    }

    [Fact]
    public void ShotsHalveThenClearBrickAndStopAtStoneAndBorder()
    {
        Session s = new Session(1, enemies: false);
        // After one shot (9, 5) still reads BRICK though the row text changes; after the second,
        // (10, 5) reads ROAD.
        s.Run("fire", "wait 30");
        Assert.Equal("..##....--......##..##..", s.Row(5));
        Assert.Equal(CellType.BRICK, s.Map.GetCellMapType(new Vector2(9, 5)));
        s.Run("fire", "wait 30");
        Assert.Equal("..##............##..##..", s.Row(5));
        Assert.Equal(CellType.ROAD, s.Map.GetCellMapType(new Vector2(10, 5)));
        // With the brick gone the third shot reaches the stone of row 8, which must stay as it
        // was.
        s.Run("fire", "wait 60");
        Assert.Equal("..##....@@......~~~~....", s.Row(8));
        Assert.True(s.Player.canFire);
        s.Run("stick 0 -1 1", "wait 5");
        // Reads off the output so far, so the next Printed holds only the downward shot's.
        s.Printed();
        s.Run("fire", "wait 30");
        // The border answers like stone, and the shot must leave no Bullet and let the player fire
        // again.
        Assert.Equal("sound: StoneHit\n", s.Printed());
        Assert.True(s.Player.canFire);
        Assert.Empty(Object.FindObjectsOfType<Bullet>());
    }

    [Fact]
    public void ShovelWallIsStoneOnTheRingThenBrickAfterThirteenSeconds()
    {
        Session s = new Session(1, enemies: false);
        int[,] before = (int[,])s.Map.Data.Clone();
        s.Map.ConstructForPhoenix();
        int[,] stone = (int[,])s.Map.Data.Clone();
        // The wall must still be stone after 660 waits and back to the saved cells 130 later, so
        // its return falls between those two counts.
        s.Run("wait 660");
        Assert.Equal(stone, s.Map.Data);
        s.Run("wait 130");
        Assert.Equal(before, s.Map.Data);
        // Every cell stored as 14, which reads as BRICK_USELESS, must become 16, STONE_USELESS,
        // and no other cell may change.
        for (int x = 0; x < 26; x++)
        {
            for (int y = 0; y < 26; y++)
            {
                Assert.Equal(before[x, y] == 14 ? 16 : before[x, y], stone[x, y]);
            }
        }
    }

    [Fact]
    public void CheckMoveKeepsTanksInsideAndReadsBothLeadingCells()
    {
        Map map = new Session(1, enemies: false).Map;
        bool isMud;
        // These pairs bound the field: going up a tank reaches y 23 but not 24, it never goes
        // below y 1, and sideways it stays between x 2 and 24.
        Assert.False(map.CheckMove(Mover.Direct.MoveUp, new Vector2(5, 23), out isMud));
        Assert.True(map.CheckMove(Mover.Direct.MoveUp, new Vector2(5, 22), out isMud));
        Assert.False(map.CheckMove(Mover.Direct.MoveDown, new Vector2(5, 1), out isMud));
        Assert.False(map.CheckMove(Mover.Direct.MoveLeft, new Vector2(2, 11), out isMud));
        Assert.True(map.CheckMove(Mover.Direct.MoveLeft, new Vector2(3, 11), out isMud));
        Assert.False(map.CheckMove(Mover.Direct.MoveRight, new Vector2(24, 11), out isMud));
        Assert.True(map.CheckMove(Mover.Direct.MoveRight, new Vector2(23, 11), out isMud));
        // A blocking cell at (11, 7) refuses moves up from x 11 and 12 but not 13, so a tank at x
        // reads cells x - 1 and x ahead.
        foreach (CellType type in new[] { CellType.BRICK, CellType.STONE, CellType.WATER_CAN_MOVE,
                                          CellType.WATER_CANT_MOVE, CellType.BRICK_USELESS, CellType.STONE_USELESS })
        {
            map.ChangeCellType(new Vector2(11, 7), type);
            Assert.False(map.CheckMove(Mover.Direct.MoveUp, new Vector2(12, 5), out isMud));
            Assert.False(map.CheckMove(Mover.Direct.MoveUp, new Vector2(11, 5), out isMud));
            Assert.True(map.CheckMove(Mover.Direct.MoveUp, new Vector2(13, 5), out isMud));
        }
        foreach (CellType type in new[] { CellType.HIDE, CellType.BRICK_UP, CellType.MUD })
        {
            map.ChangeCellType(new Vector2(11, 7), type);
            Assert.True(map.CheckMove(Mover.Direct.MoveUp, new Vector2(12, 5), out isMud));
            Assert.Equal(type == CellType.MUD, isMud);
        }
    }

    [Fact]
    public void StoredCodesReadAsTheirCellTypes()
    {
        Map map = new Session(1, enemies: false).Map;
        CellType[] byCode = { CellType.ROAD, CellType.BRICK_LEFT, CellType.BRICK_RIGHT, CellType.BRICK_UP,
            CellType.HIDE, CellType.MUD, CellType.STONE, CellType.WATER_CANT_MOVE, CellType.WATER_CANT_MOVE,
            CellType.BRICK, CellType.BRICK_DOWN, CellType.BRICK_LEFT_USELESS, CellType.BRICK_RIGHT_USELESS,
            CellType.BRICK_UP_USELESS, CellType.BRICK_USELESS, CellType.BRICK_DOWN_USELESS,
            CellType.STONE_USELESS, CellType.ROAD };
        // Code -1 reads as ROAD1, codes 7 and 8 both read as WATER_CANT_MOVE, and 17 reads as ROAD
        // like 0.
        for (int code = -1; code < byCode.Length; code++)
        {
            map.Data[3, 3] = code;
            Assert.Equal(code < 0 ? CellType.ROAD1 : byCode[code], map.GetCellMapType(new Vector2(3, 3)));
        }
        int[,] wide = new int[26, 20];
        wide[25, 19] = 9;
        // ClearMap comes first because Assert.Single needs exactly one CellMap: the one built from
        // code 9 at (25, 19), placed at (25.5, 18.5), the same x + 0.5, y - 0.5 offset the Cell
        // helper uses.
        Commands.Find<MapManager>().ClearMap();
        map.InitMap(wide, 26, 20, map.Team1Position, map.Team2Position, new PositionData(new Vector2(12, 2)));
        Assert.Equal(At(25.5f, 18.5f), Assert.Single(Object.FindObjectsOfType<CellMap>()).transform.position);
    }

    [Fact]
    public void BrickShotsBreakByDirectionInTwoHitsAndStoneShotsClearAtOnce()
    {
        Session s = new Session(1, enemies: false);
        CellMap[] cells = Object.FindObjectsOfType<CellMap>();
        CellMap Cell(int x, int y)
        {
            // Matches by Vector3's == with its 1e-5 tolerance; Array.Find gives null when no cell
            // sits there.
            return System.Array.Find(cells, c => c.transform.position == new Vector3(x + .5f, y - .5f));
        }
        // One brick shot each, from a different side, changes three brick cells in the row text,
        // while the stone at (9, 8) must not change under a brick shot.
        Cell(9, 5).DestroyCell(Bullet.TypeBullet.BRICK, Mover.Direct.MoveRight);
        Cell(10, 5).DestroyCell(Bullet.TypeBullet.BRICK, Mover.Direct.MoveDown);
        Cell(11, 3).DestroyCell(Bullet.TypeBullet.BRICK, Mover.Direct.MoveLeft);
        Cell(9, 8).DestroyCell(Bullet.TypeBullet.BRICK, Mover.Direct.MoveUp);
        Assert.Equal("..##....]_......##..##..", s.Row(5));
        Assert.Equal("..##......[###@.....##..", s.Row(3));
        Assert.Equal("..##....@@......~~~~....", s.Row(8));
        // A second brick shot clears (9, 5), one stone shot clears the stone at (9, 8), and (10,
        // 5), hit once, still reads BRICK.
        Cell(9, 5).DestroyCell(Bullet.TypeBullet.BRICK, Mover.Direct.MoveUp);
        Cell(11, 3).DestroyCell(Bullet.TypeBullet.BRICK, Mover.Direct.MoveUp);
        Cell(9, 8).DestroyCell(Bullet.TypeBullet.STONE, Mover.Direct.MoveUp);
        Cell(12, 3).DestroyCell(Bullet.TypeBullet.STONE, Mover.Direct.MoveUp);
        Assert.Equal("..##....._......##..##..", s.Row(5));
        Assert.Equal("..##........##@.....##..", s.Row(3));
        Assert.Equal("..##.....@......~~~~....", s.Row(8));
        Assert.Equal(CellType.ROAD, s.Map.GetCellMapType(new Vector2(9, 5)));
        Assert.Equal(CellType.BRICK, s.Map.GetCellMapType(new Vector2(10, 5)));
        Assert.Equal(CellType.ROAD, s.Map.GetCellMapType(new Vector2(9, 8)));
        // With the shovel wall up, a stone shot no longer clears the ring.
        s.Map.ConstructForPhoenix();
        Cell(13, 3).DestroyCell(Bullet.TypeBullet.STONE, Mover.Direct.MoveUp);
        Assert.Equal(CellType.STONE_USELESS, s.Map.GetCellMapType(new Vector2(13, 3)));
    }
}
