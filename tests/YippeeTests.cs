/*
 * Runs the built example program as a child process with an argument list and checks its standard
 * output. Each test checks either the printed menu or how many "play event:/yippee" lines follow
 * each echoed argument. A setting is switched by putting its label ahead of the events, since the
 * example handles arguments in order and flips a toggle whose label matches.
 */
using System.Diagnostics;
using System.Linq;
using Xunit;

namespace YippeeMod.Tests;

public class YippeeTests {
    private static string Run(string arguments) {
        using Process example = Process.Start(new ProcessStartInfo("dotnet", "example.dll " + arguments) { RedirectStandardOutput = true });
        return example.StandardOutput.ReadToEnd();
    }

    private static int[] Plays(string arguments) {
        // Splitting on "> " leaves the menu text as the first chunk, which Skip drops, then gives
        // one chunk per argument; for example, "dash refill" gives a count for dash and then one
        // for refill.
        return Run(arguments).Split("> ").Skip(1).Select(part => part.Split('\n').Count(line => line == "play event:/yippee")).ToArray();
    }

    [Fact]
    public void MenuShowsHeadersAndTogglesWithDefaults() {
        // The first three toggles start off and the rest start on, which the theory's on column
        // relies on.
        Assert.Equal("Yippee Sillymaxxing Triggers\nDash: off\nUseRefill: off\nTouchTorch: off\nYippee Completion Triggers\n"
            + "LevelComplete: on\nLevelTransition: on\nTouchStrawberry: on\nCollectStrawberry: on\nTouchCasette: on\nTouchKey: on\nUseKey: on\n"
            + "DashSwitch: on\nCheckpoint: on\nHeartCollect: on\nTouchStrawberrySeed: on\nAllStrawberrySeeds: on\nTheoDeath: on\n", Run(""));
    }

    [Theory]
    [InlineData("dash", "Dash", false)]
    [InlineData("dash refill", "UseRefill", false)]
    [InlineData("torch", "TouchTorch", false)]
    [InlineData("complete", "LevelComplete", true)]
    [InlineData("transition", "LevelTransition", true)]
    [InlineData("strawberry", "TouchStrawberry", true)]
    [InlineData("collect", "CollectStrawberry", true)]
    [InlineData("cassette", "TouchCasette", true)]
    [InlineData("key", "TouchKey", true)]
    [InlineData("usekey", "UseKey", true)]
    [InlineData("dashswitch", "DashSwitch", true)]
    [InlineData("checkpoint", "Checkpoint", true)]
    [InlineData("heart", "HeartCollect", true)]
    [InlineData("seed", "TouchStrawberrySeed", true)]
    [InlineData("seeds", "AllStrawberrySeeds", true)]
    [InlineData("theo", "TheoDeath", true)]
    public void EventPlaysOnceWhenItsToggleIsOn(string events, string toggle, bool on) {
        // Runs once with the defaults, then again with the toggle flipped first, and expects the
        // play count to invert.
        Assert.Equal(on ? 1 : 0, Plays(events).Sum());
        Assert.Equal(on ? 0 : 1, Plays(toggle + " " + events).Sum());
    }

    [Fact]
    public void NothingPlaysWhenTheEventChangesNothing() {
        // Both toggle labels play nothing, and each repeated event plays only the first time. The
        // final refill plays nothing because Dashes starts at 1, so UseRefill returns false
        // without changing anything.
        Assert.Equal(new[] { 0, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 0 },
            Plays("TouchTorch UseRefill collect strawberry torch torch theo theo checkpoint checkpoint dashswitch dashswitch refill"));
    }

    [Fact]
    public void UnloadStopsAllTriggers() {
        // After unload, none of the events plays.
        Assert.Equal(new[] { 0, 0, 0, 0 }, Plays("unload complete transition collect"));
    }
}
