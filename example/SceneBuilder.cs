/*
 * Creates the game's objects in code under two roots. Scene stays inactive while Build wires
 * components and references, and is switched on only at the end. Prefabs stays inactive for good,
 * so its templates never run and are only copied by PoolsManager's pools. Build goes top-down:
 * templates first, then the controller whose components point at them, then the Map, the borders,
 * the touch controls and the screens. Game code looks up the names, tags and child order set here:
 * the Phoenix and Item tags, the tank's child at index 1, the clip names, and the sprite names
 * that Display prints.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene as Unity's editor would have saved it: the controller object with the
/// managers, the Map, the field's borders, the screens with their texts and buttons, the touch
/// controls, and the templates the pools copy, kept under an inactive root. Art, clips and animator
/// controllers are blank placeholders; a sprite is named by the character "show" draws it with.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// CellMap.spriteCell: brick, right half, bottom half, left half, top half, stone, trees, mud,
    /// water, water.
    /// </summary>
    private const string CELL_LOOKS = "#]_[-@%:~~";
    /// <summary>
    /// Item.spriteItem: shovel, helmet, clock, star, tank.
    /// </summary>
    private const string ITEM_LOOKS = "shc+t";
    /// <summary>
    /// Must name exactly the clips SoundController plays or stops, since it finds each source by
    /// clip name; its two looping sounds are picked by the names MusicBG and TankMove.
    /// </summary>
    private static readonly string[] ClipNames = {
        "Click", "MusicBG", "TankMove", "StartingGame", "BrickHit", "StoneHit", "SteelHit",
        "ShieldHit", "ExplosionN", "BossDie", "GameOver", "ShowItem", "Pause"
    };

    /// <summary>
    /// Builds the scene under an inactive root, then wakes it at once, as loading a scene does.
    /// </summary>
    public static void Build()
    {
        GameObject scene = new GameObject("Scene");
        // Kept inactive until the last line of Build, so no Awake runs before its fields are set:
        // PoolsManager needs its templates, SoundController its clips and ManagerAds its bannerId.
        scene.SetActive(false);
        GameObject prefabs = new GameObject("Prefabs");
        // Not under Scene, so switching Scene on later leaves the templates asleep; the pools copy
        // them instead.
        prefabs.SetActive(false);

        GameObject cell = Make("Cell", prefabs, "Cell");
        cell.AddComponent<SpriteRenderer>();
        cell.AddComponent<BoxCollider2D>();
        // Ten sprites in spriteCell's order; Display draws a cell by its sprite's first character,
        // so both water entries show as ~.
        cell.AddComponent<CellMap>().spriteCell = Sprites(CELL_LOOKS);

        GameObject bullet = Make("Bullet", prefabs, "Bullet");
        bullet.AddComponent<SpriteRenderer>();
        bullet.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
        bullet.AddComponent<Rigidbody2D>();
        bullet.AddComponent<Animator>();
        bullet.AddComponent<Bullet>().spritesBullet = Sprites("oooo");

        GameObject tank = Make("Tank", prefabs, "Remote");
        tank.AddComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
        tank.AddComponent<Rigidbody2D>();
        // Shadow must stay the first child and Body the second: Tank.Die plays the explosion on
        // the Animator of transform.GetChild(1).
        Make("Shadow", tank, "Untagged");
        Make("Body", tank, "Untagged").AddComponent<Animator>();
        tank.AddComponent<Mover>();
        tank.AddComponent<AI>();
        tank.AddComponent<Tank>();

        // Tagged Item because the player's Tank picks up only triggers with that tag.
        GameObject item = Make("Item", prefabs, "Item");
        item.AddComponent<SpriteRenderer>();
        item.AddComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
        item.AddComponent<Item>().spriteItem = Sprites(ITEM_LOOKS);

        // Tagged Phoenix: Display and MapManager.ClearMap find the base by this tag.
        GameObject phoenix = Make("Phoenix", prefabs, "Phoenix");
        phoenix.AddComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
        ToggleButton phoenixLook = phoenix.AddComponent<ToggleButton>();
        phoenixLook.onLook = Look(phoenix, "Destroyed", "X");
        phoenixLook.offLook = Look(phoenix, "Eagle", "B");
        // The destroyed look starts hidden; Display picks onLook or offLook from Toggle, drawing X
        // or B.
        phoenixLook.onLook.SetActive(false);

        GameObject controller = Make("GameController", scene, "Untagged");
        PoolsManager pools = controller.AddComponent<PoolsManager>();
        pools.cellPrefab = cell;
        pools.bulletPrefab = bullet;
        pools.tankPrefab = tank;
        pools.itemPrefab = item;
        controller.AddComponent<MapManager>();
        controller.AddComponent<TankManager>();
        SoundController sound = controller.AddComponent<SoundController>();
        sound.clips = new AudioClip[ClipNames.Length];
        for (int i = 0; i < ClipNames.Length; i++)
        {
            sound.clips[i] = new AudioClip { name = ClipNames[i] };
        }
        controller.AddComponent<ManagerAds>().bannerId = "banner";
        controller.AddComponent<AnimatorProvider>().tankController = new RuntimeAnimatorController { name = "Tank" };
        GameController game = controller.AddComponent<GameController>();

        // The base template goes to the Map, which MapManager finds with FindObjectOfType when it
        // wakes.
        Make("Map", scene, "Untagged").AddComponent<Map>().PhoenixObject = phoenix;
        // The playable world is [1, 25] x [0, 24]; a border runs along each side of it.
        Border(scene, 0.5f, 12f, 1f, 26f);
        // Each border is a collider just outside one edge: the right one, centred at x 25.5 and 1
        // wide, spans x 25..26, and being 26 tall around y 12 it spans y -1..25, so the corners
        // overlap.
        Border(scene, 25.5f, 12f, 1f, 26f);
        Border(scene, 13f, -0.5f, 26f, 1f);
        Border(scene, 13f, 24.5f, 26f, 1f);

        GameObject canvas = Make("Canvas", scene, "Untagged");
        GameObject controls = Make("Joystick", canvas, "Untagged");
        controls.AddComponent<ETCJoystick>();
        Make("Fire", controls, "Untagged").AddComponent<ETCButton>();
        // The touch controls start hidden and are handed to PanelInGame as joyStick below;
        // Commands still finds ETCJoystick and ETCButton while they are inactive.
        controls.SetActive(false);

        // Each caption becomes a Text child named btn plus the caption without spaces, e.g. New
        // game gives btnNewgame, which Display prints while it is active.
        game.panelMenu = Panel<PanelMenu>(canvas, "PanelMenu", "New game", "Sound", "Music", "More games");
        GameObject toggle = Make("ToggleSound", game.panelMenu.gameObject, "Untagged");
        game.panelMenu.toggSound = toggle.AddComponent<ToggleButton>();
        game.panelMenu.toggSound.onLook = Label(toggle, "soundOn", "on").gameObject;
        game.panelMenu.toggSound.offLook = Label(toggle, "soundOff", "off").gameObject;
        // Only one sound label shows at a time; the off label starts hidden.
        game.panelMenu.toggSound.offLook.SetActive(false);

        game.panelSelectMap = Panel<PanelSelectMap>(canvas, "PanelSelectMap", "Stage 1", "Stage 2", "Back");
        game.panelSelectMap.panelMenu = game.panelMenu;
        // PanelSelectMap's back button returns through panelMenu; the menu gets the reverse link.
        game.panelMenu.panelSelectMap = game.panelSelectMap;

        PanelInGame inGame = game.panelInGame = Panel<PanelInGame>(canvas, "PanelInGame");
        inGame.txtLifeOfPlayer = Label(inGame.gameObject, "Lives", "");
        inGame.txtNumStage = Label(inGame.gameObject, "Stage", "");
        inGame.btnPause = Label(inGame.gameObject, "btnPause", "Pause").gameObject;
        inGame.imgGameOver = Label(inGame.gameObject, "imgGameOver", "GAME OVER").gameObject;
        inGame.imgGameOver.SetActive(false);
        inGame.listEnemy = Make("listEnemy", inGame.gameObject, "Untagged").transform;
        // One icon per enemy of the stage; Display reports how many are active.
        for (int i = 0; i < TankManager.TOTAL_ENEMY; i++)
        {
            Make("enemyIcon", inGame.listEnemy.gameObject, "Untagged");
        }
        inGame.joyStick = controls;

        game.panelPause = Panel<PanelPause>(canvas, "PanelPause", "Resume", "Replay", "Menu");

        PanelEndGame end = game.panelEndGame = Panel<PanelEndGame>(canvas, "PanelEndGame");
        end.panelSelectMap = game.panelSelectMap;
        end.bgInGame = inGame.gameObject;
        end.txtTitleState = Label(end.gameObject, "Stage", "");
        end.Num1 = Label(end.gameObject, "Num1", "");
        end.Point1 = Label(end.gameObject, "Point1", "");
        end.Num2 = Label(end.gameObject, "Num2", "");
        end.Point2 = Label(end.gameObject, "Point2", "");
        end.Num3 = Label(end.gameObject, "Num3", "");
        end.Point3 = Label(end.gameObject, "Point3", "");
        end.Num4 = Label(end.gameObject, "Num4", "");
        end.Point4 = Label(end.gameObject, "Point4", "");
        end.Total = Label(end.gameObject, "Total", "");
        end.totalPointX = Label(end.gameObject, "totalPointX", "");
        end.score = Label(end.gameObject, "Score", "");
        end.txtHighScore = Label(end.gameObject, "HighScore", "");
        end.btnNext = Label(end.gameObject, "btnNext", "Next").gameObject;
        end.btnMenu = Label(end.gameObject, "btnMenu", "Menu").gameObject;
        end.btnReplay = Label(end.gameObject, "btnReplay", "Replay").gameObject;

        // Waking happens here, after every reference above is in place; the panels stay hidden
        // because each one was switched off itself.
        scene.SetActive(true);
    }

    private static GameObject Make(string name, GameObject parent, string tag)
    {
        GameObject o = new GameObject(name);
        o.tag = tag;
        // Under an inactive root the new object is inactive in the hierarchy, even though its own
        // active flag is on.
        o.transform.SetParent(parent.transform);
        return o;
    }

    /// <summary>
    /// A hidden screen, with one labelled button a caption.
    /// </summary>
    private static T Panel<T>(GameObject canvas, string name, params string[] buttons) where T : MonoBehaviour, new()
    {
        // Switched off on its own, so it stays hidden after Scene wakes until something shows it.
        GameObject panel = Make(name, canvas, "Untagged");
        panel.SetActive(false);
        foreach (string caption in buttons)
        {
            Label(panel, "btn" + caption.Replace(" ", ""), caption);
        }
        return panel.AddComponent<T>();
    }

    private static Text Label(GameObject parent, string name, string text)
    {
        Text label = Make(name, parent, "Untagged").AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static GameObject Look(GameObject parent, string name, string look)
    {
        GameObject o = Make(name, parent, "Untagged");
        // The sprite's name is the character Display draws for this look.
        o.AddComponent<SpriteRenderer>().sprite = new Sprite { name = look };
        return o;
    }

    private static void Border(GameObject scene, float x, float y, float width, float height)
    {
        GameObject border = Make("Border", scene, "Border");
        border.transform.position = new Vector3(x, y);
        border.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
    }

    private static Sprite[] Sprites(string looks)
    {
        Sprite[] sprites = new Sprite[looks.Length];
        for (int i = 0; i < looks.Length; i++)
        {
            // Each character becomes one sprite named by it, so the array is as long as the
            // string.
            sprites[i] = new Sprite { name = looks[i].ToString() };
        }
        return sprites;
    }
}
