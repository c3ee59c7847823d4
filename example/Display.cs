using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The text stand-in for the screen. While PanelInGame is up: the field's playable cells, top row
/// first, one character a cell (its look's name, "." for road), with the tanks, shots, items and
/// the base over them, then the count of enemy icons shown. Then every active Text as "name: text".
/// Tanks: the player's by the way it faces (^ v &lt; &gt;), an enemy by colour (W G Y R), I while it
/// carries an item. Shots: o.
/// </summary>
public static class Display
{
    private const int SIZE = 24;

    public static string Show()
    {
        StringBuilder text = new StringBuilder();
        PanelInGame inGame = Object.FindObjectOfType<PanelInGame>();
        if (inGame != null)
        {
            char[,] field = new char[SIZE + 2, SIZE + 2];
            foreach (CellMap cell in Object.FindObjectsOfType<CellMap>())
            {
                SpriteRenderer look = cell.GetComponent<SpriteRenderer>();
                if (look.enabled && look.sprite != null)
                {
                    Put(field, cell.transform.position.x - 0.5f, cell.transform.position.y + 0.5f, 1, look.sprite.name[0]);
                }
            }
            foreach (Tank tank in Object.FindObjectsOfType<Tank>())
            {
                if (tank.GetComponent<BoxCollider2D>().enabled)
                {
                    char look = tank.typeControl == Player.TypeControl.Player
                        ? "^v<>"[(int)tank.GetComponent<Mover>().CurrentDirect]
                        : tank.HaveItem ? 'I' : "WGYR"[(int)tank.currTankType];
                    Put(field, tank.transform.position.x, tank.transform.position.y, 2, look);
                }
            }
            foreach (Bullet bullet in Object.FindObjectsOfType<Bullet>())
            {
                Put(field, Mathf.FloorToInt(bullet.transform.position.x), Mathf.FloorToInt(bullet.transform.position.y) + 1, 1, 'o');
            }
            foreach (Item item in Object.FindObjectsOfType<Item>())
            {
                Put(field, item.transform.position.x, item.transform.position.y, 2, item.GetComponent<SpriteRenderer>().sprite.name[0]);
            }
            foreach (GameObject phoenix in GameObject.FindGameObjectsWithTag("Phoenix"))
            {
                ToggleButton look = phoenix.GetComponent<ToggleButton>();
                char name = (look.Toggle ? look.onLook : look.offLook).GetComponent<SpriteRenderer>().sprite.name[0];
                Put(field, phoenix.transform.position.x, phoenix.transform.position.y, 2, name);
            }
            for (int y = SIZE; y >= 1; y--)
            {
                for (int x = 1; x <= SIZE; x++)
                {
                    text.Append(field[x, y] == '\0' ? '.' : field[x, y]);
                }
                text.AppendLine();
            }
            int icons = 0;
            foreach (Transform icon in inGame.listEnemy)
            {
                icons += icon.gameObject.activeSelf ? 1 : 0;
            }
            text.AppendLine("enemy icons: " + icons);
        }
        foreach (Text label in Object.FindObjectsOfType<Text>())
        {
            text.AppendLine(label.gameObject.name + ": " + label.text);
        }
        return text.ToString();
    }

    /// <summary>
    /// A 1-wide look at cell (x, y); a 2-wide one centred at (x, y) covers cells x-1..x, y..y+1,
    /// as a tank does.
    /// </summary>
    private static void Put(char[,] field, float x, float y, int width, char look)
    {
        int cellX = (int)System.Math.Round(x), cellY = (int)System.Math.Round(y);
        for (int i = 1 - width; i <= 0; i++)
        {
            for (int j = 0; j < width; j++)
            {
                if (cellX + i >= 1 && cellX + i <= SIZE && cellY + j >= 1 && cellY + j <= SIZE)
                {
                    field[cellX + i, cellY + j] = look;
                }
            }
        }
    }
}
