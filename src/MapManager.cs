using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads a stage's level file into the scene's Map; the game clears the stage before it first.
/// A level file, Resources/Levels/N.txt, holds 26 rows of 26 stored cell codes (Map's constants),
/// top row first and x from 0, then a line "player x y", one "enemy x y" a spawner, and
/// "base x y" for the base's top-left cell.
/// </summary>
public class MapManager : MonoBehaviour
{
    private const int MAP_SIZE = 26;
    private const string LEVEL_PATH = "Levels/";

    private Map map;
    private PoolsManager poolsManager;

    public Map CurrentMap
    {
        get { return map; }
    }

    void Awake()
    {
        map = FindObjectOfType<Map>();
        poolsManager = GetComponent<PoolsManager>();
    }

    public bool HasStage(int stage)
    {
        return Resources.Load<TextAsset>(LEVEL_PATH + stage) != null;
    }

    public void LoadMap(int stage)
    {
        string[] lines = Resources.Load<TextAsset>(LEVEL_PATH + stage).text.Split('\n');
        int[,] data = new int[MAP_SIZE, MAP_SIZE];
        for (int row = 0; row < MAP_SIZE; row++)
        {
            string[] codes = lines[row].Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int x = 0; x < MAP_SIZE; x++)
            {
                data[x, MAP_SIZE - 1 - row] = int.Parse(codes[x]);
            }
        }
        List<PositionData> team1Pos = new List<PositionData>();
        List<PositionData> team2Pos = new List<PositionData>();
        PositionData phoenixPos = null;
        for (int i = MAP_SIZE; i < lines.Length; i++)
        {
            string[] words = lines[i].Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 3)
            {
                continue;
            }
            PositionData pos = new PositionData(new Vector2(int.Parse(words[1]), int.Parse(words[2])));
            switch (words[0])
            {
                case "player":
                    team1Pos.Add(pos);
                    break;
                case "enemy":
                    team2Pos.Add(pos);
                    break;
                case "base":
                    phoenixPos = pos;
                    break;
            }
        }
        map.InitMap(data, MAP_SIZE, MAP_SIZE, team1Pos.ToArray(), team2Pos.ToArray(), phoenixPos);
    }

    /// <summary>
    /// Frees every cell, removes the base and stops the base wall's timers.
    /// </summary>
    public void ClearMap()
    {
        map.CancelInvoke();
        poolsManager.CellMapPool.FreeAll();
        foreach (GameObject phoenix in GameObject.FindGameObjectsWithTag("Phoenix"))
        {
            Destroy(phoenix);
        }
    }
}
