// Stands in for the game Celeste and its mod loader Everest (with Monocle, FMOD and MonoMod's hooks),
// which can't run here: only what the mod calls, doing the plainest real thing.
using Celeste.Mod.UI;
using FMOD.Studio;
using Microsoft.Xna.Framework;
using Monocle;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Monocle {
    public class Entity {
        public bool Visible = true;
    }
}

namespace FMOD.Studio {
    public class EventInstance {
    }
}

namespace Celeste.Mod.Meta {
    internal class Unused { }
}

namespace MonoMod.RuntimeDetour {
    internal class Unused { }
}

namespace MonoMod.Utils {
    internal class Unused { }
}

namespace Celeste.Mod.UI {
    public class SettingSubHeaderAttribute : Attribute {
        public string Title;

        public SettingSubHeaderAttribute(string title) {
            Title = title;
        }
    }
}

namespace Celeste.Mod {
    public class EverestModuleSettings {
    }

    public class EverestModuleSession {
    }

    public class EverestModuleSaveData {
    }

    public abstract class EverestModule {
        public abstract Type SettingsType { get; }
        public abstract Type SessionType { get; }
        public abstract Type SaveDataType { get; }
        public EverestModuleSettings _Settings;
        public EverestModuleSession _Session;
        public EverestModuleSaveData _SaveData;

        public abstract void Load();
        public abstract void Unload();

        public void LoadData() {
            _Settings = (EverestModuleSettings) Activator.CreateInstance(SettingsType);
            _Session = (EverestModuleSession) Activator.CreateInstance(SessionType);
            _SaveData = (EverestModuleSaveData) Activator.CreateInstance(SaveDataType);
        }

        /// <summary>
        /// Only bool properties become menu items in this stub (as OnOff toggles labelled with the
        /// raw property name), while Everest's version also builds options for other setting types
        /// such as enums and ints.
        /// </summary>
        public virtual void CreateModMenuSection(TextMenu menu, bool inGame, EventInstance snapshot) {
            foreach (PropertyInfo setting in SettingsType.GetProperties()) {
                if (setting.GetCustomAttribute<SettingSubHeaderAttribute>() is SettingSubHeaderAttribute header) {
                    menu.Items.Add(new TextMenu.SubHeader { Title = header.Title });
                }
                if (setting.PropertyType == typeof(bool)) {
                    menu.Items.Add(new TextMenu.OnOff { Label = setting.Name, On = (bool) setting.GetValue(_Settings), Changed = on => setting.SetValue(_Settings, on) });
                }
            }
        }
    }

    public enum LogLevel {
        Info
    }

    public static class Logger {
        /// <summary>
        /// This stub ignores both arguments, unlike Everest's Logger, which sets the minimum level
        /// logged for that tag.
        /// </summary>
        public static void SetLogLevel(string tag, LogLevel level) { }
    }

    public static class Everest {
        public static class Events {
            public static class Level {
                public static Action<global::Celeste.Level> OnComplete;
                public static Action<global::Celeste.Level, LevelData, Vector2> OnTransitionTo;
            }
        }
    }
}

namespace Celeste {
    public class TextMenu {
        public List<Item> Items = new List<Item>();

        public abstract class Item {
        }

        public class SubHeader : Item {
            public string Title;

            public override string ToString() => Title;
        }

        public class OnOff : Item {
            public string Label;
            public bool On;
            public Action<bool> Changed;

            public void Flip() {
                On = !On;
                Changed(On);
            }

            public override string ToString() => Label + (On ? ": on" : ": off");
        }
    }

    public class SoundSource {
        /// <summary>
        /// Writes the path to the console instead of playing the FMOD event the way the game's
        /// SoundSource does; the tests count these lines.
        /// </summary>
        public void Play(string path) {
            Console.WriteLine("play " + path);
        }
    }

    public class LevelData {
    }

    public class Level {
        public void Complete() => Mod.Everest.Events.Level.OnComplete?.Invoke(this);

        public void TransitionTo(LevelData next, Vector2 direction) => Mod.Everest.Events.Level.OnTransitionTo?.Invoke(this, next, direction);
    }

    public enum DashCollisionResults {
        NormalCollision,
        Rebound
    }

    public class Player : Entity {
        public int Dashes = 1;

        /// <summary>
        /// Each hook here is a plain delegate field, so hooks added with += are all called with the
        /// bare original, and a Func returns only the last hook's result. MonoMod's On hooks chain
        /// instead, with each orig running the next hook.
        /// </summary>
        public void DashBegin() => (On.Celeste.Player.DashBegin ?? ((orig, self) => orig(self)))(self => self.Dashes = Math.Max(0, self.Dashes - 1), this);

        public bool UseRefill(bool twoDashes) => (On.Celeste.Player.UseRefill ?? ((orig, self, two) => orig(self, two)))((self, two) => {
            int refilled = two ? 2 : 1;
            if (self.Dashes >= refilled) return false;
            self.Dashes = refilled;
            return true;
        }, this, twoDashes);
    }

    public class Strawberry : Entity {
        public bool collected;

        public void OnPlayer(Player player) => (On.Celeste.Strawberry.OnPlayer ?? ((orig, self, p) => orig(self, p)))((self, p) => { }, this, player);

        public void OnCollect() => (On.Celeste.Strawberry.OnCollect ?? ((orig, self) => orig(self)))(self => self.collected = true, this);
    }

    public class StrawberrySeed : Entity {
        public void OnPlayer(Player player) => (On.Celeste.StrawberrySeed.OnPlayer ?? ((orig, self, p) => orig(self, p)))((self, p) => { }, this, player);

        public void OnAllCollected() => (On.Celeste.StrawberrySeed.OnAllCollected ?? ((orig, self) => orig(self)))(self => { }, this);
    }

    public class Cassette : Entity {
        public void OnPlayer(Player player) => (On.Celeste.Cassette.OnPlayer ?? ((orig, self, p) => orig(self, p)))((self, p) => { }, this, player);
    }

    public class Key : Entity {
        public void OnPlayer(Player player) => (On.Celeste.Key.OnPlayer ?? ((orig, self, p) => orig(self, p)))((self, p) => { }, this, player);

        public void RegisterUsed() => (On.Celeste.Key.RegisterUsed ?? ((orig, self) => orig(self)))(self => { }, this);
    }

    public class HeartGem : Entity {
        public void Collect(Player player) => (On.Celeste.HeartGem.Collect ?? ((orig, self, p) => orig(self, p)))((self, p) => { }, this, player);
    }

    public class DashSwitch : Entity {
        public bool pressed;

        public DashCollisionResults OnDashed(Player player, Vector2 direction) => (On.Celeste.DashSwitch.OnDashed ?? ((orig, self, p, d) => orig(self, p, d)))((self, p, d) => {
            if (self.pressed) return DashCollisionResults.Rebound;
            self.pressed = true;
            return DashCollisionResults.NormalCollision;
        }, this, player, direction);
    }

    public class Checkpoint : Entity {
        public bool triggered;

        public void TurnOn(bool animate) => (On.Celeste.Checkpoint.TurnOn ?? ((orig, self, a) => orig(self, a)))((self, a) => self.triggered = true, this, animate);
    }

    public class TheoCrystal : Entity {
        public bool dead;

        public void Die() => (On.Celeste.TheoCrystal.Die ?? ((orig, self) => orig(self)))(self => self.dead = true, this);
    }

    public class Torch : Entity {
        public bool lit;

        public void OnPlayer(Player player) => (On.Celeste.Torch.OnPlayer ?? ((orig, self, p) => orig(self, p)))((self, p) => self.lit = true, this, player);
    }
}

namespace On.Celeste {
    using Celeste = global::Celeste;

    public static class Player {
        public delegate void orig_DashBegin(Celeste.Player self);
        public delegate bool orig_UseRefill(Celeste.Player self, bool twoDashes);
        public static Action<orig_DashBegin, Celeste.Player> DashBegin;
        public static Func<orig_UseRefill, Celeste.Player, bool, bool> UseRefill;
    }

    public static class Strawberry {
        public delegate void orig_OnPlayer(Celeste.Strawberry self, Celeste.Player player);
        public delegate void orig_OnCollect(Celeste.Strawberry self);
        public static Action<orig_OnPlayer, Celeste.Strawberry, Celeste.Player> OnPlayer;
        public static Action<orig_OnCollect, Celeste.Strawberry> OnCollect;
    }

    public static class StrawberrySeed {
        public delegate void orig_OnPlayer(Celeste.StrawberrySeed self, Celeste.Player player);
        public delegate void orig_OnAllCollected(Celeste.StrawberrySeed self);
        public static Action<orig_OnPlayer, Celeste.StrawberrySeed, Celeste.Player> OnPlayer;
        public static Action<orig_OnAllCollected, Celeste.StrawberrySeed> OnAllCollected;
    }

    public static class Cassette {
        public delegate void orig_OnPlayer(Celeste.Cassette self, Celeste.Player player);
        public static Action<orig_OnPlayer, Celeste.Cassette, Celeste.Player> OnPlayer;
    }

    public static class Key {
        public delegate void orig_OnPlayer(Celeste.Key self, Celeste.Player player);
        public delegate void orig_RegisterUsed(Celeste.Key self);
        public static Action<orig_OnPlayer, Celeste.Key, Celeste.Player> OnPlayer;
        public static Action<orig_RegisterUsed, Celeste.Key> RegisterUsed;
    }

    public static class HeartGem {
        public delegate void orig_Collect(Celeste.HeartGem self, Celeste.Player player);
        public static Action<orig_Collect, Celeste.HeartGem, Celeste.Player> Collect;
    }

    public static class DashSwitch {
        public delegate Celeste.DashCollisionResults orig_OnDashed(Celeste.DashSwitch self, Celeste.Player player, Vector2 direction);
        public static Func<orig_OnDashed, Celeste.DashSwitch, Celeste.Player, Vector2, Celeste.DashCollisionResults> OnDashed;
    }

    public static class Checkpoint {
        public delegate void orig_TurnOn(Celeste.Checkpoint self, bool animate);
        public static Action<orig_TurnOn, Celeste.Checkpoint, bool> TurnOn;
    }

    public static class TheoCrystal {
        public delegate void orig_Die(Celeste.TheoCrystal self);
        public static Action<orig_Die, Celeste.TheoCrystal> Die;
    }

    public static class Torch {
        public delegate void orig_OnPlayer(Celeste.Torch self, Celeste.Player player);
        public static Action<orig_OnPlayer, Celeste.Torch, Celeste.Player> OnPlayer;
    }
}
