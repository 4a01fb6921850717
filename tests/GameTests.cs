/*
 * Plays the game by typing player commands and matching what was printed: scene changes, ad,
 * banner and sound lines, and the lines GUI recorded on Repaint. Each test deletes the prefs file,
 * resets the static sound and music flags and builds a new Player on a redirected Console, so no
 * test sees another's best score or settings. Do runs commands and returns only their own output;
 * Until polls in 50-frame steps. Knives reads knife rectangles from a screen dump, which Lose and
 * the movement tests use to place the figure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Drives the game through the player, as a user of `dotnet run --project player` does. The scripts share
// static state, so the tests of this class run one after another; each starts from no saved best score.
public class GameTests
{
    /// <summary>
    /// Points in GUI coordinates from the top left of the 720x1184 screen, each inside one button;
    /// for example, Sound at (200, 450) lies in the check button at 144,367,169,169.
    /// </summary>
    private const string QuickStart = "tap 360 250", ChooseLevel = "tap 360 480", Setting = "tap 360 700", Exit = "tap 360 930";
    private const string Sound = "tap 200 450", Music = "tap 200 730", PlayAgain = "tap 360 660", Next = "tap 360 1120";
    // The figure at the far left: the scripts never use knife column 0.
    private const string Park = "tap 10 600";

    private readonly StringWriter output = new StringWriter();
    private Player player;

    public GameTests()
    {
        File.Delete("playerprefs.txt");
        StartScene.bChooseSound = StartScene.bChooseMusic = true;
        // Redirected before the Player is built, so the constructor's scene and banner lines are
        // what the first Do() of a test returns.
        Console.SetOut(output);
        player = new Player();
    }

    // Runs the commands and returns all that was printed since the last call.
    private string Do(params string[] commands)
    {
        foreach (string command in commands)
            player.Command(command);
        string printed = output.ToString();
        // Clearing the buffer makes the next call see only new output.
        output.GetStringBuilder().Clear();
        return printed;
    }

    // Waits 50 frames at a time until the screen shows the text; returns what the last wait printed.
    private string Until(string text)
    {
        // Gives up after 400 × 50 = 20000 frames.
        for (int i = 0; i < 400; i++)
        {
            string printed = Do("wait 50", "screen");
            if (printed.Contains(text))
                return printed;
        }
        Assert.Fail("never shown: " + text);
        return null;
    }

    private static List<(int x, int y)> Knives(string screen)
    {
        // Knives are the unnamed textures drawn 39 wide and 156 tall; each match gives the knife's
        // top-left corner, which may be negative above the screen.
        return Regex.Matches(screen, @"texture \d+x\d+ (-?\d+),(-?\d+),39,156\n")
            .Select(m => (int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value))).ToList();
    }

    // Early in a wave: moves the figure under a knife and waits for it to fall on the figure.
    private string Lose()
    {
        // Sends the figure to 20 px right of the first knife's left edge, for example a tap at 120
        // for a knife at x 100.
        Do("tap " + (Knives(Do("wait 1", "screen"))[0].x + 20) + " 600");
        return Until("Game Over!");
    }

    [Fact]
    public void MenuAddsTheBannerAndOpensTheGameAndHelpAndExits()
    {
        Assert.Equal("scene StartScene\nbanner add BOTTOM\n", Do());
        // The tap's frame prints the new scene's name, but the main scene's Start only runs on the
        // next frame.
        Assert.Equal("banner remove BOTTOM\nscene main\n", Do(QuickStart));
        Do("wait 1", "back");
        // The menu reloaded by back starts in this tap's frame, so its banner add comes before the
        // Help scene removes the banner.
        Assert.Equal("banner add BOTTOM\nbanner remove BOTTOM\nscene Help\n", Do(ChooseLevel));
        Do("back");
        Assert.Equal("banner add BOTTOM\nquit\n", Do(Exit));
    }

    [Fact]
    public void SettingsToggleTheirPicturesAndBackClosesThemThenQuits()
    {
        string screen = Do(Setting, "wait 1", "screen");
        Assert.Contains("button imageCheck 144,367,169,169\nbutton imageCheck 144,648,169,169\nlabel \"SOUND\"", screen);
        Assert.Contains("label \"MUSIC\"", screen);
        Assert.Contains("button imageUnCheck 144,367,169,169", Do(Sound, "wait 1", "screen"));
        Assert.Contains("button imageCheck 144,367,169,169", Do(Sound, "wait 1", "screen"));
        screen = Do("back", "screen");
        Assert.Contains("texture imageStart", screen);
        Assert.DoesNotContain("SOUND", screen);
        // Back on the menu with settings closed quits.
        Assert.EndsWith("quit\n", Do("back"));
    }

    [Fact]
    public void MusicFollowsItsToggleAndClicksFollowSound()
    {
        Assert.Contains("music on", Do("screen"));
        // Exactly one click sound in the three frames after the Setting tap.
        Assert.Single(Regex.Matches(Do(Setting, "wait 3"), "sound click"));
        string off = Do(Sound, Music, "wait 1", "screen");
        Assert.DoesNotContain("sound click", off);
        Assert.Contains("music muted", off);
        // The muted state carries into the game scene.
        Assert.Contains("music muted", Do("back", QuickStart, "wait 1", "screen"));
    }

    [Fact]
    public void HelpCoversTheScreenAndBackReturnsWithAClick()
    {
        Assert.Contains("texture ImageHelp 0,0,720,1184", Do(ChooseLevel, "wait 1", "screen"));
        Assert.Equal("sound click\nscene StartScene\n", Do("back"));
    }

    [Fact]
    public void TheFigureWalksToATapAndAPassedWaveScores()
    {
        // The figure is drawn 78 × 236 at y 948; group 1 is its left edge.
        Func<string, int> figureX = s => int.Parse(Regex.Match(s, @"(-?\d+),948,78,236").Groups[1].Value);
        int x = figureX(Do(QuickStart, "wait 1", "screen"));
        // The tap lands 134 px right of the figure's left edge, so its centre must move 95 px: 10
        // px in this frame, then it stops at x + 95 within the next 20 frames instead of
        // overshooting.
        Assert.Equal(x + 10, figureX(Do("tap " + (x + 39 + 95) + " 600", "screen")));
        string screen = Do("wait 20", "screen");
        Assert.Equal(x + 95, figureX(screen));
        Assert.Equal(6, Knives(screen).Select(k => k.x).Distinct().Count());

        int top = Knives(Do(Park, "screen")).Min(k => k.y);
        // At 2 px a frame, the highest knife reaches the bottom edge after (1184 − top) / 2
        // frames; for top −156 that is 670 frames, and the wave scores on the frame after.
        Assert.Contains("SCORE: 0", Do("wait " + (1184 - top) / 2, "screen"));
        Assert.Contains("SCORE: 1", Do("wait 1", "screen"));
    }

    [Fact]
    public void AHitEndsTheGameAndPlayAgainStartsOver()
    {
        Do(QuickStart, Park);
        Until("SCORE: 1");
        string lost = Lose();
        Assert.Contains("label \"Game Over!\"", lost);
        Assert.Contains("sound gameover", lost);
        List<(int x, int y)> frozen = Knives(Do("screen"));
        // After a loss the knives stay where they are.
        Assert.Equal(frozen, Knives(Do("wait 10", "screen")));

        string again = Do(PlayAgain, "wait 1", "screen");
        Assert.Contains("SCORE: 0", again);
        Assert.DoesNotContain("Game Over!", again);
        // Play again puts every knife back above the top edge.
        Assert.All(Knives(again), k => Assert.True(k.y < 0));
    }

    [Fact]
    public void TheBestScoreIsSavedOnALossAndOnLeaving()
    {
        Do(QuickStart, Park);
        Until("SCORE: 1");
        Assert.Contains("BEST: 1", Lose());

        // A new Player reloads the prefs file, so BEST: 1 must have been written at the loss.
        player = new Player();
        Assert.Contains("BEST: 1", Do(QuickStart, Park, "screen"));
        Until("SCORE: 2");
        Assert.Contains("BEST: 2", Do("back", QuickStart, "wait 1", "screen"));
    }

    [Fact]
    public void TheMilestonePictureSlidesDownOnceAndNextResumes()
    {
        Do(QuickStart, Park);
        // The milestone picture is unnamed, so it shows up as its size.
        string screen = Until("720x1184");
        int y = int.Parse(Regex.Match(screen, @"texture 720x1184 0,(-?\d+)").Groups[1].Value);
        Assert.Empty(Knives(screen));
        Assert.Contains("texture 720x1184 0," + (y + 4) + ",720,1184", Do("wait 1", "screen"));
        // For y = −1184: one frame brings it to −1180, and 294 more frames bring it to −4 with no
        // button; the next frame reaches 0 and shows Next Level.
        Assert.DoesNotContain("Next Level", Do("wait " + (-y / 4 - 2), "screen"));
        Assert.Contains("button \"Next Level\" 180,1064,360,120", Do("wait 1", "screen"));

        screen = Do(Next, Park, "screen");
        Assert.DoesNotContain("720x1184", screen);
        Assert.Contains("SCORE: 6", screen);
        Assert.All(Knives(screen), k => Assert.True(k.y < 0));
        // The knives move on the next frame, so play has resumed.
        Assert.NotEqual(Knives(screen), Knives(Do("wait 1", "screen")));
    }

    [Fact]
    public void EveryThirdLossShowsAnAdvert()
    {
        Do(QuickStart);
        for (int i = 0; i < 2; i++)
        {
            Assert.DoesNotContain("ad show", Lose());
            Do(PlayAgain);
        }
        // The third loss prints ad show and then ad load; the first two print neither.
        Assert.Contains("ad show\nad load\n", Lose());
    }

    [Fact]
    public void BackFromTheGameReturnsToTheMenuWithAClick()
    {
        Do(QuickStart, "wait 1");
        Assert.Equal("sound click\nscene StartScene\n", Do("back"));
    }

    [Fact]
    public void AKnifeHitsOnlyWhenItsCentreLineIsStrictlyInsideTheFigure()
    {
        Do(QuickStart);
        // The rightmost knife of a wave has no knife in the column to its right.
        int x = Knives(Do("wait 1", "screen")).Max(k => k.x);
        // The figure's centre at x + 58.5 puts its left edge at x + 19.5, exactly on the knife's
        // centre line, so no hit and the wave scores; at x + 58 the edge is half a pixel inside,
        // so the knife hits.
        Do("tap " + (x + 58) + ".5 600");
        Until("SCORE: 1");
        x = Knives(Do("wait 1", "screen")).Max(k => k.x);
        Do("tap " + (x + 58) + " 600");
        Until("Game Over!");
    }

    [Fact]
    public void KnivesFallFasterAndTheFigureChangesAtEachMilestone()
    {
        Do(QuickStart, Park);
        // The knife speed in px per frame and the figure's size for each stage, switched by each
        // Next Level.
        foreach (var (speed, figure) in new[] { (2, "199x496"), (4, "333x785"), (6, "171x392"), (8, "245x580") })
        {
            if (speed > 2)
            {
                Until("Next Level");
                Do(Next, Park);
            }
            string screen = Do("wait 1", "screen");
            Assert.Contains("texture " + figure + " ", screen);
            // Every knife moves down by exactly the speed in one frame.
            Assert.Equal(Knives(screen).Select(k => (k.x, k.y + speed)), Knives(Do("wait 1", "screen")));
        }
    }
}
