/*
 * Plays one sound event, "event:/yippee", whenever the player does one of a set of in-game
 * actions, each gated by its own toggle in YippeeModSettings. Load attaches two Everest level
 * events and fourteen MonoMod On hooks. Each hook runs the original game method and then, if the
 * matching setting is on, calls Yippee; some hooks also require a state condition. Settings are
 * read when a trigger happens, so menu changes apply at once. Unload removes the same handlers,
 * and every handler plays through the one SoundSource created in the constructor.
 */
using Celeste.Mod;
using Celeste.Mod.Meta;
using FMOD.Studio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Monocle;
using MonoMod.RuntimeDetour;
using MonoMod.Utils;
using System;

namespace Celeste.Mod.YippeeMod;

public class YippeeModModule : EverestModule {
    /// <summary>
    /// Set once by the constructor; the static Settings, Session and SaveData accessors cast the
    /// base-class fields through it.
    /// </summary>
    public static YippeeModModule Instance { get; private set; }

    public override Type SettingsType => typeof(YippeeModSettings);
    public static YippeeModSettings Settings => (YippeeModSettings) Instance._Settings;

    public override Type SessionType => typeof(YippeeModModuleSession);
    public static YippeeModModuleSession Session => (YippeeModModuleSession) Instance._Session;

    public override Type SaveDataType => typeof(YippeeModModuleSaveData);
    public static YippeeModModuleSaveData SaveData => (YippeeModModuleSaveData) Instance._SaveData;

    /// <summary>
    /// Shared by every trigger; created once in the constructor and reused by Yippee for each play.
    /// </summary>
    private SoundSource source;

    /// <summary>
    /// Adds nothing beyond the base class's menu section.
    /// </summary>
    public override void CreateModMenuSection(TextMenu menu, bool inGame, EventInstance snapshot) {
        base.CreateModMenuSection(menu, inGame, snapshot);
    }

    public YippeeModModule() {
        // The static accessors above all go through Instance, so it must be set before any of them
        // is read.
        Instance = this;
        source = new SoundSource();

        Logger.SetLogLevel(nameof(YippeeModModule), LogLevel.Info);
    }

    /// <summary>
    /// Every handler added here must be removed in Unload with the same method; the two lists match
    /// one for one.
    /// </summary>
    public override void Load() {
        Everest.Events.Level.OnComplete += OnComplete;
        Everest.Events.Level.OnTransitionTo += OnTransitionTo;

        On.Celeste.Strawberry.OnPlayer += Strawberry_OnPlayer;
        On.Celeste.Strawberry.OnCollect += Strawberry_OnCollect;
        On.Celeste.Cassette.OnPlayer += Cassette_OnPlayer;
        On.Celeste.Key.OnPlayer += Key_OnPlayer;
        On.Celeste.Key.RegisterUsed += Key_RegisterUsed;
        On.Celeste.DashSwitch.OnDashed += DashSwitch_OnDashed;
        On.Celeste.Checkpoint.TurnOn += Checkpoint_TurnOn;
        On.Celeste.HeartGem.Collect += HeartGem_Collect;
        On.Celeste.StrawberrySeed.OnPlayer += StrawberrySeed_OnPlayer;
        On.Celeste.StrawberrySeed.OnAllCollected += StrawberrySeed_OnAllCollected;
        On.Celeste.Player.DashBegin += Player_DashBegin;
        On.Celeste.Player.UseRefill += Player_UseRefill;
        On.Celeste.TheoCrystal.Die += TheoCrystal_Die;
        On.Celeste.Torch.OnPlayer += Torch_OnPlayer;
    }

    private void StrawberrySeed_OnAllCollected(On.Celeste.StrawberrySeed.orig_OnAllCollected orig, StrawberrySeed self) {
        orig(self);
        if (Settings.AllStrawberrySeeds) {
            Yippee();
        }
    }

    private void StrawberrySeed_OnPlayer(On.Celeste.StrawberrySeed.orig_OnPlayer orig, StrawberrySeed self, Player player) {
        orig(self, player);
        if (Settings.TouchStrawberrySeed) {
            Yippee();
        }
    }

    /// <summary>
    /// Plays for every result except Rebound; the result is returned unchanged, so the game sees
    /// the original collision outcome.
    /// </summary>
    private DashCollisionResults DashSwitch_OnDashed(On.Celeste.DashSwitch.orig_OnDashed orig, DashSwitch self, Player player, Vector2 direction) {
        DashCollisionResults result = orig(self, player, direction);
        if (result != DashCollisionResults.Rebound && Settings.DashSwitch) {
            Yippee();
        }
        return result;
    }

    /// <summary>
    /// Plays only when the original returns true; a false result is passed straight back without
    /// sound.
    /// </summary>
    private bool Player_UseRefill(On.Celeste.Player.orig_UseRefill orig, Player self, bool twoDashes) {
        bool original = orig(self, twoDashes);
        if (!original) return original;
        if (Settings.UseRefill) {
            Yippee();
        }
        return original;
    }

    private void HeartGem_Collect(On.Celeste.HeartGem.orig_Collect orig, HeartGem self, Player player) {
        orig(self, player);
        if (Settings.HeartCollect) {
            Yippee();
        }
    }

    /// <summary>
    /// The checks run before orig, so they see the checkpoint's state before this TurnOn; an
    /// invisible or already triggered checkpoint gives no sound.
    /// </summary>
    private void Checkpoint_TurnOn(On.Celeste.Checkpoint.orig_TurnOn orig, Checkpoint self, bool animate) {
        if (self.Visible && !self.triggered && Settings.Checkpoint) {
            Yippee();
        }

        orig(self, animate);
    }

    /// <summary>
    /// Same order as Checkpoint_TurnOn: lit is read before orig, so touching a torch that is
    /// already lit is silent.
    /// </summary>
    private void Torch_OnPlayer(On.Celeste.Torch.orig_OnPlayer orig, Torch self, Player player) {
        if (!self.lit && Settings.TouchTorch) {
            Yippee();
        }

        orig(self, player);
    }

    /// <summary>
    /// dead is read before orig, so a Die call on a crystal already marked dead plays nothing.
    /// </summary>
    private void TheoCrystal_Die(On.Celeste.TheoCrystal.orig_Die orig, TheoCrystal self) {
        if (!self.dead && Settings.TheoDeath) {
            Yippee();
        }
        orig(self);
    }

    private void Cassette_OnPlayer(On.Celeste.Cassette.orig_OnPlayer orig, Cassette self, Player player) {
        orig(self, player);
        if (Settings.TouchCasette) {
            Yippee();
        }
    }

    private void Key_RegisterUsed(On.Celeste.Key.orig_RegisterUsed orig, Key self) {
        orig(self);
        if (Settings.UseKey) {
            Yippee();
        }
    }

    private void Key_OnPlayer(On.Celeste.Key.orig_OnPlayer orig, Key self, Player player) {
        orig(self, player);
        if (Settings.TouchKey) {
            Yippee();
        }
    }

    private void Strawberry_OnCollect(On.Celeste.Strawberry.orig_OnCollect orig, Strawberry self) {
        orig(self);
        if (Settings.CollectStrawberry) {
            Yippee();
        }
    }

    /// <summary>
    /// collected is checked before orig, so touching a strawberry that is already collected is
    /// silent; the collection itself is covered separately by Strawberry_OnCollect.
    /// </summary>
    private void Strawberry_OnPlayer(On.Celeste.Strawberry.orig_OnPlayer orig, Strawberry self, Player player) {
        if (!self.collected && Settings.TouchStrawberry) {
            Yippee();
        }
        orig(self, player);
    }

    /// <summary>
    /// Fires at each dash start when Dash is on, after the original has run.
    /// </summary>
    private void Player_DashBegin(On.Celeste.Player.orig_DashBegin orig, Player self) {
        orig(self);
        if (Settings.Dash) {
            Yippee();
        }
    }

    /// <summary>
    /// The parameters are unused; any room transition plays the sound when LevelTransition is on.
    /// </summary>
    private void OnTransitionTo(Level level, LevelData next, Vector2 direction) {
        if (Settings.LevelTransition) {
            Yippee();
        }
    }

    private void OnComplete(Level level) {
        if (Settings.LevelComplete) {
            Yippee();
        }
    }

    /// <summary>
    /// Every trigger ends here; each call asks the shared source to play the same event path.
    /// </summary>
    private void Yippee() {
        source.Play("event:/yippee");
    }

    /// <summary>
    /// Removes each handler Load added, so none of these hooks or events call into this module
    /// afterwards.
    /// </summary>
    public override void Unload() {
        Everest.Events.Level.OnComplete -= OnComplete;
        Everest.Events.Level.OnTransitionTo -= OnTransitionTo;

        On.Celeste.Strawberry.OnPlayer -= Strawberry_OnPlayer;
        On.Celeste.Strawberry.OnCollect -= Strawberry_OnCollect;
        On.Celeste.Cassette.OnPlayer -= Cassette_OnPlayer;
        On.Celeste.Key.OnPlayer -= Key_OnPlayer;
        On.Celeste.Key.RegisterUsed -= Key_RegisterUsed;
        On.Celeste.DashSwitch.OnDashed -= DashSwitch_OnDashed;
        On.Celeste.Checkpoint.TurnOn -= Checkpoint_TurnOn;
        On.Celeste.HeartGem.Collect -= HeartGem_Collect;
        On.Celeste.StrawberrySeed.OnPlayer -= StrawberrySeed_OnPlayer;
        On.Celeste.StrawberrySeed.OnAllCollected -= StrawberrySeed_OnAllCollected;
        On.Celeste.Player.DashBegin -= Player_DashBegin;
        On.Celeste.Player.UseRefill -= Player_UseRefill;
        On.Celeste.TheoCrystal.Die -= TheoCrystal_Die;
        On.Celeste.Torch.OnPlayer -= Torch_OnPlayer;
    }
}
