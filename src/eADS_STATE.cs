/*
 * Six ad states, from None at 0 through Instruction at 5.
 */
using UnityEngine;
using MiniJSON;
using Parse;

public enum eADS_STATE
{
    None = 0,
    Menu,
    GamePlay,
    LevelComplete,
    LevelFailed,
    Instruction
};
