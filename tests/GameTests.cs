/*
 * Drives the game through Game.Begin and Game.Run, which take typed commands (click x y, move,
 * drag, scroll, wait) and return the printed screen as text that the tests search. Play starts a
 * fresh game and clicks the menu's Play button before its commands, so most tests begin at the
 * first customer. Several tests go on calling Game.Run after Play, building on the state it left.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Plays the start's scenes through its typed commands and reads the screen it prints.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Each click is routed by the stub EventSystem, which hits only buttons whose rect holds the
    /// point, so these positions must stay inside the intended buttons.
    /// </summary>
    private const string InspectAimedItem = "click 400 400";
    private const string Back = "click 590 30";
    private const string Select = "click 590 80";
    private const string NextCustomer = "click 310 290";

    /// <summary>
    /// Clicks Play in the menu, then runs the commands; returns the last screen.
    /// </summary>
    private static string Play(params string[] commands)
    {
        Game.Begin();
        // Same point as NextCustomer: the menu's Play button sits where the next-customer button
        // does.
        string screen = Game.Run("click 310 290");
        foreach (string command in commands)
        {
            screen = Game.Run(command);
        }
        return screen;
    }

    [Fact]
    public void MovingTheMouseTurnsTheView()
    {
        Assert.Contains("view: yaw 20.0 pitch 10.0", Play("move 20 10"));
    }

    [Fact]
    public void AimingHighlightsOneItemAtATime()
    {
        // Moves add up: 27 then 50 puts yaw at 77, aiming at the bear, and -20 leaves 57, where
        // neither item is highlighted.
        Assert.Contains("item Wallet: highlight", Play("move 27 0"));
        string bear = Game.Run("move 50 0");
        Assert.Contains("item Teddy bear: highlight", bear);
        Assert.Contains("item Wallet: brown", bear);
        Assert.Contains("item Teddy bear: yellow", Game.Run("move -20 0"));
    }

    [Fact]
    public void ClickingAnAimedItemInspectsItsClone()
    {
        string closeUp = Play("move 27 0", InspectAimedItem);
        Assert.Contains("cursor None, visible", closeUp);
        Assert.Contains("item Wallet: brown at (0.00, -10.00, 2.00), turned yaw 0.0 pitch 0.0", closeUp);
        Assert.Contains("close-up camera at (0.00, -10.00, 0.75)", closeUp);
        // A horizontal drag of 10 turns the clone by -10, the opposite way to the mouse.
        Assert.Contains("turned yaw -10.0 pitch 20.0", Game.Run("drag 10 20"));
        // Scrolling 10 moves the camera from 0.75 to 1.05, 0.03 per unit.
        Assert.Contains("close-up camera at (0.00, -10.00, 1.05)", Game.Run("scroll 10"));
        string back = Game.Run(Back);
        Assert.Contains("cursor Locked, hidden", back);
        Assert.Contains("view: yaw 27.0", back);
        Assert.DoesNotContain("turned", back);
        Assert.Contains("turned yaw 0.0 pitch 0.0", Game.Run(InspectAimedItem));
    }

    [Fact]
    public void QuestioningPlaysAnswersUntilNoQuestionsRemain()
    {
        Assert.Contains("button [What did you lose?]", Play());
        string asked = Game.Run("click 30 30");
        Assert.Contains("playing clip: Ann answers \"What did you lose?\"", asked);
        Assert.Contains("text: Questions remaining: 3", asked);
        Assert.DoesNotContain("button", asked);
        // Question buttons return only after a wait, so each question click below is followed by
        // one.
        string shown = Game.Run("wait 1");
        Assert.Contains("button [What colour is it?]", shown);
        Assert.Contains("button [What was in it?]", shown);
        foreach (string question in new[] { "click 30 80", "click 30 130", "click 30 80" })
        {
            Game.Run(question);
            shown = Game.Run("wait 1");
        }
        // One question was asked before the loop and three in it, leaving 0 of the four.
        Assert.Contains("text: Questions remaining: 0", shown);
        Assert.DoesNotContain("button", shown);
    }

    [Fact]
    public void HandingOverRecordsTheItemAndMovesIt()
    {
        string handed = Play("move 27 0", InspectAimedItem, Select);
        // Exactly one record exists, and its correct and handed-over names match.
        Assert.Equal(("Ann", "Wallet", "Wallet"), Game.score.Resuls.Select(r => (r.customerName, r.correctObjectName, r.transferedObjectName)).Single());
        Assert.DoesNotContain("What did you lose?", handed);
        Assert.DoesNotContain("turned", handed);
        string moved = Game.Run("wait 1");
        Assert.Contains("item Wallet: brown at (0.00, -3.00, 0.00)", moved);
        Assert.Contains("button [Next customer]", moved);
    }

    [Fact]
    public void TheNextCustomerSceneHidesTheItemHandedOver()
    {
        string next = Play("move 27 0", InspectAimedItem, Select, "wait 1", NextCustomer);
        Assert.Contains("== Customer 2", next);
        Assert.DoesNotContain("Wallet", next);
        Assert.Contains("item Umbrella", next);
        Assert.Single(Game.score.Resuls);
    }

    [Fact]
    public void ResultsShowTheVerdictAndALinePerCustomer()
    {
        string results = Play("move 27 0", InspectAimedItem, Select, "wait 1", NextCustomer, "move 77 0", InspectAimedItem, Select, "wait 1", NextCustomer);
        // Two customers, one of them handed the wrong item, give the verdict for one mistake.
        Assert.Contains("== Results | cursor None, visible\ntext: One mistake.", results);
        string lines = Game.Run("click 310 510");
        Assert.DoesNotContain("Show results", lines);
        Assert.Contains("text: Ann\ntext: Wallet\nimage: correct\ntext: Ben\ntext: Teddy bear\nimage: wrong", lines);
    }

    [Fact]
    public void TheMenuClearsTheScoreAndStartsTheFirstCustomer()
    {
        Game.Begin();
        Game.score.AddRecord("Ann", "Wallet", "Wallet");
        // The score is filled first so the assertion shows the menu scene emptied it.
        SceneManager.LoadScene("Menu");
        Assert.Contains("== Menu", Game.Run("wait 0.02"));
        Assert.Empty(Game.score.Resuls);
        Assert.Contains("== Customer 1", Game.Run("click 310 290"));
    }

    [Fact]
    public void WithTheCursorLockedOnlyTheVRInputModuleClicks()
    {
        Play();
        GameObject events = Host.Objects.Single(o => o.name == "EventSystem");
        StandaloneInputModule[] modules = events.GetComponents<StandaloneInputModule>();
        // EventSystem runs only the first enabled module, so enabling this one lets it handle the
        // click; with the cursor locked it puts the pointer at (-1, -1), hits nothing, and the
        // question stays.
        modules[0].enabled = true;
        Assert.Contains("button [What did you lose?]", Game.Run("click 30 30"));
        modules[0].enabled = false;
        // GetComponents returned this as a StandaloneInputModule, so VRInputModule derives from
        // it; it handles the click once the first module is disabled.
        Assert.IsType<VRInputModule>(modules[1]);
        Assert.Contains("Questions remaining: 3", Game.Run("click 30 30"));
    }

    [Fact]
    public void StepsPastALimitAreDroppedNotClamped()
    {
        // The second move would reach yaw 100 and pitch 35, so the whole step is dropped.
        Assert.Contains("view: yaw 80.0 pitch 25.0", Play("move 80 25", "move 20 10"));
        // Pitch 50 plus 20 is rejected, leaving 50.
        Assert.Contains("turned yaw 0.0 pitch 50.0", Play("move 27 0", InspectAimedItem, "drag 0 50", "drag 0 20"));
    }

    [Fact]
    public void ZoomStaysBetweenItsStartAndEnd()
    {
        // 100 units at 0.03 would pass 1.50, which is where the camera stops, and -100 stops at
        // 0.00.
        Assert.Contains("close-up camera at (0.00, -10.00, 1.50)", Play("move 27 0", InspectAimedItem, "scroll 100"));
        Assert.Contains("close-up camera at (0.00, -10.00, 0.00)", Game.Run("scroll -100"));
    }

    [Fact]
    public void MoreMistakesThanVerdictsTakeTheLastVerdict()
    {
        Game.Begin();
        for (int i = 0; i < 4; i++)
        {
            // Four wrong hand-overs yield the last verdict.
            Game.score.AddRecord("Customer " + i, "Wallet", "Umbrella");
        }
        Assert.Equal("Too many mistakes.", Game.score.GetResults());
    }

    [Fact]
    public void AnItemIsKnownAsHandedOverByItsName()
    {
        Game.Begin();
        // A record naming the bear as handed over hides the first room's bear, though no bear was
        // handed over in this game.
        Game.score.AddRecord("Someone", "Wallet", "Teddy bear");
        string room = Game.Run("click 310 290");
        Assert.DoesNotContain("Teddy bear", room);
        Assert.Contains("item Wallet", room);
    }
}
