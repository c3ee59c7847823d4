/*
 * Holds the level grid as integer codes indexed [x, y], draws it from pooled cell objects, answers
 * movement queries and runs the timed wall around the phoenix base. InitMap must run after Awake
 * has found the PoolsManager; it stores the grid, draws every cell and records which cells belong
 * to the wall. GetCellMapType and ConvertCellTypeToInt translate between stored codes and
 * CellMapType, and CheckMove and ChangeCellType read and write the grid through them.
 * ConstructForPhoenix turns the recorded wall cells to stone, makes them blink after ten seconds,
 * and at thirteen seconds writes them back into the grid as brick.
 */
using UnityEngine;
using System.Collections.Generic;

public class Map : MonoBehaviour
{
    /// <summary>
    /// Cell kinds used for drawing and movement; their numeric values are not the codes kept in the
    /// grid.
    /// </summary>
    public enum CellMapType
    {
        ROAD = 0,
        ROAD1 = 1,
        HIDE = 2,
        BRICK = 3,
        BRICK_UP = 4,
        BRICK_DOWN = 5,
        BRICK_RIGHT = 6,
        BRICK_LEFT = 7,
        STONE = 8,
        WATER_CAN_MOVE = 9,
		WATER_CANT_MOVE = 10,
        MUD = 11,
        PHOENIX = 12,
        BRICK_UP_USELESS = 13,
        BRICK_DOWN_USELESS = 14,
        BRICK_RIGHT_USELESS = 15,
        BRICK_LEFT_USELESS = 16,
        BRICK_USELESS = 17,
        STONE_USELESS = 18,
    }

    /// <summary>
    /// Codes actually stored in map, which differ from the enum values: stored 9 is BRICK, whose
    /// enum value is 3. Always translate through GetCellMapType and ConvertCellTypeToInt rather
    /// than casting; PHOENIX has no stored code.
    /// </summary>
    private const int ROAD = 0;
    private const int ROAD_USELESS = -1;
    private const int BRICK = 9;
    private const int HIDE = 4;
    private const int STONE = 6;
    private const int WATER_CAN_MOVE = 7;
    private const int WATER_CANT_MOVE = 8;
    private const int MUD = 5;
    private const int BRICK_UP = 3;
    private const int BRICK_DOWN = 10;
    private const int BRICK_RIGHT = 2;
    private const int BRICK_LEFT = 1;
    private const int BRICK_UP_USELESS = 13;
    private const int BRICK_DOWN_USELESS = 15;
    private const int BRICK_RIGHT_USELESS = 12;
    private const int BRICK_LEFT_USELESS = 11;
    private const int BRICK_USELESS = 14;
    private const int STONE_USELESS = 16;

    /// <summary>
    /// The array passed to InitMap, shared with its caller and returned by Data, so ChangeCellType
    /// writes are seen by both; y grows upward, as MoveUp adds to y.
    /// </summary>
    private int[,] map;
    private int width, height;

    private PositionData[] team1Pos;
    private PositionData[] team2Pos;
    private PositionData phoenixPos;
    private PoolsManager poolsManager;
    /// <summary>
    /// Instantiated once on each InitMap call.
    /// </summary>
    public GameObject PhoenixObject;

    /// <summary>
    /// Returns the live grid array itself, not a copy.
    /// </summary>
    public int[,] Data
    {
        get
        {
            return map;
        }
    }

    /// <summary>
    /// The arrays given to InitMap; null until it runs.
    /// </summary>
    public PositionData[] Team1Position
    {
        get
        {
            return team1Pos;
        }
    }


    /// <summary>
    /// CheckOutSpawner clears isSpawning on entries of this same array.
    /// </summary>
    public PositionData[] Team2Position
    {
        get
        {
            return team2Pos;
        }
    }

    /// <summary>
    /// Pooled cell objects that were BRICK_USELESS or STONE_USELESS when InitMap ran; the wall
    /// routines rewrite only these cells.
    /// </summary>
    private List<GameObject> brickUseless = new List<GameObject>();

	// Use this for initialization
    void Awake()
    {
        // Looked up once; if no PoolsManager exists this is null and InitMap fails when it asks
        // for a pooled cell.
        poolsManager = FindObjectOfType<PoolsManager>();
    }

	public void InitMap(int[,] data, int width, int height, PositionData[] team1Pos,
        PositionData[] team2Pos, PositionData phoenixPos)
    {
        this.map = data;
        this.width = width;
        this.height = height;
        Vector2 pos = Vector2.zero;
        // Clearing first means a repeated InitMap records only the new grid's wall cells.
        brickUseless.Clear();
        // Rows are drawn from the top row (height - 1) down to 0, each left to right; pos is
        // (column, row), matching map[x, y].
        for (int i = height - 1; i >= 0; i--)
        {
            for (int j = 0; j < width; j++)
            {
                pos.Set(j, i);
                GameObject o = poolsManager.CellMapPool.Obtain();
                CellMapType type = GetCellMapType(pos);
                o.GetComponent<CellMap>().ShowCell(type, this, pos, false);
                if (type == CellMapType.BRICK_USELESS || type == CellMapType.STONE_USELESS)
                {
                    brickUseless.Add(o);
                }
            }
        }
        this.team1Pos = team1Pos;
        this.team2Pos = team2Pos;
        this.phoenixPos = phoenixPos;
        // The base object is placed one cell right and one cell down from phoenixPos.
        Instantiate(PhoenixObject, phoenixPos.Position + new Vector2(1, -1), Quaternion.identity);
    }

    /// <summary>
    /// Any code not listed falls through the switch and comes back as ROAD; stored codes 7 and 8
    /// both come back as WATER_CANT_MOVE.
    /// </summary>
    public CellMapType GetCellMapType(Vector2 pos)
    {
        // map is indexed [x, y]; a position outside 0..width-1 or 0..height-1 throws
        // IndexOutOfRangeException, so callers must keep positions inside the grid.
        int type = map[(int)pos.x, (int)pos.y];
        CellMapType cellType = CellMapType.ROAD;
        switch (type)
        {
            case ROAD:
                cellType = CellMapType.ROAD;
                break;
            case ROAD_USELESS:
                cellType = CellMapType.ROAD1;
                break;
            case HIDE:
                cellType = CellMapType.HIDE;
                break;
            case BRICK:
                cellType = CellMapType.BRICK;
                break;
            case STONE:
                cellType = CellMapType.STONE;
				break;
			case WATER_CAN_MOVE:
				cellType = CellMapType.WATER_CANT_MOVE;
				break;
			case WATER_CANT_MOVE:
				cellType = CellMapType.WATER_CANT_MOVE;
				break;
            case MUD:
                cellType = CellMapType.MUD;
                break;
            case BRICK_UP:
                cellType = CellMapType.BRICK_UP;
                break;
            case BRICK_DOWN:
                cellType = CellMapType.BRICK_DOWN;
                break;
            case BRICK_RIGHT:
                cellType = CellMapType.BRICK_RIGHT;
                break;
            case BRICK_LEFT:
                cellType = CellMapType.BRICK_LEFT;
                break;
            case BRICK_DOWN_USELESS:
                cellType = CellMapType.BRICK_DOWN_USELESS;
                break;
            case BRICK_LEFT_USELESS:
                cellType = CellMapType.BRICK_LEFT_USELESS;
                break;
            case BRICK_RIGHT_USELESS:
                cellType = CellMapType.BRICK_RIGHT_USELESS;
                break;
            case BRICK_UP_USELESS:
                cellType = CellMapType.BRICK_UP_USELESS;
                break;
            case BRICK_USELESS:
                cellType = CellMapType.BRICK_USELESS;
                break;
            case STONE_USELESS:
                cellType = CellMapType.STONE_USELESS;
                break;
        }
        return cellType;
    }

    /// <summary>
    /// xay tuong vay quanh Phoenix
    /// </summary>
    public void ConstructForPhoenix()
    {
        // Cancelling first restarts the timeline if this is called while an earlier wall sequence
        // is still pending.
        CancelInvoke("WarningWallUseless");
        CancelInvoke("StopWarningWallUseless");
        CreateWallUseless(true);
        // From 10 s after the call WarningWallUseless runs every 0.5 s, and the Invoke at 13 s
        // stops it, so the blinking lasts about three seconds.
        InvokeRepeating("WarningWallUseless", 10f, 0.5f);
        Invoke("StopWarningWallUseless", 13f);
    }

    /// <summary>
    /// co enemy ra khoi spawner
    /// </summary>
    public void CheckOutSpawner(Vector2 pos)
    {
        // Only the first entry whose Position equals pos is cleared, using Unity's Vector2
        // equality with its tiny tolerance; with no match every entry stays as it was.
        for (int i = 0; i < team2Pos.Length; i++)
        {
            if (team2Pos[i].Position == pos)
            {
                team2Pos[i].isSpawning = false;
                break;
            }
        }
    }

    /// <summary>
    /// chuyen doi tu CellMapType thành giá tri int để lưu vào data
    /// </summary>
    int ConvertCellTypeToInt(CellMapType cellType)
    {
        // A CellMapType with no stored code, such as PHOENIX, falls back to 0, the ROAD code.
        int data = 0;
        switch (cellType)
        {
            case CellMapType.ROAD:
                data = ROAD;
                break;
            case CellMapType.ROAD1:
                data = ROAD_USELESS;
                break;
            case CellMapType.HIDE:
                data = HIDE;
                break;
            case CellMapType.BRICK:
                data = BRICK;
                break;
            case CellMapType.STONE:
                data = STONE;
                break;
            case CellMapType.WATER_CAN_MOVE:
                data = WATER_CAN_MOVE;
                break;
            case CellMapType.WATER_CANT_MOVE:
                data = WATER_CANT_MOVE;
                break;
            case CellMapType.MUD:
                data = MUD;
                break;
            case CellMapType.BRICK_UP:
                data = BRICK_UP;
                break;
            case CellMapType.BRICK_DOWN:
                data = BRICK_DOWN;
                break;
            case CellMapType.BRICK_RIGHT:
                data = BRICK_RIGHT;
                break;
            case CellMapType.BRICK_LEFT:
                data = BRICK_LEFT;
                break;
            case CellMapType.BRICK_DOWN_USELESS:
                data = BRICK_DOWN_USELESS;
                break;
            case CellMapType.BRICK_LEFT_USELESS:
                data = BRICK_LEFT_USELESS;
                break;
            case CellMapType.BRICK_RIGHT_USELESS:
                data = BRICK_RIGHT_USELESS;
                break;
            case CellMapType.BRICK_UP_USELESS:
                data = BRICK_UP_USELESS;
                break;
            case CellMapType.BRICK_USELESS:
                data = BRICK_USELESS;
                break;
            case CellMapType.STONE_USELESS:
                data = STONE_USELESS;
                break;
        }
        return data;
    }

    /// <summary>
    /// kiem tra xem vi tri current (currPos) co the di dc theo huong hien tai ko 
    /// neu co return true , neu ko return false
    /// </summary>
    public bool CheckMove(Mover.Direct direct, Vector2 currPos, out bool isMud)
    {
        isMud = false;
        CellMapType cellType1 = CellMapType.ROAD;
        CellMapType cellType2 = CellMapType.ROAD;

        bool canMove = true;
        Vector2 pos1 = Vector2.zero;
        Vector2 pos2 = Vector2.zero;
        // The mover covers columns x-1..x and rows y..y+1, so each direction reads the two cells
        // just beyond that block: from (5, 5) moving left reads (3, 5) and (3, 6). A direction not
        // listed leaves both positions at (0, 0).
        switch (direct)
        {
            case Mover.Direct.MoveUp:
                // The edge tests keep both checked cells inside the grid. With height 20, moving up
                // is refused from y 17 upward, so the highest row read is 18 + 1 = 19.
                if (currPos.y >= this.height - 3)
                {
                    return false;
                }
                pos1 = new Vector2(currPos.x, currPos.y + 2);
                pos2 = new Vector2(currPos.x - 1, currPos.y + 2);
                break;
            case Mover.Direct.MoveDown:
                // Refused from y 1 or lower, so the lowest row read is 2 - 1 = 1.
                if (currPos.y <= 1)
                {
                    return false;
                }
                pos1 = new Vector2(currPos.x, currPos.y - 1);
                pos2 = new Vector2(currPos.x - 1, currPos.y - 1);
                break;
            case Mover.Direct.MoveRight:
                // With width 20, x 18 and above is refused, so the furthest column read is 17 + 1
                // = 18.
                if (currPos.x >= this.width - 2)
                {
                    return false;
                }
                pos1 = new Vector2(currPos.x + 1, currPos.y);
                pos2 = new Vector2(currPos.x + 1, currPos.y + 1);
                break;
            case Mover.Direct.MoveLeft:
                // Refused from x 2 or lower, so the lowest column read is 3 - 2 = 1.
                if (currPos.x <= 2)
                {
                    return false;
                }
                pos1 = new Vector2(currPos.x - 2, currPos.y);
                pos2 = new Vector2(currPos.x - 2, currPos.y + 1);
                break;
        }
        // isMud is set from these two cells even when a blocking cell then refuses the move; the
        // edge returns above leave it false.
        cellType1 = GetCellMapType(pos1);
        cellType2 = GetCellMapType(pos2);
        if (cellType1 == CellMapType.MUD || cellType2 == CellMapType.MUD)
        {
            isMud = true;
        }
        else
        {
            isMud = false;
        }
        bool b1 = IsCanMove(cellType1);
        bool b2 = IsCanMove(cellType2);
        // Both cells must be passable; one blocking cell stops the move.
        if (b1 && b2)
        {
            canMove = true;
        }
        else
        {
            canMove = false;
        }
        return canMove;
    }

    /// <summary>
    /// Only the grid code changes; the drawn cell keeps its look until ShowCell is called for it.
    /// </summary>
    public void ChangeCellType(Vector2 pos, CellMapType cellType)
    {
        map[(int)pos.x, (int)pos.y] = ConvertCellTypeToInt(cellType);
    }

    /// <summary>
    /// BRICK_USELESS and STONE_USELESS block movement, but the directional brick kinds do not.
    /// </summary>
    bool IsCanMove(CellMapType mapType)
    {
        // ROAD, ROAD1, HIDE, MUD, PHOENIX and the directional bricks all fall through to true.
        if (mapType == CellMapType.BRICK || mapType == CellMapType.STONE ||
            mapType == CellMapType.WATER_CANT_MOVE || mapType == CellMapType.WATER_CAN_MOVE ||
            mapType == CellMapType.BRICK_USELESS || mapType == CellMapType.STONE_USELESS)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// tao tuong xung quanh phoenix
    /// </summary>
    /// <param name="isStone">True for a stone wall, false for a brick wall</param>
    void CreateWallUseless(bool isStone)
    {
        // Each recorded cell gets both its grid code and its drawn look changed, so movement
        // checks and visuals agree; an empty list does nothing.
        if (brickUseless != null && brickUseless.Count > 0)
        {
            for (int i = 0; i < brickUseless.Count; i++)
            {
                if (isStone)
                {
                    // Each wall cell is found through its pooled object's world position, which
                    // ShowCell centred by (+0.5, -0.5); undoing that, as CellMap.DestroyCell does,
                    // gives back the grid cell.
                    ChangeCellType(brickUseless[i].transform.position + new Vector3(-.5f, .5f, 0), CellMapType.STONE_USELESS);
                    brickUseless[i].GetComponent<CellMap>().ShowCell(CellMapType.STONE_USELESS, this, brickUseless[i].transform.position, true);
                }
                else
                {
                    ChangeCellType(brickUseless[i].transform.position + new Vector3(-.5f, .5f, 0), CellMapType.BRICK_USELESS);
                    brickUseless[i].GetComponent<CellMap>().ShowCell(CellMapType.BRICK_USELESS, this, brickUseless[i].transform.position, true);
                }
            }
        }
    }

    /// <summary>
    /// Starts false, so the first WarningWallUseless call draws stone, which the wall already
    /// shows, and the next draws brick; calls then alternate.
    /// </summary>
    private bool isWarning;

    /// <summary>
    /// Changes only the drawn look: the grid keeps STONE_USELESS during the blinking, so the wall
    /// blocks movement throughout.
    /// </summary>
    void WarningWallUseless()
    {
        if (isWarning)
        {
            isWarning = false;
            for (int i = 0; i < brickUseless.Count; i++)
            {
                brickUseless[i].GetComponent<CellMap>().ShowCell(CellMapType.BRICK_USELESS,
                    this, brickUseless[i].transform.position, true);
            }
        }
        else
        {
            isWarning = true;
            for (int i = 0; i < brickUseless.Count; i++)
            {
                brickUseless[i].GetComponent<CellMap>().ShowCell(CellMapType.STONE_USELESS,
                    this, brickUseless[i].transform.position, true);
            }
        }
    }
    /// <summary>
    /// Without the cancel the blink would keep repeating every 0.5 s; the wall is then written into
    /// the grid as BRICK_USELESS and drawn as brick.
    /// </summary>
    void StopWarningWallUseless()
    {
        CancelInvoke("WarningWallUseless");
        CreateWallUseless(false);
    }
}
