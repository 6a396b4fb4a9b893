/*
 * Adds no fields; the module's SaveData accessor exposes this empty type.
 */
namespace Celeste.Mod.YippeeMod;

public class YippeeModModuleSaveData : EverestModuleSaveData {
}
