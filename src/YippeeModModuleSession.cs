/*
 * Adds no fields; gives SessionType and the Session accessor a concrete type.
 */
namespace Celeste.Mod.YippeeMod;

public class YippeeModModuleSession : EverestModuleSession {
}
