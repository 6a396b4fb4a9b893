// Plays the host's part: loads the mod as Everest does and fires the game events it is given.
using Celeste;
using Celeste.Mod.YippeeMod;
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.Linq;

// LoadData has to run before the menu is built, because CreateModMenuSection reads each toggle's
// starting value from the settings object that LoadData creates.
YippeeModModule module = new YippeeModModule();
module.LoadData();
module.Load();

TextMenu menu = new TextMenu();
// Each item prints through its ToString, so a header prints as its title and a toggle as "Label:
// on" or "Label: off"; the tests compare exactly this text.
module.CreateModMenuSection(menu, false, null);
foreach (TextMenu.Item item in menu.Items) {
    Console.WriteLine(item);
}

Player player = new Player();
Level level = new Level();
Strawberry strawberry = new Strawberry();
StrawberrySeed seed = new StrawberrySeed();
Cassette cassette = new Cassette();
Key key = new Key();
HeartGem heart = new HeartGem();
Torch torch = new Torch();
DashSwitch dashSwitch = new DashSwitch();
Checkpoint checkpoint = new Checkpoint();
TheoCrystal theo = new TheoCrystal();
// Each name fires one game call, and the game classes route that call through hook fields, so any
// handler the mod has set runs around the game's own logic.
Dictionary<string, Action> events = new Dictionary<string, Action> {
    ["dash"] = player.DashBegin,
    ["refill"] = () => player.UseRefill(false),
    ["torch"] = () => torch.OnPlayer(player),
    ["complete"] = level.Complete,
    ["transition"] = () => level.TransitionTo(new LevelData(), Vector2.UnitX),
    ["strawberry"] = () => strawberry.OnPlayer(player),
    ["collect"] = strawberry.OnCollect,
    ["cassette"] = () => cassette.OnPlayer(player),
    ["key"] = () => key.OnPlayer(player),
    ["usekey"] = key.RegisterUsed,
    ["dashswitch"] = () => dashSwitch.OnDashed(player, Vector2.UnitX),
    ["checkpoint"] = () => checkpoint.TurnOn(true),
    ["heart"] = () => heart.Collect(player),
    ["seed"] = () => seed.OnPlayer(player),
    ["seeds"] = seed.OnAllCollected,
    ["theo"] = theo.Die,
    ["unload"] = module.Unload,
};

// Each argument is echoed after "> " so the output can be split per argument. A known event name
// fires its event, and a toggle label flips that setting through its Changed callback. Any other
// argument is only echoed.
foreach (string argument in args) {
    Console.WriteLine("> " + argument);
    if (events.TryGetValue(argument, out Action fire)) {
        fire();
    } else if (menu.Items.OfType<TextMenu.OnOff>().FirstOrDefault(toggle => toggle.Label == argument) is TextMenu.OnOff toggle) {
        toggle.Flip();
        Console.WriteLine(toggle);
    }
}
