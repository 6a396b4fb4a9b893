/*
 * Holds the toggles YippeeModModule reads at each trigger, one bool per hooked event, grouped
 * under two sub-headers in the mod menu.
 */
using Celeste.Mod.UI;

namespace Celeste.Mod.YippeeMod;

public class YippeeModSettings : EverestModuleSettings {
    /// <summary>
    /// The three triggers in this group default to off; the thirteen in the next group default to
    /// on.
    /// </summary>
    [SettingSubHeader("Yippee Sillymaxxing Triggers")]
    public bool Dash { get; set; } = false;
    public bool UseRefill { get; set; } = false;
    public bool TouchTorch { get; set; } = false;

    [SettingSubHeader("Yippee Completion Triggers")]
    public bool LevelComplete { get; set; } = true;
    public bool LevelTransition { get; set; } = true;
    public bool TouchStrawberry { get; set; } = true;
    public bool CollectStrawberry { get; set; } = true;
    /// <summary>
    /// Spelled TouchCasette; the module reads it by this exact name.
    /// </summary>
    public bool TouchCasette { get; set; } = true;
    public bool TouchKey { get; set; } = true;
    public bool UseKey { get; set; } = true;
    public bool DashSwitch { get; set; } = true;
    public bool Checkpoint { get; set; } = true;
    public bool HeartCollect { get; set; } = true;
    public bool TouchStrawberrySeed { get; set; } = true;
    public bool AllStrawberrySeeds { get; set; } = true;
    public bool TheoDeath { get; set; } = true;
}
