/*
 * Represents one tile of the level grid. ShowCell sets the tile's type, sprite, draw order and
 * whether it has a collider. DestroyCell lets a shot cut a brick in half or clear the tile. When a
 * tile is cleared, it tells the Map to store ROAD at its grid position and deactivates itself.
 * CellType reduces the detailed type to STONE or BRICK for callers.
 */
using UnityEngine;

public class CellMap : MonoBehaviour 
{
	public Sprite[] spriteCell;
	private Map map;
	private Map.CellMapType cellMapType;
	/// <summary>
	/// Only STONE and STONE_USELESS report STONE. Every other type, including water, mud, hide and
	/// road, reports BRICK; Bullet uses this to choose the hit sound.
	/// </summary>
	public Map.CellMapType CellType
	{
		get
		{
			if(cellMapType == Map.CellMapType.STONE || cellMapType == Map.CellMapType.STONE_USELESS)
				return Map.CellMapType.STONE;
                
			return Map.CellMapType.BRICK;
		}
	}

	/// <summary>
	/// Unless isBuild is set, the object is placed 0.5 right and 0.5 down from the given grid
	/// position; with isBuild the position is left untouched. DestroyCell undoes the same shift
	/// when it reports back to the Map.
	/// </summary>
	public void ShowCell(Map.CellMapType typeCell, Map map, Vector2 position, bool isBuild)
	{
		this.cellMapType = typeCell;
		this.map = map;
		// The collider starts off and is switched on only for BRICK, STONE, BRICK_USELESS and
		// STONE_USELESS. Every other type gets none, the partial bricks included.
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		GetComponent<SpriteRenderer>().enabled = true;
		if(!isBuild)
			transform.position = position + new Vector2(.5f, -.5f);
		gameObject.SetActive(true);
        GetComponent<SpriteRenderer>().sortingOrder = 1;
        // spriteCell needs at least 10 entries: 0 full brick; 1 right, 2 down, 3 left and 4 up
        // half bricks; 5 stone, 6 hide, 7 mud, 8 and 9 water. Each USELESS type shares the sprite
        // of its plain type.
        switch (typeCell)
        {
            case Map.CellMapType.ROAD:
                // A road tile shows nothing and is deactivated right after being activated.
                GetComponent<SpriteRenderer>().enabled = false;
                gameObject.SetActive(false);
                break;
            case Map.CellMapType.HIDE:
                GetComponent<SpriteRenderer>().sprite = spriteCell[6];
                // Order 3 draws the hide tile above bullets, which use 2, and above other cells at
                // 1.
                GetComponent<SpriteRenderer>().sortingOrder = 3;
                break;
            case Map.CellMapType.BRICK:
                GetComponent<BoxCollider2D>().enabled = true;
                GetComponent<SpriteRenderer>().sprite = spriteCell[0];
                break;
            case Map.CellMapType.STONE:
                GetComponent<BoxCollider2D>().enabled = true;
                GetComponent<SpriteRenderer>().sprite = spriteCell[5];
                break;
            case Map.CellMapType.WATER_CAN_MOVE:
                GetComponent<SpriteRenderer>().sprite = spriteCell[9];
                break;
            case Map.CellMapType.WATER_CANT_MOVE:
                GetComponent<SpriteRenderer>().sprite = spriteCell[8];
                break;
            case Map.CellMapType.MUD:
                GetComponent<SpriteRenderer>().sprite = spriteCell[7];
                break;
            case Map.CellMapType.BRICK_UP:
                GetComponent<SpriteRenderer>().sprite = spriteCell[4];
                break;
            case Map.CellMapType.BRICK_DOWN:
                GetComponent<SpriteRenderer>().sprite = spriteCell[2];
                break;
            case Map.CellMapType.BRICK_RIGHT:
                GetComponent<SpriteRenderer>().sprite = spriteCell[1];
                break;
            case Map.CellMapType.BRICK_LEFT:
                GetComponent<SpriteRenderer>().sprite = spriteCell[3];
                break;
            case Map.CellMapType.BRICK_DOWN_USELESS:
                GetComponent<SpriteRenderer>().sprite = spriteCell[2];
                break;
            case Map.CellMapType.BRICK_LEFT_USELESS:
                GetComponent<SpriteRenderer>().sprite = spriteCell[3];
                break;
            case Map.CellMapType.BRICK_RIGHT_USELESS:
                GetComponent<SpriteRenderer>().sprite = spriteCell[1];
                break;
            case Map.CellMapType.BRICK_UP_USELESS:
                GetComponent<SpriteRenderer>().sprite = spriteCell[4];
                break;
            case Map.CellMapType.BRICK_USELESS:
                GetComponent<BoxCollider2D>().enabled = true;
                GetComponent<SpriteRenderer>().sprite = spriteCell[0];
                break;
            case Map.CellMapType.STONE_USELESS:
                GetComponent<BoxCollider2D>().enabled = true;
                GetComponent<SpriteRenderer>().sprite = spriteCell[5];
                break;
        }
	}

	/// <summary>
	/// A brick shot halves a full brick, keeping its USELESS flavor, and clears any half brick; it
	/// does nothing to stone. A stone shot clears stone and every kind of brick in one hit. It
	/// leaves STONE_USELESS, water, mud and hide as they are.
	/// </summary>
	public void DestroyCell(Bullet.TypeBullet typeBullet, Mover.Direct bulletDirect)
	{
		switch (typeBullet) 
		{
			case Bullet.TypeBullet.BRICK:
				if (cellMapType == Map.CellMapType.BRICK || cellMapType == Map.CellMapType.BRICK_USELESS)
				{
					switch (bulletDirect) 
					{
						// The half that remains depends on the shot's heading. For example, a
						// brick shot moving right turns BRICK into BRICK_LEFT and BRICK_USELESS
						// into BRICK_LEFT_USELESS. The sprite changes, but the collider stays
						// enabled.
						case Mover.Direct.MoveUp:
							GetComponent<SpriteRenderer>().sprite = spriteCell[4];
							if (cellMapType == Map.CellMapType.BRICK) cellMapType = Map.CellMapType.BRICK_UP;
							else cellMapType = Map.CellMapType.BRICK_UP_USELESS;
                                
							break;
						case Mover.Direct.MoveDown:
							GetComponent<SpriteRenderer>().sprite = spriteCell[2];
							if (cellMapType == Map.CellMapType.BRICK) cellMapType = Map.CellMapType.BRICK_DOWN;
							else cellMapType = Map.CellMapType.BRICK_DOWN_USELESS;
							break;
						case Mover.Direct.MoveRight:
							GetComponent<SpriteRenderer>().sprite = spriteCell[1];
							if (cellMapType == Map.CellMapType.BRICK) cellMapType = Map.CellMapType.BRICK_LEFT;
							else cellMapType = Map.CellMapType.BRICK_LEFT_USELESS;
							break;
						case Mover.Direct.MoveLeft:
							GetComponent<SpriteRenderer>().sprite = spriteCell[3];
							if (cellMapType == Map.CellMapType.BRICK) cellMapType = Map.CellMapType.BRICK_RIGHT;
							else cellMapType = Map.CellMapType.BRICK_RIGHT_USELESS;
							break;
						default:
							break;
					}
				}
					
				else if(cellMapType == Map.CellMapType.BRICK_LEFT || cellMapType == Map.CellMapType.BRICK_RIGHT || cellMapType == Map.CellMapType.BRICK_UP || cellMapType == Map.CellMapType.BRICK_DOWN ||
					cellMapType == Map.CellMapType.BRICK_DOWN_USELESS || cellMapType == Map.CellMapType.BRICK_LEFT_USELESS || cellMapType == Map.CellMapType.BRICK_RIGHT_USELESS || cellMapType == Map.CellMapType.BRICK_UP_USELESS)
				{
					// The (-0.5, 0.5) offset reverses ShowCell's (0.5, -0.5) placement shift to
					// recover the grid position passed to the Map.
					map.ChangeCellType(transform.position + new Vector3(-.5f,.5f,0), Map.CellMapType.ROAD);
					gameObject.SetActive(false);
				}
				break;
			case Bullet.TypeBullet.STONE:
				if(cellMapType == Map.CellMapType.STONE || cellMapType == Map.CellMapType.BRICK || cellMapType == Map.CellMapType.BRICK_USELESS ||
					cellMapType == Map.CellMapType.BRICK_LEFT || cellMapType == Map.CellMapType.BRICK_RIGHT || cellMapType == Map.CellMapType.BRICK_UP || cellMapType == Map.CellMapType.BRICK_DOWN ||
					cellMapType == Map.CellMapType.BRICK_DOWN_USELESS || cellMapType == Map.CellMapType.BRICK_LEFT_USELESS || cellMapType == Map.CellMapType.BRICK_RIGHT_USELESS || cellMapType == Map.CellMapType.BRICK_UP_USELESS)
				{
					map.ChangeCellType(transform.position + new Vector3(-.5f,.5f,0), Map.CellMapType.ROAD);
					gameObject.SetActive(false);
				}
				break;
			default:
				break;
		}

	}

}
