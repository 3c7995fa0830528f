/*
 * Shared enumerations of colour codes and the actions a button can trigger.
 */
using UnityEngine;

public enum Col {W, Y, R, B, G, P, O, K};

public enum buttonAction {load, pause, move, moveToggle, restart, resetStats, calibrate, music, soundFx};
