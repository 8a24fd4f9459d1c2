/// <summary>
/// Holds the achievement identifiers as string constants, one per achievement, grouped only by name
/// with no methods or state. Because each is a const, the compiler copies its value into every call
/// site, so code built against this class keeps the old strings until it is rebuilt. None of the
/// code shown reads these constants, so any achievement reporting that uses them lives in the code
/// that references this class.
/// </summary>
public static class FlatWorldConstantsScript{

	public const string achievement_genius_level = "YOUR_ACHIEVEMENT_ID_GENIUS_LEVEL";
	public const string achievement_colors_cube = "YOUR_ACHIEVEMENT_ID_COLORS_CUBE";
	public const string achievement_bravo_completed = "YOUR_ACHIEVEMENT_ID_BRAVO_COMPLETED";
	public const string achievement_golf_completed = "YOUR_ACHIEVEMENT_ID_GOLF_COMPLETED";
	public const string achievement_physics_level = "YOUR_ACHIEVEMENT_ID_PHYSICS_LEVEL";
	public const string achievement_the_perfect_alignment = "YOUR_ACHIEVEMENT_ID_THE_PERFECT_ALIGNMENT";
	public const string achievement_echo_completed = "YOUR_ACHIEVEMENT_ID_ECHO_COMPLETED";
	public const string achievement_alpha_completed = "YOUR_ACHIEVEMENT_ID_ALPHA_COMPLETED";
	public const string achievement_3d_level = "YOUR_ACHIEVEMENT_ID_3D_LEVEL";
	public const string achievement_beginner_level = "YOUR_ACHIEVEMENT_ID_BEGINNER_LEVEL";
	/// <summary>
	/// The 5, 6 and 7 colors-sequence entries are declared out of numeric order, which is harmless
	/// because each constant is read by name and declaration order carries no meaning.
	/// </summary>
	public const string achievement_7_colors_sequence = "YOUR_ACHIEVEMENT_ID_7_COLORS_SEQUENCE";
	public const string achievement_impossible_shape = "YOUR_ACHIEVEMENT_ID_IMPOSSIBLE_SHAPE";
	public const string achievement_hotel_completed = "YOUR_ACHIEVEMENT_ID_HOTEL_COMPLETED";
	public const string achievement_5_colors_sequence = "YOUR_ACHIEVEMENT_ID_5_COLORS_SEQUENCE"; 
	public const string achievement_nightmare_level = "YOUR_ACHIEVEMENT_ID_NIGHTMARE_LEVEL";
	public const string achievement_charlie_completed = "YOUR_ACHIEVEMENT_ID_CHARLIE_COMPLETED";
	public const string achievement_experienced_level = "YOUR_ACHIEVEMENT_ID_EXPERIENCED_LEVEL";
	public const string achievement_foxtrot_completed = "YOUR_ACHIEVEMENT_ID_FOXTROT_COMPLETED";
	public const string achievement_delta_completed = "YOUR_ACHIEVEMENT_ID_DELTA_COMPLETED";
	public const string achievement_6_colors_sequence = "YOUR_ACHIEVEMENT_ID_6_COLORS_SEQUENCE";
	public const string achievement_crazy_colors_grid = "YOUR_ACHIEVEMENT_ID_CRAZY_COLORS_GRID";
	public const string achievement_mad_level = "YOUR_ACHIEVEMENT_ID_MAD_LEVEL";

}
