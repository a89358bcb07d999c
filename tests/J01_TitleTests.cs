/*
 * Drives the title scene with clicks and key presses and checks where each main-menu choice leads.
 * A new game freezes the screen before it loads the first level. Continue is tried with and
 * without a stored level. The options page and quit are reached with the arrows and return.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit runs the classes of one collection one after another, so these tests never overlap on the
/// shared Engine, Play and PlayerPrefs state.
/// </summary>
[Collection("game")]
public class J01_TitleTests
{
    [Fact]
    public void J1_new_game_click_freezes_the_screen_then_loads_level_one_fresh()
    {
        Play.Start("newTitleNew");
        Play.Frames(1);
        Assert.Single(Play.Drawn("texture"));
        Input.Click(600, 890);
        Play.Frames(60);
        var menu = Play.Get<HeatManagement_Menu>("Title");
        Assert.True(menu.heatLevel < 65 && menu.heatLevel > 0);
        Assert.Contains(Engine.LastGui, d => d.what.StartsWith("iceScreen") && d.alpha > 0);
        Play.Frames(80);
        Assert.Equal("Level1Real", Engine.LoadedLevel);
        Assert.Equal(0, PlayerPrefs.GetInt("Died"));
    }

    [Fact]
    public void Continue_loads_the_stored_level_from_its_checkpoint_or_starts_a_new_game()
    {
        Play.Start("newTitleNew", _ => PlayerPrefs.SetString("Level", "Level2A"));
        Play.Frames(1);
        Input.Click(900, 890);
        Play.Frames(140);
        Assert.Equal("Level2A", Engine.LoadedLevel);

        Play.Start("newTitleNew");
        Play.Frames(1);
        Input.Click(900, 890);
        Play.Frames(140);
        Assert.Equal("Level1Real", Engine.LoadedLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("Fuel")); // nothing saved: a new game
    }

    [Fact]
    public void Arrows_and_return_pick_options_whose_back_returns_then_quit()
    {
        Play.Start("newTitleNew");
        Play.Frames(1);
        Play.Press("right"); Play.Press("right");
        Play.Press("return");
        Play.Frames(1);
        Assert.Equal("OPTIONS", Play.Get<menustatemanager>("Title").currentMenuState);
        Assert.Contains(Engine.LastGui, d => d.what == "programmers");
        Input.Click(150, 1030);
        Play.Frames(2);
        Assert.Equal("MAINMENU", Play.Get<menustatemanager>("Title").currentMenuState);
        Play.Press("left");
        // Back keeps the selection on options, index 2 after two right presses from 0, so one left
        // gives 1. Two more lefts pass 0 and wrap to 3, the entry that return then uses to quit.
        Assert.Equal(1, Play.Get<mainmenu>("Title").currentSelection);
        Play.Press("left"); Play.Press("left");
        Assert.Equal(3, Play.Get<mainmenu>("Title").currentSelection);
        Play.Press("return");
        Play.Frames(140);
        Assert.True(Engine.QuitRequested);
    }
}
