/*
 * Plain enum sets for menu kinds and menu states, PlayerPrefsCollection keys, activity states,
 * music play mode, leaderboard score format and switch sides; no behavior is attached to them
 * here.
 */
using System;

[Serializable]
public enum MenuType
{
    MainMenu,
    GameMenu
}

public enum PlayerPrefsCollection
{
    LevelList,
    LastCompletedLevel,
    SoundVolume,
    RateUs
}

public enum ActivityStatusCollection
{
    Idle,
    Move,
    Push
}

[Serializable]
public enum MenuState
{
    None,
    Game,
    MainMenu,
    PauseGame,
    WinMenu,
    LooseMenu,
    LevelSelect
}
public enum MusicPlayerMode
{
    RandomPlay,
    NormalPlay
}

public enum LeaderboardType
{
    Numeric,
    Timer
}

public enum SwitchType
{
    OneSide,
    BothSides
}
