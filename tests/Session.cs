using System.IO;
using System.Linq;
using UnityEngine;

// One scene at a time: the engine stand-in is a single static world.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new scene built by the start's own code and driven by its commands, with the stand-ins'
/// one-line prints kept. With a stage it is started from the menu; without enemies none spawn.
/// </summary>
public class Session
{
    private readonly StringWriter output = new StringWriter();
    public readonly Commands Commands;

    public Session(int stage = 0, bool enemies = true)
    {
        Engine.Output = output;
        Commands = new Commands();
        if (!enemies)
        {
            Commands.Find<TankManager>().maxEnemyOnMap = 0;
        }
        if (stage > 0)
        {
            Run("tap PanelMenu.OnNewGame", "tap PanelSelectMap.OnSelectMap " + stage);
        }
    }

    public void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Commands.Execute(line);
        }
    }

    /// <summary>
    /// What was printed since the last call.
    /// </summary>
    public string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    public string Screen()
    {
        return Display.Show();
    }

    /// <summary>
    /// The screen's field row for cell row y.
    /// </summary>
    public string Row(int y)
    {
        return Screen().Split('\n')[24 - y];
    }

    public Map Map
    {
        get { return Commands.Find<Map>(); }
    }

    public TankManager Tanks
    {
        get { return Commands.Find<TankManager>(); }
    }

    public Tank Player
    {
        get { return Object.FindObjectsOfType<Tank>().First(t => t.typeControl == global::Player.TypeControl.Player); }
    }

    /// <summary>
    /// An enemy put at (x, y) by the manager's own spawning, frozen unless said otherwise.
    /// </summary>
    public Tank Enemy(int x, int y, Mover.Direct facing, TankManager.TankType level = TankManager.TankType.NormalTank,
                      bool red = false, bool item = false, bool frozen = true)
    {
        Tank tank = Tanks.SpawnTank(global::Player.TypeControl.AI, red ? TankManager.TankHPType.TankR : TankManager.TankHPType.TankW,
            TankManager.Team.Team2, level, new PositionData(new Vector2(x, y)), facing, item);
        tank.GetComponent<Mover>().IsFreeze = frozen;
        return tank;
    }
}
