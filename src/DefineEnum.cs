/// <summary>
/// Game modes as Game.GameMode holds them (1 arcade, 2 mech, 3 survivor, 4 vs). Person compares
/// them with that int, so they stay int constants.
/// </summary>
public static class GAMEMODE
{
	public const int GM_BOSS = 2;
	public const int GM_HEROINE = 4;
}

namespace DefineEnum { }
