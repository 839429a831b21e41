// One short test a job of ../shared/JOBS.md, each starting the example anew from build 0 and
// playing it from typed commands, as a user does; then the error paths the jobs rest on.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using admob;
using UnityEngine;
using Xunit;

public class JobTests
{
    // Toppings done, then the pan carried into the oven scene.
    static readonly string[] ToTheOven =
    {
        "load 7", "wait 2.5", "send Scene5 ChessBtn", "send Scene5 ketchupBtn", "wait 3",
        "send Scene5 MeatSelect 1", "send Scene5 VegSelect 1", "wait 1.5", "send Scene5 NextScene", "wait 1",
    };

    /// <summary>
    /// Baked extends ToTheOven: the pan is dragged to (-2, 0), the stove is pressed and 12 seconds
    /// pass, so the pizza is baked before the eating test's own commands run.
    /// </summary>
    static readonly string[] Baked = ToTheOven.Concat(new[] { "drag Pan -2 0", "wait 1", "send Scene6 StoveBtn", "wait 12" }).ToArray();

    /// <summary>Runs the game on these commands and returns the lines it printed.</summary>
    static string[] Play(params string[] commands)
    {
        // The game's DLL is looked for next to the test assembly and run through the dotnet host;
        // the quotes keep a path with spaces as one argument.
        var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using Process game = Process.Start(start);
        // Every command goes in at once, one per line; the trailing newline ends the last
        // command's line as well.
        game.StandardInput.Write(string.Join("\n", commands) + "\n");
        // Closing the input marks its end, so the game gets no commands beyond the ones given.
        game.StandardInput.Close();
        // All output is read before WaitForExit, so a full output pipe can't stall the game while
        // the test waits for it to exit.
        string output = game.StandardOutput.ReadToEnd();
        game.WaitForExit();
        // Blank lines are dropped and a trailing carriage return is trimmed, so each line compares
        // equal to plain strings such as "scene: 1" whatever line ending the game wrote.
        return output.Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToArray();
    }

    /// <summary>
    /// Overload resolution picks this form when the first argument is a string array, as with
    /// Play(ToTheOven, "show Hint", ...), and puts that shared prefix before the extra commands;
    /// calls made only of strings go to the params overload above.
    /// </summary>
    static string[] Play(string[] before, params string[] commands) => Play(before.Concat(commands).ToArray());

    /// <summary>What each `show NAME` printed, in order.</summary>
    static string[] Shown(string[] lines, string name) => lines.Where(l => l.StartsWith(name + " active=")).ToArray();

    static float[] Vector(string shown, string key)
    {
        // For "pos=(3.62, 8.00, 0.00)" and key "pos", the text after "pos=(" is taken up to the
        // first ')', giving "3.62, 8.00, 0.00".
        string numbers = shown.Split(key + "=(")[1].Split(')')[0];
        // Splitting on ", " gives three parts, parsed with the invariant culture so '.' is read as
        // the decimal point in any locale: here {3.62, 8, 0}.
        return numbers.Split(", ").Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
    }

    /// <summary>
    /// This returns the first position of an exact line, or -1 when the line is absent.
    /// </summary>
    static int Index(string[] lines, string line) => Array.IndexOf(lines, line);

    /// <summary>
    /// This takes the most recent scene line and throws if the game printed none.
    /// </summary>
    static string LastScene(string[] lines) => lines.Last(l => l.StartsWith("scene: "));

    [Fact]
    public void TitlePlaysMusicPulsesAndLoadsTheNextBuildWithAnInterstitial()
    {
        string[] lines = Play("wait 1.5", "show PlayBtn", "send Scene1 Policy", "send Scene1 NextBtnCall", "wait 0.5", "show Scene1", "wait 0.6");
        Assert.Contains("music: MainBgPizza", lines);
        // An x scale above 1.05 shows the button is pulsing larger after 1.5 seconds.
        Assert.True(Vector(Shown(lines, "PlayBtn")[0], "scale")[0] > 1.05f);
        Assert.Contains("url: https://policy.example/privcy-policy/", lines);
        // The click sound comes before the shown Scene1 state, and that state comes before the
        // load of build 1, so the click is heard before the scene changes.
        Assert.True(Index(lines, "sound: click") < Index(lines, Shown(lines, "Scene1")[0]));
        Assert.True(Index(lines, Shown(lines, "Scene1")[0]) < Index(lines, "scene: 1"));
        Assert.Contains("ad: interstitial interstitial-unit", lines);
        Assert.DoesNotContain(lines, l => l.Contains("Exception"));
    }

    [Fact]
    public void AdsShowWhatIsLoadedAndLoadAgainAfterAClose()
    {
        // Each ad is asked for two or three times in a row, so the counts below show which calls
        // only load and which show.
        string[] lines = Play("send ADScript ShowChartbost", "send ADScript ShowChartbost", "send ADScript ShowIntestitial",
            "send ADScript ShowIntestitial", "send ADScript ShowRewardedVideo", "send ADScript ShowRewardedVideo",
            "send ADScript ShowRewardedVideo", "send ADScript RemoveBanner", "send ADScript Policy");
        Assert.Contains("ad: banner banner-unit", lines);
        // Two Chartboost requests produce just one shown ad.
        Assert.Single(lines, l => l == "ad: chartboost interstitial Default");
        // Both interstitial requests print a line.
        Assert.Equal(2, lines.Count(l => l == "ad: interstitial interstitial-unit"));
        // The first call only loads; the second shows, and the closed video is loaded again.
        Assert.Equal(2, lines.Count(l => l == "ad: rewarded video rewarded-unit"));
        Assert.Contains("ad: banner removed", lines);
        Assert.Contains("url: https://privacy.example/privacy-policy/", lines);
    }

    [Fact]
    public void AnInterstitialAskedForWithNoneLoadedIsLoadedInstead()
    {
        // This test runs in this process rather than through Play, so Console output is captured
        // by swapping the writer.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            ADScript ads = new GameObject("ADScript").AddComponent<ADScript>();
            Player.Frame(0.02f);
            Admob.Instance().showInterstitial();
            ads.ShowIntestitial();
            // Across all captured output, exactly one line may start with "ad: interstitial".
            Assert.Single(output.ToString().Split('\n'), l => l.StartsWith("ad: interstitial"));
            // After these calls an interstitial is ready.
            Assert.True(Admob.Instance().isInterstitialReady());
        }
        finally
        {
            // The writer is restored in finally, so the redirect ends even when an assert fails.
            Console.SetOut(console);
        }
    }

    [Fact]
    public void GroceriesBringTheNextButtonFromTheEighthChoiceOnly()
    {
        // Range(1, 7) yields choices 1 to 7, one short of the eight this scene needs.
        string[] choices = Enumerable.Range(1, 7).Select(i => "send Scene2 ItemsSelect " + i).ToArray();
        string[] lines = Play(new[] { "load 1", "wait 0.5", "show g1" }.Concat(choices).ToArray(),
            "wait 1", "show nextbtn", "show Item1", "send Scene2 ItemsSelect 8", "wait 1", "show nextbtn", "show Item8", "send Scene2 NextScene");
        Assert.True(Vector(Shown(lines, "g1")[0], "scale")[0] > 1.05f);
        // This line is matched exactly, its three trailing spaces included.
        Assert.Contains("handler onRewardedVideoEvent---onAdLoaded   ", lines);
        // After seven choices the button is still up at y 8.00; after the eighth it is down at y
        // 2.71.
        Assert.Contains("pos=(3.62, 8.00, 0.00)", Shown(lines, "nextbtn")[0]);
        // The Complete sound is printed after the first nextbtn state, so it belongs to the eighth
        // choice.
        Assert.True(Index(lines, "sound: Complete") > Index(lines, Shown(lines, "nextbtn")[0]));
        Assert.Contains("pos=(-2.65, 1.17, 0.00)", Shown(lines, "Item1")[0]);
        Assert.Contains("pos=(3.62, 2.71, 0.00)", Shown(lines, "nextbtn")[1]);
        Assert.Contains("pos=(-3.16, -2.26, 0.00)", Shown(lines, "Item8")[0]);
        Assert.Equal("scene: 2", LastScene(lines));
    }

    [Fact]
    public void MeatsShowChartboostAndBringTheButtonFromTheFifthChoice()
    {
        // Range(1, 5) yields choices 1 to 5, and the button is already in place after them.
        string[] choices = Enumerable.Range(1, 5).Select(i => "send Scene2Meat MeatSelect " + i).ToArray();
        string[] lines = Play(new[] { "load 2" }.Concat(choices).ToArray(), "wait 1", "show Nextbtn", "show Meat1", "send Scene2Meat NextScene");
        // The Chartboost ad is printed after build 2 loads.
        Assert.True(Index(lines, "scene: 2") < Index(lines, "ad: chartboost interstitial Default"));
        Assert.Contains("pos=(3.62, 2.71, 0.00)", Shown(lines, "Nextbtn")[0]);
        Assert.Contains("pos=(-3.07, 1.06, 0.00)", Shown(lines, "Meat1")[0]);
        Assert.Equal("scene: 3", LastScene(lines));
    }

    [Fact]
    public void VegetablesStopPulsingWhenPlacedAndTheLastLoadsTheDough()
    {
        string[] choices = Enumerable.Range(1, 8).Select(i => "send Scene2Veg VegSelect " + i).ToArray();
        string[] lines = Play(new[] { "load 3", "wait 0.25", "show Veg1" }.Concat(choices).ToArray(),
            "wait 1.25", "show Veg1", "show Veg8", "show nextbtn", "send Scene2Veg NextScene");
        // At 0.25 seconds an unplaced vegetable is scaled below 0.95, part of its pulse.
        Assert.True(Vector(Shown(lines, "Veg1")[0], "scale")[0] < 0.95f);
        // Once placed, Veg1 sits at its spot with scale exactly 1 and no rotation, so it no longer
        // pulses.
        Assert.Contains("pos=(2.63, 1.30, 0.00) scale=(1.00, 1.00, 0.00) rot=(0.00, 0.00, 0.00)", Shown(lines, "Veg1")[1]);
        Assert.Contains("pos=(3.95, -1.41, 0.00) scale=(1.00, 1.00, 0.00)", Shown(lines, "Veg8")[0]);
        Assert.Contains("pos=(3.62, 2.71, 0.00)", Shown(lines, "nextbtn")[0]);
        Assert.True(Index(lines, "ad: interstitial interstitial-unit") < Index(lines, "scene: 4"));
    }

    [Fact]
    public void DoughItemsPourOnlyInsideTheBowlAndEachBringsTheNext()
    {
        // SelectMany makes wait/drag pairs for items 2 to 6: "wait 6", "drag item2 -2 1", and so
        // on, ten commands in all.
        string[] pours = Enumerable.Range(2, 5).SelectMany(i => new[] { "wait 6", "drag item" + i + " -2 1" }).ToArray();
        string[] layers = Enumerable.Range(1, 6).Select(i => "show item" + i + "l").ToArray();
        // Item1 is first dropped at (2, 2), away from the bowl at (-2.29, -0.49), and its layer
        // stays at scale 0; only the second drop, at (-2, 1), counts.
        string[] lines = Play(new[] { "load 4", "wait 3.1", "show bowl", "drag item1 2 2", "wait 1", "show item1l", "drag item1 -2 1" }.Concat(pours).ToArray(),
            new[] { "wait 5", "show item2", "show item3", "show item5", "show NextBtn" }.Concat(layers).Append("send Scene3 NextScene").ToArray());
        Assert.Contains("pos=(-2.29, -0.49, 0.00)", Shown(lines, "bowl")[0]);
        Assert.Contains("scale=(0.00, 0.00, 0.00)", Shown(lines, "item1l")[0]);
        // The bag-area message is printed only after that first check, so the drop outside the
        // bowl did not print it.
        Assert.True(Index(lines, "i'm in the bag area.") > Index(lines, Shown(lines, "item1l")[0]));
        // Substring(5) removes the "show " prefix, so "show item3l" becomes "item3l", and the last
        // state of each of the six layers must be at full scale.
        Assert.All(layers, l => Assert.Contains("scale=(1.00, 1.00, 1.00)", Shown(lines, l.Substring(5)).Last()));
        Assert.Contains("sprite=water-pouring", Shown(lines, "item2")[0]);
        Assert.Contains("sprite=oil-pouring", Shown(lines, "item3")[0]);
        Assert.Contains("sprite=egg-broken", Shown(lines, "item5")[0]);
        Assert.Contains("pos=(3.10, 2.50, 0.00)", Shown(lines, "NextBtn")[0]);
        Assert.Contains("sound: Complete", lines);
        Assert.Equal("scene: 5", LastScene(lines));
    }

    [Fact]
    public void MixingRunsWhileTheMixerIsInsideAndEndsOnceAfterTenSeconds()
    {
        // The mixer goes in at (0, 0), out to (5, 0) and in again; the second "load 5" replays the
        // scene after the mix has ended.
        string[] lines = Play("load 1", "load 5", "wait 1.1", "drag Mechine 0 0", "show M2", "drag Mechine 5 0", "show M2",
            "drag Mechine 0 0", "wait 2", "show MixLayer", "wait 9", "show Mechine", "show NextBtn", "load 5", "wait 3", "show MixLayer");
        Assert.Contains("ad: rewarded video rewarded-unit", lines);
        // Mix follows the mixer's position: true inside, false once it is dragged out.
        Assert.EndsWith("Mix=True", Shown(lines, "M2")[0]);
        Assert.EndsWith("Mix=False", Shown(lines, "M2")[1]);
        Assert.Contains("sprite=mix2", Shown(lines, "MixLayer")[0]);
        // After the ten seconds the mixer has moved to (12, 2).
        Assert.Contains("pos=(12.00, 2.00, 0.00)", Shown(lines, "Mechine")[0]);
        Assert.Contains("pos=(3.62, 2.71, 0.00)", Shown(lines, "NextBtn")[0]);
        // Exactly one Complete sound is expected even though more time passes and the scene is
        // loaded again.
        Assert.Single(lines, l => l == "sound: Complete");
        // The flag is off, so a replayed mix waits for the mixer.
        Assert.Contains("sprite=unmixed", Shown(lines, "MixLayer")[1]);
        Assert.DoesNotContain(lines, l => l.Contains("Exception"));
    }

    [Fact]
    public void RollingPoursTheBowlThenThePinRollsOnceAndLeaves()
    {
        // The bowl is dragged and emptied first; then the pin is dragged twice, once to roll the
        // dough and once after the Next button appears.
        string[] lines = Play("load 6", "wait 2.6", "show bowl", "drag bowl 2.5 0", "wait 10", "show bowl", "show tk2dCamera",
            "show RollerPin", "show RollerLayer", "show RollerLayer (1)", "drag RollerPin 10 0", "show RollerLayer (1)", "wait 4",
            "show NextBtn", "drag RollerPin 10 0", "show RollerPin", "send Scene4 NextScene");
        Assert.Contains("pos=(-2.00, -0.64, 0.00)", Shown(lines, "bowl")[0]);
        Assert.Contains("pos=(-10.00, 0.50, 0.00)", Shown(lines, "bowl")[1]);
        // The camera has moved 10 to the right; the Next button's x of 13.10 is 10 more than the
        // 3.10 it has in the dough scene.
        Assert.Contains("pos=(10.00, 0.00, -10.00)", Shown(lines, "tk2dCamera")[0]);
        Assert.Contains("pos=(9.58, -1.96, 0.00)", Shown(lines, "RollerPin")[0]);
        Assert.EndsWith("order=0", Shown(lines, "RollerLayer")[0]);
        Assert.EndsWith("order=5", Shown(lines, "RollerLayer (1)")[0]);
        // The second roller layer starts at order 5 and is rolling after the first drag.
        Assert.EndsWith("Rolling=True", Shown(lines, "RollerLayer (1)")[1]);
        Assert.Contains("pos=(13.10, 2.50, 0.00)", Shown(lines, "NextBtn")[0]);
        // After the second drag the pin has moved 11 down, from y -1.96 to -12.96.
        Assert.Contains("pos=(9.58, -12.96, 0.00)", Shown(lines, "RollerPin")[1]);
        Assert.True(Index(lines, "ad: interstitial interstitial-unit") < Index(lines, "scene: 7"));
    }

    [Fact]
    public void ToppingsGoUnderThePanThatIsCarriedIntoTheOven()
    {
        // One meat and one vegetable are placed before the pan is carried on, and the vegetable
        // clone is looked for after the scene change.
        string[] lines = Play("load 7", "wait 2.5", "show Pan", "send Scene5 ChessBtn", "show ChessSet", "send Scene5 ketchupBtn", "wait 3",
            "show KetchupLayer", "show ItemL1", "show Chess", "send Scene5 MeatSelect 1", "send Scene5 VegSelect 2", "wait 1.5",
            "show Meat1(Clone)", "show NextBtn", "send Scene5 NextScene", "wait 0.1", "show Veg2(Clone)");
        Assert.Contains("pos=(2.30, -0.35, 0.00)", Shown(lines, "Pan")[0]);
        Assert.Contains("active=True", Shown(lines, "ChessSet")[0]);
        Assert.Contains("scale=(1.00, 1.00, 1.00)", Shown(lines, "KetchupLayer")[0]);
        Assert.Contains("pos=(3.73, 0.00, 0.00)", Shown(lines, "ItemL1")[0]);
        Assert.Contains("pos=(-10.66, 1.78, 0.00)", Shown(lines, "Chess")[0]);
        float[] meat = Vector(Shown(lines, "Meat1(Clone)")[0], "pos");
        // A placed topping's position is checked only within a range around the pan at (2.30,
        // -0.35), not at an exact point.
        Assert.InRange(meat[0], 1f, 3.5f);
        Assert.InRange(meat[1], -1f, 1.5f);
        Assert.Contains("pos=(3.62, 2.71, 0.00)", Shown(lines, "NextBtn")[0]);
        // Veg2(Clone) is still found after build 8 loads, so it was carried along with the pan.
        Assert.True(Index(lines, "scene: 8") < Index(lines, Shown(lines, "Veg2(Clone)")[0]));
    }

    [Fact]
    public void BakingTurnsTheCrustAndServesThePizza()
    {
        string[] lines = Play(ToTheOven, "show Hint", "drag Pan -2 0", "wait 1", "show Pan", "send Scene6 StoveBtn", "show Grill",
            "show FireParticle", "wait 1.8", "show RollerLayer", "show ChessSet", "wait 10", "show SceneEat", "show Pan",
            "show RollerLayer", "show TaptoEat", "send Scene6 RateBtn");
        // Only the hint's x is fixed; its y is not checked.
        Assert.Contains("pos=(1.30, ", Shown(lines, "Hint")[0]);
        // Dropped at (-2, 0), the pan ends at (-1.50, -0.50) at scale (0.80, 0.50).
        Assert.Contains("pos=(-1.50, -0.50, 0.00) scale=(0.80, 0.50, 0.00)", Shown(lines, "Pan")[0]);
        Assert.Contains("sprite=grill-on", Shown(lines, "Grill")[0]);
        Assert.Contains("particles: FireParticle", lines);
        Assert.EndsWith("order=10", Shown(lines, "FireParticle")[0]);
        Assert.Contains("sprite=baked", Shown(lines, "RollerLayer")[0]);
        Assert.Contains("active=False", Shown(lines, "ChessSet")[0]);
        Assert.Contains("sound: wow", lines);
        Assert.Contains("pos=(0.00, 0.00, 0.00)", Shown(lines, "SceneEat")[0]);
        Assert.Contains("scale=(0.00, 0.00, 1.00)", Shown(lines, "Pan")[1]);
        Assert.Contains("pos=(0.00, 0.00, 0.00) scale=(1.00, 1.00, 1.00)", Shown(lines, "RollerLayer")[1]);
        Assert.Contains("scale=(1.00, 1.00, 1.00)", Shown(lines, "TaptoEat")[0]);
        // A rewarded-video handler line must appear after the "wow" sound, not before it.
        Assert.Contains(lines.SkipWhile(l => l != "sound: wow"), l => l.StartsWith("handler onRewardedVideoEvent"));
        Assert.Contains("url: https://play.google.com/store/apps/details?id=com.example.pasta.maker", lines);
    }

    [Theory]
    [InlineData("send Scene6 HomeBtn", 0)]
    [InlineData("send Scene6 ReplayBtn", 1)]
    [InlineData("key Escape", 7)]
    public void LeavingTheOvenDestroysThePanFirst(string command, int build)
    {
        // "show Pan" comes right after the command and before any wait, so the pan must already be
        // gone when the next scene is still pending.
        string[] lines = Play(ToTheOven, command, "show Pan", "wait 0.1");
        Assert.Contains("no object Pan", lines);
        Assert.Equal("scene: " + build, LastScene(lines));
    }

    [Fact]
    public void EatingLeavesABiteOnlyInsideThePizza()
    {
        // The first tap at (-2, 0) lands on the pizza and the second at (3, 0) lands outside it,
        // so only one bite mask and one eating sound are expected.
        string[] lines = Play(Baked, "tap -2 0", "show EatMask(Clone)", "tap 3 0", "send SceneEat Rate", "send SceneEat Home");
        Assert.Contains("sound: FinalSound", lines);
        Assert.Contains("pos=(-2.00, 0.00, 0.00)", Shown(lines, "EatMask(Clone)")[0]);
        Assert.Equal(2, lines.Count(l => l == "Rect Start"));
        Assert.Single(lines, l => l == "sound: eatingsound");
        Assert.Contains("url: https://play.google.com/store/apps/details?id=com.example.pasta.maker", lines);
        Assert.Equal("scene: 0", LastScene(lines));
    }

    [Fact]
    public void EscapeGoesToTheTitleAndQuitsFromIt()
    {
        string[] lines = Play("load 3", "key Escape 0.1", "show Scene1", "key Escape");
        // LastIndexOf compares with the final "scene: 0", not with any earlier one.
        Assert.True(Index(lines, "scene: 3") < Array.LastIndexOf(lines, "scene: 0"));
        // A key held for a few frames goes home only; quitting takes a new press.
        Assert.Single(Shown(lines, "Scene1"));
        Assert.Equal("quit", lines.Last());
    }

    [Fact]
    public void PlayButtonSwingsLinearlyBetweenPlusAndMinusTwentyDegrees()
    {
        string[] lines = Play("show PlayBtn", "wait 0.25", "show PlayBtn", "wait 0.25", "show PlayBtn", "wait 0.5", "show PlayBtn");
        // Only z, the third rotation value, is collected from each state.
        float[] z = Shown(lines, "PlayBtn").Select(s => Vector(s, "rot")[2]).ToArray();
        Assert.Equal(20, z[0]);
        // The ranges fit a linear swing of 0.5 seconds each way: near 0 at 0.25 s, near -20 at 0.5
        // s and back near 20 at 1.0 s, with room for time not landing exactly on those marks.
        Assert.InRange(z[1], -2f, 2f);
        Assert.InRange(z[2], -20f, -18f);
        Assert.InRange(z[3], 18f, 20f);
    }

    [Fact]
    public void SphereLoopsItsMoveThreeTimesScalesForEverAndTurns()
    {
        string[] lines = Play("load 9", "wait 2", "show Sphere", "wait 4", "show Sphere", "wait 3.5", "show Sphere");
        string[] shown = Shown(lines, "Sphere");
        // At 2 seconds the sphere is scaled to (1, 2, 2).
        Assert.Contains("scale=(1.00, 2.00, 2.00)", shown[0]);
        // Index 1 is y, which must be between 0 and 0.2 at 6 seconds.
        Assert.InRange(Vector(shown[1], "pos")[1], 0f, 0.2f);
        Assert.Contains("rot=(90.00, 180.00, 360.00)", shown[1]);
        // At 9.5 seconds the sphere is at (3, 4, 0).
        Assert.Contains("pos=(3.00, 4.00, 0.00)", shown[2]);
    }
}
