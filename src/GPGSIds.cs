/// <summary>
/// Holds the identifier strings for achievements and leaderboards as public constants, so code can
/// refer to them by name instead of repeating literals. Because they are const, each value is
/// copied into the compiled code of every caller, so changing one means rebuilding the code that
/// uses it. The class has no state and no methods, and its members are not grouped in any order, so
/// look entries up by name rather than by position.
/// </summary>
public static class GPGSIds
{
	/// <summary>
	/// Achievement names pair a planet colour (green, red, yellow, blue or brown) with a suffix
	/// such as player, fan or freak. Each constant's string value is its own name upper-cased with
	/// "_ID" appended, for example achievement_green_planet_fan holds
	/// "ACHIEVEMENT_GREEN_PLANET_FAN_ID". Since names are unique within the class, the values are
	/// unique too, and a new entry should follow the same rule to stay consistent.
	/// </summary>
	public const string achievement_green_planet_freak = "ACHIEVEMENT_GREEN_PLANET_FREAK_ID";
	public const string achievement_green_planet_fan = "ACHIEVEMENT_GREEN_PLANET_FAN_ID";
	/// <summary>
	/// Leaderboard names read world, then a double underscore, then level: leaderboard_world_1__1
	/// is world 1, level 1, and leaderboard_world_2__10 is world 2, level 10. Across the class
	/// every world from 1 to 5 has levels 1 to 12. They are declared out of order, for example
	/// world 1 level 4 sits near the end, so check the whole list before adding one.
	/// </summary>
	public const string leaderboard_world_1__1 = "LEADERBOARD_WORLD_1__1_ID";
	public const string leaderboard_world_1__2 = "LEADERBOARD_WORLD_1__2_ID";
	public const string leaderboard_world_1__3 = "LEADERBOARD_WORLD_1__3_ID";
	/// <summary>
	/// The star_ achievements (saver, hoarder, collector and gatherer) carry no planet colour, like
	/// planet_destroyer and planet_smasher further down.
	/// </summary>
	public const string achievement_star_saver = "ACHIEVEMENT_STAR_SAVER_ID";
	public const string achievement_star_hoarder = "ACHIEVEMENT_STAR_HOARDER_ID";
	public const string leaderboard_world_1__6 = "LEADERBOARD_WORLD_1__6_ID";
	public const string leaderboard_world_1__7 = "LEADERBOARD_WORLD_1__7_ID";
	public const string leaderboard_world_1__8 = "LEADERBOARD_WORLD_1__8_ID";
	public const string leaderboard_world_1__9 = "LEADERBOARD_WORLD_1__9_ID";
	public const string leaderboard_world_4__1 = "LEADERBOARD_WORLD_4__1_ID";
	public const string leaderboard_world_4__2 = "LEADERBOARD_WORLD_4__2_ID";
	public const string leaderboard_world_4__3 = "LEADERBOARD_WORLD_4__3_ID";
	public const string leaderboard_world_4__4 = "LEADERBOARD_WORLD_4__4_ID";
	public const string leaderboard_world_4__5 = "LEADERBOARD_WORLD_4__5_ID";
	public const string leaderboard_world_4__6 = "LEADERBOARD_WORLD_4__6_ID";
	public const string leaderboard_world_4__7 = "LEADERBOARD_WORLD_4__7_ID";
	public const string leaderboard_world_4__8 = "LEADERBOARD_WORLD_4__8_ID";
	public const string leaderboard_world_4__9 = "LEADERBOARD_WORLD_4__9_ID";
	public const string achievement_brown_planet_player = "ACHIEVEMENT_BROWN_PLANET_PLAYER_ID";
	public const string leaderboard_world_2__10 = "LEADERBOARD_WORLD_2__10_ID";
	public const string leaderboard_world_2__11 = "LEADERBOARD_WORLD_2__11_ID";
	public const string leaderboard_world_2__12 = "LEADERBOARD_WORLD_2__12_ID";
	public const string achievement_star_collector = "ACHIEVEMENT_STAR_COLLECTOR_ID";
	public const string achievement_brown_planet_fan = "ACHIEVEMENT_BROWN_PLANET_FAN_ID";
	public const string achievement_green_planet = "ACHIEVEMENT_GREEN_PLANET_ID";
	public const string leaderboard_world_5__10 = "LEADERBOARD_WORLD_5__10_ID";
	public const string leaderboard_world_5__11 = "LEADERBOARD_WORLD_5__11_ID";
	public const string leaderboard_world_5__12 = "LEADERBOARD_WORLD_5__12_ID";
	/// <summary>
	/// Besides the per-level boards, each world from 1 to 5 has exactly one _marathon board, which
	/// carries no level number.
	/// </summary>
	public const string leaderboard_world_4_marathon = "LEADERBOARD_WORLD_4_MARATHON_ID";
	public const string achievement_blue_planet_freak = "ACHIEVEMENT_BLUE_PLANET_FREAK_ID";
	/// <summary>
	/// A the_unstoppable_ achievement exists for each of the five planet colours.
	/// </summary>
	public const string achievement_the_unstoppable_green_planet = "ACHIEVEMENT_THE_UNSTOPPABLE_GREEN_PLANET_ID";
	public const string achievement_the_unstoppable_red_planet = "ACHIEVEMENT_THE_UNSTOPPABLE_RED_PLANET_ID";
	public const string achievement_red_planet_fan = "ACHIEVEMENT_RED_PLANET_FAN_ID";
	public const string achievement_red_planet_freak = "ACHIEVEMENT_RED_PLANET_FREAK_ID";
	public const string achievement_the_unstoppable_yellow_planet = "ACHIEVEMENT_THE_UNSTOPPABLE_YELLOW_PLANET_ID";
	public const string leaderboard_world_3__1 = "LEADERBOARD_WORLD_3__1_ID";
	public const string leaderboard_world_3__2 = "LEADERBOARD_WORLD_3__2_ID";
	public const string leaderboard_world_3__3 = "LEADERBOARD_WORLD_3__3_ID";
	public const string leaderboard_world_3__4 = "LEADERBOARD_WORLD_3__4_ID";
	public const string leaderboard_world_3__5 = "LEADERBOARD_WORLD_3__5_ID";
	public const string leaderboard_world_3__6 = "LEADERBOARD_WORLD_3__6_ID";
	public const string leaderboard_world_3__7 = "LEADERBOARD_WORLD_3__7_ID";
	public const string leaderboard_world_3__8 = "LEADERBOARD_WORLD_3__8_ID";
	public const string leaderboard_world_3__9 = "LEADERBOARD_WORLD_3__9_ID";
	public const string leaderboard_world_1__5 = "LEADERBOARD_WORLD_1__5_ID";
	public const string achievement_blue_planet_player = "ACHIEVEMENT_BLUE_PLANET_PLAYER_ID";
	public const string achievement_the_unstoppable_blue_planet = "ACHIEVEMENT_THE_UNSTOPPABLE_BLUE_PLANET_ID";
	public const string leaderboard_world_3__10 = "LEADERBOARD_WORLD_3__10_ID";
	public const string leaderboard_world_3__11 = "LEADERBOARD_WORLD_3__11_ID";
	public const string leaderboard_world_3__12 = "LEADERBOARD_WORLD_3__12_ID";
	public const string achievement_star_gatherer = "ACHIEVEMENT_STAR_GATHERER_ID";
	public const string achievement_yellow_planet = "ACHIEVEMENT_YELLOW_PLANET_ID";
	public const string achievement_brown_planet = "ACHIEVEMENT_BROWN_PLANET_ID";
	public const string leaderboard_world_3_marathon = "LEADERBOARD_WORLD_3_MARATHON_ID";
	public const string achievement_red_planet_player = "ACHIEVEMENT_RED_PLANET_PLAYER_ID";
	public const string achievement_the_unstoppable_brown_planet = "ACHIEVEMENT_THE_UNSTOPPABLE_BROWN_PLANET_ID";
	public const string leaderboard_world_5_marathon = "LEADERBOARD_WORLD_5_MARATHON_ID";
	public const string achievement_yellow_planet_player = "ACHIEVEMENT_YELLOW_PLANET_PLAYER_ID";
	public const string achievement_yellow_planet_fan = "ACHIEVEMENT_YELLOW_PLANET_FAN_ID";
	public const string leaderboard_world_5__9 = "LEADERBOARD_WORLD_5__9_ID";
	public const string leaderboard_world_1__12 = "LEADERBOARD_WORLD_1__12_ID";
	public const string leaderboard_world_2__1 = "LEADERBOARD_WORLD_2__1_ID";
	public const string leaderboard_world_2__2 = "LEADERBOARD_WORLD_2__2_ID";
	public const string leaderboard_world_2__3 = "LEADERBOARD_WORLD_2__3_ID";
	public const string leaderboard_world_2__4 = "LEADERBOARD_WORLD_2__4_ID";
	public const string achievement_blue_planet_fan = "ACHIEVEMENT_BLUE_PLANET_FAN_ID";
	public const string leaderboard_world_2__6 = "LEADERBOARD_WORLD_2__6_ID";
	public const string leaderboard_world_2__7 = "LEADERBOARD_WORLD_2__7_ID";
	public const string leaderboard_world_2__8 = "LEADERBOARD_WORLD_2__8_ID";
	public const string leaderboard_world_2__9 = "LEADERBOARD_WORLD_2__9_ID";
	public const string leaderboard_world_1__10 = "LEADERBOARD_WORLD_1__10_ID";
	public const string leaderboard_world_1__11 = "LEADERBOARD_WORLD_1__11_ID";
	public const string leaderboard_world_5__1 = "LEADERBOARD_WORLD_5__1_ID";
	public const string leaderboard_world_5__2 = "LEADERBOARD_WORLD_5__2_ID";
	public const string leaderboard_world_5__3 = "LEADERBOARD_WORLD_5__3_ID";
	public const string leaderboard_world_5__4 = "LEADERBOARD_WORLD_5__4_ID";
	public const string leaderboard_world_5__5 = "LEADERBOARD_WORLD_5__5_ID";
	public const string leaderboard_world_5__6 = "LEADERBOARD_WORLD_5__6_ID";
	public const string leaderboard_world_5__7 = "LEADERBOARD_WORLD_5__7_ID";
	public const string leaderboard_world_5__8 = "LEADERBOARD_WORLD_5__8_ID";
	public const string achievement_blue_planet = "ACHIEVEMENT_BLUE_PLANET_ID";
	public const string leaderboard_world_1__4 = "LEADERBOARD_WORLD_1__4_ID";
	public const string leaderboard_world_2__5 = "LEADERBOARD_WORLD_2__5_ID";
	public const string achievement_brown_planet_freak = "ACHIEVEMENT_BROWN_PLANET_FREAK_ID";
	public const string leaderboard_world_4__10 = "LEADERBOARD_WORLD_4__10_ID";
	public const string leaderboard_world_4__11 = "LEADERBOARD_WORLD_4__11_ID";
	public const string leaderboard_world_4__12 = "LEADERBOARD_WORLD_4__12_ID";
	public const string achievement_planet_destroyer = "ACHIEVEMENT_PLANET_DESTROYER_ID";
	public const string leaderboard_world_1_marathon = "LEADERBOARD_WORLD_1_MARATHON_ID";
	public const string leaderboard_world_2_marathon = "LEADERBOARD_WORLD_2_MARATHON_ID";
	public const string achievement_yellow_planet_freak = "ACHIEVEMENT_YELLOW_PLANET_FREAK_ID";
	public const string achievement_planet_smasher = "ACHIEVEMENT_PLANET_SMASHER_ID";
	public const string achievement_green_planet_player = "ACHIEVEMENT_GREEN_PLANET_PLAYER_ID";
}
