/*
 * Lists nulled, idle and eight walking directions, including diagonals, as debug animation states.
 */
using Godot;

namespace Game.Graphics {
    public enum DebugPlayerAnimationStatus {
        nulled,
        idle,
        nwalk,
        ewalk,
        swalk,
        wwalk,
        newalk,
        sewalk,
        swwalk,
        nwwalk
    }
}
