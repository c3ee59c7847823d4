/*
 * Drives whole-game scenes through Session, which builds a scene, runs text commands such as taps,
 * waits and stick moves, and hands back the rendered screen text and the lines printed since the
 * last read. Each test checks panels and the HUD through Screen(), and sounds, banner changes and
 * opened links through Printed(). A Printed() call whose result is dropped clears the earlier
 * output before the part being checked. Shared statics such as Settings.Instance,
 * GameController.Instance, Player.LifeOfPlayer and Time.timeScale are set or read directly between
 * commands.
 */
using System.Reflection;
using torreNo;
using UnityEngine;
using Xunit;
using Kind = TankManager.TankType;

/// <summary>
/// The screens and the game's flow: menu, new game, end screen, pause and sound.
/// </summary>
public class ScreensTests
{
    /// <summary>
    /// Spawns one frozen enemy per given kind at cell (6, 6) through Session.Enemy, then takes away
    /// all of its health. The end-screen tallies in EndScreenCountsUpAndLeadsOn rest on these
    /// kills.
    /// </summary>
    private static void Kill(Session s, params Kind[] kinds)
    {
        foreach (Kind kind in kinds)
        {
            Tank enemy = s.Enemy(6, 6, Mover.Direct.IdleDown, kind);
            enemy.DiscountHealth(enemy.Health);
        }
    }

    [Fact]
    public void MenuShowsTheBannerAndItsButtonsWork()
    {
        Session s = new Session();
        // A fresh Session prints only the banner line, so any other output during construction
        // breaks this exact match.
        Assert.Equal("banner: shown\n", s.Printed());
        Assert.Contains("btnNewgame: New game", s.Screen());
        s.Run("tap PanelMenu.ButtonSound");
        Assert.False(Settings.Instance.SoundEnabled);
        Assert.Contains("soundOff: off", s.Screen());
        // Turning sound off prints nothing. Of the next three taps, which turn sound back on and
        // press music and more-games, the output holds two clicks and one opened link.
        Assert.Equal("", s.Printed());
        s.Run("tap PanelMenu.ButtonSound", "tap PanelMenu.ButtonMusic", "tap PanelMenu.ButtonMoreGame");
        Assert.Contains("soundOn: on", s.Screen());
        Assert.Equal("sound: Click\nsound: Click\nopen: https://play.google.com/store/apps/details?id=com.example.arcadegame\n",
            s.Printed());
    }

    [Fact]
    public void NewGameChoosesAStageAndStartsIt()
    {
        Session s = new Session();
        s.Run("tap PanelMenu.OnNewGame");
        Assert.Contains("btnStage2: Stage 2", s.Screen());
        // The menu and the stage select replace each other on screen rather than stacking.
        Assert.DoesNotContain("btnNewgame", s.Screen());
        s.Run("tap PanelSelectMap.OnBack");
        Assert.Contains("btnNewgame: New game", s.Screen());
        Assert.DoesNotContain("btnStage2", s.Screen());
        // Drops the prints so far, so the banner check below sees only what the new game prints.
        s.Printed();
        // The wait lets the stage start finish before the field and the HUD are read.
        s.Run("tap PanelMenu.OnNewGame", "tap PanelSelectMap.OnSelectMap 2", "wait 150");
        string screen = s.Screen();
        // The bottom field row is followed directly by the HUD: twenty enemy icons, three lives,
        // the chosen stage and the pause button.
        Assert.Contains("........^^#BB#@.........\nenemy icons: 20\nLives: 3\nStage: 2\nbtnPause: Pause\n", screen);
        Assert.StartsWith("....................", screen);
        Assert.Contains("banner: hidden", s.Printed());
        Assert.True(Commands.Find<ETCJoystick>().gameObject.activeInHierarchy);
        // Leaving to the menu and starting a stage again is what the handler count below is
        // checked against.
        s.Run("tap PanelInGame.OnPause", "tap PanelPause.OnMenu", "tap PanelSelectMap.OnSelectMap 1");
        // Reads the private static events by reflection. After two stage starts, each must still
        // hold a single handler.
        foreach (FieldInfo handlers in new[] { typeof(Tank).GetField("OnBotDie", BindingFlags.Static | BindingFlags.NonPublic),
                                               typeof(Player).GetField("OnChangeLife", BindingFlags.Static | BindingFlags.NonPublic) })
        {
            Assert.Single(((System.Delegate)handlers.GetValue(null)).GetInvocationList()); // the HUD's, once
        }
    }

    [Fact]
    public void EndScreenCountsUpAndLeadsOn()
    {
        // Stage 1 with no spawning, so only the kills below feed the end screen.
        Session s = new Session(1, enemies: false);
        Kill(s, Kind.NormalTank, Kind.NormalTank, Kind.FastTank, Kind.ArmorTank);
        // The screen below still offers Next, so the later GameOver(false) does not turn this win
        // into a loss.
        GameController.Instance.GameOver(true);
        GameController.Instance.GameOver(false);
        s.Run("wait 200");
        // After 200 steps the count-up has not reached the first row yet.
        Assert.Contains("Num1: 0\nPoint1: 0\n", s.Screen());
        s.Run("wait 120");
        // Two normal kills give 200, one fast kill 200, none of the third kind 0, and one armour
        // kill 400: 4 kills and 800 points.
        Assert.Contains("Stage: 1\nNum1: 2\nPoint1: 200\nNum2: 1\nPoint2: 200\nNum3: 0\nPoint3: 0\nNum4: 1\nPoint4: 400\n"
            + "Total: 4\ntotalPointX: 800\nScore: 800\nHighScore: 800\nbtnNext: Next\n", s.Screen());
        s.Printed();
        s.Run("wait 60");
        // No count tick sound follows once every row is filled.
        Assert.DoesNotContain("SteelHit", s.Printed()); // the count-up has stopped
        s.Run("tap PanelEndGame.OnNext");
        Assert.Contains("Lives: 3\nStage: 2\n", s.Screen());
        Kill(s, Kind.NormalTank);
        // With one life left this loss ends the run, so the screen offers Menu and Replay. The
        // score of 900 is the earlier 800 plus 100 for one normal kill.
        Player.LifeOfPlayer = 1;
        GameController.Instance.GameOver(false);
        s.Run("wait 320");
        Assert.Contains("Score: 900\nHighScore: 900\nbtnMenu: Menu\nbtnReplay: Replay\n", s.Screen());
        // Replay restarts stage 2 with three lives.
        s.Run("tap PanelEndGame.OnRePlay");
        Assert.Contains("Lives: 3\nStage: 2\n", s.Screen());
        GameController.Instance.GameOver(true);
        s.Run("wait 320");
        Assert.Contains("Stage: 2\n", s.Screen());
        // A score of 0 next to a high score of 900 shows that replay reset the score while the
        // high score kept the best.
        Assert.Contains("Score: 0\nHighScore: 900\nbtnNext: Next\n", s.Screen());
        s.Run("tap PanelEndGame.OnNext");
        // Next after stage 2 leads back to stage 1.
        Assert.Contains("Stage: 1\n", s.Screen());
        GameController.Instance.GameOver(false);
        // Menu from the end screen opens the stage select and drops every score line.
        s.Run("wait 320", "tap PanelEndGame.OnMenu");
        Assert.Contains("btnStage1: Stage 1", s.Screen());
        Assert.DoesNotContain("Score", s.Screen());
    }

    [Fact]
    public void PauseStopsEverythingUntilResumedAndLeadsToReplayOrMenu()
    {
        Session s = new Session(1, enemies: false);
        s.Printed();
        // Holding the stick up for 30 steps while paused must not move the player.
        s.Run("tap PanelInGame.OnPause", "stick 0 1 30");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(GameState.States.Paused, GameState.Instance.State);
        Assert.Equal(new Vector3(10, 1), s.Player.transform.position);
        Assert.Contains("btnResume: Resume", s.Screen());
        Assert.DoesNotContain("btnPause", s.Screen());
        Assert.Equal("sound: Pause\n", s.Printed());
        // After resuming, a one-step push up and 20 waits move the player one cell, from (10, 1)
        // to (10, 2).
        s.Run("tap PanelPause.OnResume", "stick 0 1 1", "wait 20");
        Assert.Equal(new Vector3(10, 2), s.Player.transform.position);
        Assert.Contains("btnPause: Pause", s.Screen());
        Assert.DoesNotContain("btnResume", s.Screen());
        // Replay from pause sets the time scale back to 1 and puts the player back at its spawn.
        s.Run("tap PanelInGame.OnPause", "tap PanelPause.OnReplay");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new Vector3(10, 1), s.Player.transform.position);
        Assert.DoesNotContain("btnResume", s.Screen());
        s.Run("tap PanelInGame.OnPause", "tap PanelPause.OnMenu");
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("btnStage1: Stage 1", s.Screen());
        Assert.DoesNotContain("Lives", s.Screen());
    }

    [Fact]
    public void EverySoundIsHeardUnlessSoundIsOff()
    {
        Session s = new Session();
        // Sound is off before the stage starts and the player fires, so none of these steps may
        // print a sound line.
        s.Run("tap PanelMenu.ButtonSound", "tap PanelMenu.OnNewGame", "tap PanelSelectMap.OnSelectMap 1", "fire", "wait 300");
        Assert.DoesNotContain("sound:", s.Printed());
        SoundController sound = SoundController.Instance;
        Settings.Instance.SoundEnabled = true;
        // Each public instance method declared on SoundController whose name does not start with
        // Stop is invoked with no arguments.
        foreach (MethodInfo method in typeof(SoundController).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            if (!method.Name.StartsWith("Stop"))
            {
                method.Invoke(sound, null);
                // Click prints under its own name. Any other method prints its name minus the
                // first four characters, so a method named PlayPause would print Pause.
                string clip = method.Name == "Click" ? "Click" : method.Name.Substring(4);
                Assert.Equal("sound: " + clip + "\n", s.Printed());
            }
        }
    }
}
