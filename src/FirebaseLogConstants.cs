/*
 * Holds string keys for analytics events and their parameters as constants, grouped by feature:
 * quests, gems, unlocks, the continue button, snake upgrades and the rating prompt.
 */
using UnityEngine;

public class FirebaseLogConstants {
	/// <summary>
	/// Being const, these values are copied into the code that uses them at build time; editing a
	/// value changes the key every user passes along, while renaming a constant changes no key.
	/// </summary>
	public const string EventQuestCompleted = "quest_completed";
	public const string EventQuestUncompleted = "quest_uncompleted";
	public const string ParameterQuestType = "quest_type";

	public const string EventGems = "gems";
	public const string ParameterGemsCollected = "gems_collected";

	public const string EventLevelUnlock = "level_unlock";

	public const string EventSnakeUnlock = "snake_unlock";
	public const string ParameterSnakeNumber = "snake_number";

	public const string EventLevelThemeUnlock = "level_theme_unlock";
	public const string EventSnakeThemeUnlock = "snake_theme_unlock";
	public const string ParameterThemeNumber = "theme_number";

	public const string EventContinueButtonPressed = "continue_button_pressed";

	/// <summary>
	/// Name and value differ in word order here, so search for "snake_upgrade" when tracing this
	/// event.
	/// </summary>
	public const string EventUpgradeSnake = "snake_upgrade";
	public const string ParameterBoostDuration = "boost_duration";
	public const string ParameterGainDuration = "gain_duration";
	public const string ParameterImpactForce = "impact_force";
	public const string ParameterManeuverability = "maneuverability";

	public const string EventRatingMax = "rating_max";
	public const string EventRatingLess = "rating_less";
	public const string EventRating = "rating";
	public const string ParameterStarsNumber = "stars_number";

	public const string EventRatingLaterButton = "rating_later_button";
	public const string EventRatingOkButton = "rating_ok_button";
	public const string EventRatingNeverButton = "rating_never_button";
}
