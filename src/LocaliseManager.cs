/*
 * Serves display text in one of several languages from a table of rows, each holding a key and one
 * string per language. Start publishes the component as the shared instance, asks the quest
 * controller to set up quest parameters, and then fills the table in LoadLocales. Lookups read the
 * player's cached language, turn it into an index and return that entry of the first row whose key
 * matches, falling back to the key itself. Labels register in a static list so that UpdateLanguage
 * can make each of them refresh its text after a language change. TextKeys gathers key strings
 * that callers use in place of literals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocaliseManager : MonoBehaviour
{
	public QuestsParameters questsParameters;
	/// <summary>
	/// Table rows searched by GetTextForKey. LoadLocales appends to this list, so any rows already
	/// in it, such as ones set on the component in the editor, sit ahead of the built-in rows and
	/// win when a key matches both.
	/// </summary>
	public List<LocaliseTable> locales;


	/// <summary>
	/// Stays null until this component's Start has run, so a script that calls
	/// Instance.GetTextForKey from its own Awake, or from a Start that runs first, gets a
	/// NullReferenceException.
	/// </summary>
	public static LocaliseManager Instance { get { return instance; } }
	private static LocaliseManager instance;
	/// <summary>
	/// Labels waiting for language changes. Being static, the list belongs to no manager instance
	/// and keeps its entries across scene loads until RemoveListener is called for each one.
	/// </summary>
	public static List<LocalisedText> texts = new List<LocalisedText> ();
	/// <summary>
	/// Adds the label with no check for duplicates; a label added twice is refreshed twice by
	/// UpdateLanguage.
	/// </summary>
	public static void AddListener (LocalisedText text) {
		texts.Add (text);
	}
	/// <summary>
	/// List.Remove drops only the first occurrence, so a label added twice needs two calls to leave
	/// the list; removing one that is absent does nothing.
	/// </summary>
	public static void RemoveListener (LocalisedText text) {
		texts.Remove (text);
	}
	/// <summary>
	/// Calls UpdateLabel on every registered label in order. Because it enumerates the list with
	/// foreach, an UpdateLabel that added or removed listeners would change the list mid-loop and
	/// raise InvalidOperationException, so registration changes must happen outside this call.
	/// </summary>
	public void UpdateLanguage () {
		foreach (LocalisedText text in texts) {
			text.UpdateLabel ();
		}
	}

	/// <summary>
	/// Looks up the text for the current language. The language is read from PlayerData on each
	/// call, so a switch takes effect on the next lookup without any reset here; UpdateLanguage is
	/// what makes labels already on screen look again.
	/// </summary>
	public string GetTextForKey (string key) {
		// The Languages value is used directly as the position in each row's string array, and the
		// rows built in LoadLocales put Russian at position 0 and English at position 1, so the
		// enum's integer values must follow that order and stay within the array length, or the
		// read throws IndexOutOfRangeException.
		var index = (int) PlayerData.Instance.GetLanguageCached ();

		// Linear scan with ordinal, case-sensitive string comparison; the first matching row wins,
		// so later rows with a repeated key are never reached. For example, key "$stage" with
		// index 1 returns "Stage".
		foreach (var row in locales) {
			if (row.key == key) {
				return row.param [index];
			}
		}
		// An unknown key comes back unchanged, so a missing row shows up as the raw key on screen
		// rather than as an error.
		return key;
	}
	/// <summary>
	/// Same search as the overload above, but for an explicitly given language instead of the
	/// player's cached one, so text can be fetched in a language other than the active one; the
	/// same index range rule applies.
	/// </summary>
	public string GetTextForKey (string key, Languages language) {
		var index = (int) language;

		foreach (var row in locales) {
			if (row.key == key) {
				return row.param [index];
			}
		}
		return key;
	}
	/// <summary>
	/// Joins the localised stage word and the number with one space: for stage 3 it gives "Stage 3"
	/// in English. If the "$stage" row were missing, the result would be "$stage 3".
	/// </summary>
	public string GetTextForStage (int stageNumber) {
		return string.Format ("{0} {1}", GetTextForKey (TextKeys.stage), stageNumber);
	}

	/// <summary>
	/// Runs once when the component starts, after the Awake calls in the scene; until then Instance
	/// is null and the table holds only rows that were already in the list.
	/// </summary>
	void Start () {
		instance = this;
		// This call comes before LoadLocales, so any quest parameter it sets is already in place
		// when the quest rows read the QuestN values into their text.
		QuestController.Instance.InitQuestsParameters();
		LoadLocales ();
	}


	/// <summary>
	/// Takes the quest entry at the given position as a key and translates it; the position must be
	/// valid for QuestController's list, and an entry with no matching row is returned as is.
	/// </summary>
	public string GetTextForQuest(int index)
    {
		return GetTextForKey(QuestController.Instance.Quests[index]);
    }


	/// <summary>
	/// Appends every built-in row. Each row pairs a key with a two-element array, Russian first and
	/// English second, matching the language index used in lookups. Calling this again would append
	/// copies that lookups never reach, because earlier rows win.
	/// </summary>
	void LoadLocales () {
		// Rows like this one use the Russian word itself as key, so a label whose stored text is
		// that word finds its row and shows the English word when English is selected.
		locales.Add (new LocaliseTable ("Начать", new string [] { "Начать", "Start"}));
		locales.Add (new LocaliseTable ("Да", new string [] { "Да", "Yes"}));
		locales.Add (new LocaliseTable ("Нет", new string [] { "Нет", "No"}));
		locales.Add (new LocaliseTable ("Рус", new string [] { "Рус", "Eng"}));
		locales.Add (new LocaliseTable ("Язык", new string [] { "Язык", "Language"}));
		locales.Add (new LocaliseTable ("Тип", new string [] { "Тип", "Type"}));
		locales.Add (new LocaliseTable ("Поворот", new string [] { "Поворот", "Gyro"}));
		locales.Add (new LocaliseTable ("Тач", new string[] {"Тач", "Touch"}));
		// Keys starting with a dollar sign are identifiers rather than display text; several are
		// mirrored by TextKeys constants, which must spell them exactly, case included.
		locales.Add (new LocaliseTable ("$back", new string [] { "Назад", "Back"}));
		locales.Add (new LocaliseTable ("$exit", new string [] { "Выход", "Exit"}));
		locales.Add (new LocaliseTable ("$realy_exit", new string [] { "Вы действительно желаете покинуть игру?", "Do you really want to leave the game?"}));
		locales.Add (new LocaliseTable ("Управление", new string [] { "Управление", "Controll"}));
		locales.Add (new LocaliseTable ("Выкл", new string[] {"Выкл", "Off"}));
		locales.Add (new LocaliseTable ("Громкость", new string[] {"Громкость", "Volume"}));
		locales.Add (new LocaliseTable ("Магазин", new string[] {"Магазин", "Shop"}));
		locales.Add (new LocaliseTable ("Играть", new string[] {"Играть", "Play"}));
		locales.Add (new LocaliseTable ("$straw_bon_descr", new string [] { "Вкусная клубника будет появляться чаще", "Delicious strawberries will appear more often"}));
		locales.Add (new LocaliseTable ("$non_selected", new string[] {"Выбирете бонус", "Select bonuce"}));
		locales.Add (new LocaliseTable ("$buy", new string[] {"Купить", "Buy"}));
		locales.Add (new LocaliseTable ("$equip", new string[] {"Применить", "Use"}));
		locales.Add (new LocaliseTable ("$snake_bon_descr", new string [] { "Стартовый персонаж - змейка", "Starting character - snake"}));
		locales.Add (new LocaliseTable ("$fox_bon_descr", new string [] { "Новый помошник - Лис", "New Pet - The fox"}));
		locales.Add (new LocaliseTable ("$apple_bon_descr", new string [] { "Увеличение шанса появления яблок", "Increase the chance of apples"}));
		locales.Add (new LocaliseTable ("$apple_power_bon_descr", new string [] { "Увеличение получаемых очков от яблок", "Increase of received points from apples"}));
		locales.Add (new LocaliseTable ("$carrot_bon_descr", new string [] { "Увеличение шанса появления морковки", "Increase the chance of carrot"}));
		locales.Add (new LocaliseTable ("$meat_bon_descr", new string [] { "Увеличение шанса появления мяса", "Increase the chance of meat"}));
		locales.Add (new LocaliseTable ("$wine_bon_descr", new string [] { "Увеличение шанса появления винограда", "Increase the chance of grape"}));
		locales.Add (new LocaliseTable ("$meat_power_bon_descr", new string [] { "Уменьшает сложность трека на 10%", "Reduces track complexity by 10%"}));
		locales.Add (new LocaliseTable ("$continue", new string [] { "ПРОДОЛЖИТЬ ?", "CONTINUE ?"}));
		locales.Add (new LocaliseTable ("$no_thanks", new string [] { "НЕТ, СПАСИБО", "NO, THANKS"}));
		locales.Add (new LocaliseTable ("$result", new string [] { "РЕЗУЛЬТАТ", "RESULT"}));
		locales.Add (new LocaliseTable ("$total_score", new string [] { "СЧЕТ", "SCORE"}));
		locales.Add (new LocaliseTable ("$high_score", new string [] { "НАИЛУЧШИЙ СЧЕТ", "HIGH SCORE"}));
		locales.Add (new LocaliseTable ("$passed_meters", new string [] { "пройдено метров", "passed meters"}));
		locales.Add (new LocaliseTable ("$destroyed_blocks", new string [] { "разрушено блоков", "destroyed blocks"}));
		locales.Add (new LocaliseTable ("$collected_bonuses", new string [] { "собранно бонусов", "collected bonuses"}));
		locales.Add (new LocaliseTable ("$collected_stars", new string [] { "собранно звезд", "collected stars"}));
		locales.Add (new LocaliseTable ("$strength", new string[] {"ПРОЧНОСТЬ", "STRENGTH"}));
		locales.Add (new LocaliseTable ("$strength_slider", new string [] { "прочность", "strength"}));
		locales.Add (new LocaliseTable ("$impact_force", new string[] {"СИЛА УДАРА", "IMPACT FORCE"}));
		locales.Add (new LocaliseTable ("$impact_force_slider", new string [] { "сила удара", "impact force"}));
		locales.Add (new LocaliseTable ("$maneuverability", new string[] {"МАНЕВРЕННОСТЬ", "MONILITY"}));
		locales.Add (new LocaliseTable ("$maneuverability_slider", new string [] { "маневренность", "mobility"}));
		locales.Add (new LocaliseTable ("$duration_of_strengthening", new string[] {"ДЛИТЕЛЬНОСТЬ УСИЛЕНИЯ", "DURATION OF STRENGTHENING"}));
		locales.Add (new LocaliseTable ("$duration_of_strengthening_slider", new string [] { "длительность усиления", "duration of strengthening"}));
		locales.Add (new LocaliseTable ("$not_enough_stars", new string [] { "недостаточно звезд", "not enough stars"}));
		locales.Add (new LocaliseTable ("$improve", new string[] {"УЛУЧШИТЬ", "UPGRADE"}));
		locales.Add (new LocaliseTable ("$purchase_up", new string[] {"КУПИТЬ", "PURCHASE"}));
		locales.Add (new LocaliseTable ("$records_up", new string[] {"РЕКОРДЫ", "RECORDS"}));
		locales.Add (new LocaliseTable ("$exit_up", new string[] {"ВЫХОД", "EXIT"}));
		locales.Add (new LocaliseTable ("$restart_up", new string[] {"ЗАНОВО", "RESTART"}));
		locales.Add (new LocaliseTable ("$main_menu_up", new string[] {"ГЛАВНОЕ МЕНЮ", "MAIN MENU"}));
		locales.Add (new LocaliseTable ("$open_now", new string[] {"открыть сейчас", "open now"}));
		locales.Add (new LocaliseTable ("$try", new string[] {"попробовать", "try"}));
		locales.Add (new LocaliseTable ("$high_score_up", new string[] {"РЕКОРД", "HIGH SCORE"}));
		locales.Add (new LocaliseTable ("$snakes_up", new string[] {"ЗМЕЙКИ", "SNAKES"}));
		locales.Add (new LocaliseTable ("$upgrade_up", new string[] {"УЛУЧШИТЬ", "UPGRADE"}));
		locales.Add (new LocaliseTable ("$palette_up", new string[] {"ПАЛИТРА", "PALETTE"}));
		locales.Add (new LocaliseTable ("$levels_up", new string[] {"УРОВНИ", "LEVELS"}));
		locales.Add (new LocaliseTable ("$theme_up", new string[] {"ТЕМА", "THEME"}));
		locales.Add (new LocaliseTable ("$daily_reward_up", new string[] {"ЕЖЕДНЕВНАЯ НАГРАДА", "DAILY REWARD"}));
		locales.Add (new LocaliseTable ("$training_up", new string[] {"ПОКАЗАТЬ ОБУЧЕНИЕ", "NEED A TUTORIAL"}));
		locales.Add (new LocaliseTable ("$yes_up", new string[] {"ДА", "YES"}));
		locales.Add (new LocaliseTable ("$no_up", new string[] {"НЕТ", "NO"}));
		locales.Add (new LocaliseTable ("$unlock_level_now", new string[] {"Разблокировать этот уровень сейчас?", "Unlock this level now?"}));
		locales.Add (new LocaliseTable ("$unlock_snake_now", new string[] {"Разблокировать эту змейку сейчас?", "Unlock this snake now?"}));
		locales.Add (new LocaliseTable ("$how_to_play", new string[] {"ОБУЧЕНИЕ", "HOW TO PLAY"}));
		locales.Add (new LocaliseTable ("$loading", new string[] {"Загрузка", "Loading"}));

		locales.Add (new LocaliseTable ("$high_score_result_up", new string[] {"РЕКОРД", "HIGH SCORE"}));
		locales.Add (new LocaliseTable ("$score_up", new string[] {"СЧЕТ", "SCORE"}));

		locales.Add (new LocaliseTable ("$improveSnake", new string[] { "УЛУЧШИТЬ ЗМЕЙКУ", "UPGRADE SNAKE"}));
		locales.Add (new LocaliseTable ("$tap_to_start", new string[] {"Нажмите чтобы начать", "Tap to start"}));
		locales.Add (new LocaliseTable ("$stage", new string[] {"Этап", "Stage"}));
		locales.Add (new LocaliseTable ("$level_completed", new string [] { "Финиш.", "Finish."}));
		locales.Add (new LocaliseTable ("$blockers_up", new string[] {"БЛОКИ", "BLOCKERS"}));
		locales.Add (new LocaliseTable ("$blockers", new string[] {"Блоки", "Blockers"}));
		locales.Add (new LocaliseTable ("$collect", new string[] {"Собирай", "Collect"}));
		locales.Add (new LocaliseTable ("$avoid", new string[] {"Уклоняйся", "Avoid"}));
		locales.Add (new LocaliseTable ("$break_smallest", new string[] {"Сломай наименьший", "Break the smallest"}));
		locales.Add (new LocaliseTable ("$play_stage", new string[] {"Играй", "Play"}));

		locales.Add (new LocaliseTable ("$thisIsYourLife", new string[] {"Это жизни змейки", "This is snake's health"}));


		// Quest texts are built once here by string concatenation, so each embeds the QuestN
		// values as they are at this moment, and changing those values later does not change the
		// text. For example, with BlocksNumber 10 and BlocksValue 5 the English entry reads "Punch
		// 10 blocks with values from 5 and more."
		locales.Add (new LocaliseTable ("$quest1",	new string[] { 
			"Пробить блоков " + Quest1.BlocksNumber + " со значениями от " + Quest1.BlocksValue + " и больше.",
				"Punch " + Quest1.BlocksNumber + " blocks with values from " + Quest1.BlocksValue + " and more." }));  

		locales.Add (new LocaliseTable ("$quest2", new string[] { 
			"Пробить блоков " + Quest2.BlocksNumber + " со значениями " + Quest2.BlocksValue + ".", 
				"Punch "  + Quest2.BlocksNumber + " blocks with values of " + Quest2.BlocksValue + "."}));  
		
		locales.Add (new LocaliseTable ("$quest3", new string[] { 
			"Набрать " + Quest3.Score + " очков за " + Quest3.Seconds + " секунд в режиме буст.", 
				"Score "  + Quest3.Score + " points in " + Quest3.Seconds + " seconds in boost mode."}));  
		
		locales.Add (new LocaliseTable ("$quest4", new string[] { 
			"Пройти " + Quest4.Meters + 	" метров при отключенных цифрах.", 
				"Walk "  + Quest4.Meters + " meters with the numbers turned off."}));  
		
		locales.Add (new LocaliseTable ("$quest5", new string[] { 
			"Набрать " + Quest5.Score  + " очков с пляшущими цифрами на блоках.", 
				"Score "  + Quest5.Score + " points with dancing numbers on the blocks."}));  
		
		locales.Add (new LocaliseTable ("$quest6", new string[] { 
			"Пройти " + Quest6.Meters + " метров быстрее чем за " + Quest6.Seconds + " секунд.", 
				"Walk "  + Quest6.Meters + " meters in less than " + Quest6.Seconds + " seconds."}));  
		
		locales.Add (new LocaliseTable ("$quest7", new string[] { 
			"Собрать на змейке значение " + Quest7.SnakeValue + ".", 
				"Collect on the snake value " + Quest7.SnakeValue + "." }));  

		locales.Add (new LocaliseTable ("$quest8", new string[] { 
			"Продержаться " + Quest8.Seconds + " секунд, со значение на змейке " + Quest8.SnakeValue + ", на увеличенной скорости.", 
				"Hold out "  + Quest8.Seconds + " seconds, with a value on the snake " + Quest8.SnakeValue + ", at an increased speed."}));  
		
		locales.Add (new LocaliseTable ("$quest9", new string[] {
			"Набрать " + Quest9.Score  + " очков за " + Quest9.Seconds + " секунд в режиме непобедимый.", 
				"Score "  + Quest9.Score + " points in " + Quest9.Seconds + " seconds in invincible mode."}));  
		
		locales.Add (new LocaliseTable ("$quest10", new string[] { 
			"Собрать на змейке значение " + Quest10.SnakeValue + ".", 
				"Collect on the snake value " + Quest10.SnakeValue + "."}));  
		
		locales.Add (new LocaliseTable ("$quest11", new string[] { 
			"Проиграть быстрее чем за " + Quest11.Seconds + " секунд со значением на змейке " + Quest11.SnakeValue + ", на увеличенной скорости.", 
				"Lose in less than " + Quest11.Seconds + " seconds with a snake value of " + Quest11.SnakeValue + ", at an increased speed."}));  
		
		locales.Add (new LocaliseTable ("$quest12", new string[] { 
			"Собрать на змейке значение " + Quest12.SnakeValue + " за " + Quest12.Seconds + " секунд.", 
				"Collect on a snake a value of " + Quest12.SnakeValue + " in " + Quest12.Seconds + " seconds."}));  

		locales.Add (new LocaliseTable ("$questCompleted", new string[] {"Задание выполнено!", "Quest completed!"}));
		locales.Add (new LocaliseTable ("$questUncompleted", new string[] {"Задание не выполнено!", "Quest not completed!"}));
		locales.Add (new LocaliseTable ("$lose", new string[] {"Проиграйте", "Lose"}));

		locales.Add (new LocaliseTable ("$tomorrow", new string[] {"ЗАВТРА", "TOMORROW"}));

		locales.Add (new LocaliseTable ("$rewardNotificationText", new string[] {"Получи ежедневный бонус.", "Get your daily bonus."}));
		locales.Add (new LocaliseTable ("$rewardNotificationTitle", new string[] {"Бонус", "Bonus"}));

		// Theme and item names are keyed through TextKeys constants, so the key used in lookups
		// and the one stored here cannot drift apart.
		locales.Add (new LocaliseTable (TextKeys.forest, new string[] { "ЛЕС", "FOREST"}));
		locales.Add (new LocaliseTable (TextKeys.frost, new string[] { "ЗИМА", "FROST"}));
		locales.Add (new LocaliseTable (TextKeys.maya, new string[] { "МАЙЯ", "MAYA"}));
		locales.Add (new LocaliseTable (TextKeys.mushrooms, new string[] { "ГРИБЫ", "MUSHROOMS"}));
		locales.Add (new LocaliseTable (TextKeys.china, new string[] { "КИТАЙ", "CHINA"}));
		locales.Add (new LocaliseTable (TextKeys.wildwest, new string[] { "ДИКИЙ ЗАПАД", "WILD WEST"}));
		locales.Add (new LocaliseTable (TextKeys.meal, new string[] { "ЕДА", "MEAL"}));
		locales.Add (new LocaliseTable (TextKeys.horns, new string[] { "РОГА", "HORNS"}));
		locales.Add (new LocaliseTable (TextKeys.mechanical, new string[] { "МЕХАНИЧЕСКАЯ", "MECHANICAL"}));
		locales.Add (new LocaliseTable (TextKeys.hat, new string[] { "ШЛЯПА", "HAT"}));
		locales.Add (new LocaliseTable (TextKeys.sheriff, new string[] { "ШЕРИФ", "SHERIFF"}));

		// The same English text fills both positions, so this entry reads the same whichever
		// language is selected; the <b> tags and \n line breaks stay in the returned string for
		// the label to handle.
		locales.Add (new LocaliseTable (TextKeys.gdrp, new string[] { 
			"We care about your privacy and data security. We keep this app free by showing ads.\n\n <b>Can we continue to use your data to tailor ads for you?</b> \n\n You can change your choice anytime in the app settings. Our parter will collect data and use a unique identifier on your device to show ads.",
			"We care about your privacy and data security. We keep this app free by showing ads.\n\n <b>Can we continue to use your data to tailor ads for you?</b> \n\n You can change your choice anytime in the app settings. Our parter will collect data and use a unique identifier on your device to show ads."}));
		locales.Add (new LocaliseTable (TextKeys.googleAdMob, new string[] { 
			"Google AdMob and AdSense policies",
			"Google AdMob and AdSense policies"}));
		locales.Add (new LocaliseTable (TextKeys.snakePolicy, new string[] { 
			"Snake policy",
			"Snake policy"}));
		locales.Add (new LocaliseTable (TextKeys.gdrpYes, new string[] { 
			"Yes, continue to see relevant adds",
			"Yes, continue to see relevant adds"}));
		locales.Add (new LocaliseTable (TextKeys.gdrpNo, new string[] { 
			"No, see ads that are less relevant",
			"No, see ads that are less relevant"}));
		locales.Add (new LocaliseTable (TextKeys.payAdsFree, new string[] { 
			"Pay for the ad-free version", 
			"Pay for the ad-free version"}));

		locales.Add (new LocaliseTable (TextKeys.HowDoYouLikeIt, new string[] { 
			"Как вам понравилась игра?", 
			"How do you like it?"}));
		locales.Add (new LocaliseTable (TextKeys.Ok, new string[] { 
			"ОК", 
			"OK"}));
		locales.Add (new LocaliseTable (TextKeys.Later, new string[] { 
			"Потом", 
			"Later"}));
		locales.Add (new LocaliseTable (TextKeys.Never, new string[] { 
			"Никогда", 
			"Never"}));
		locales.Add (new LocaliseTable (TextKeys.TellMeWhatsWrong, new string[] { 
			"Скажите, что не так?", 
			"Tell me whats wrong?"}));


		locales.Add (new LocaliseTable ("$realy", new string[] { 
			"Вы уверенны, что хотите выйти в меню?",
			"Go to menu?"}));

		// Pickup messages; entries whose two strings match, like this one, show the same text in
		// both languages.
		locales.Add (new LocaliseTable ("$on_take_staraw", new string[] { 
			"+2",
			"+2"}));
		locales.Add (new LocaliseTable ("$on_take_meat", new string[] { 
			"Сложность уменьшена!",
			"The difficulty is reduced!"}));
		locales.Add (new LocaliseTable ("$on_take_carrot", new string[] { 
			"Еда х2",
			"Food x2"}));
		locales.Add (new LocaliseTable ("$on_take_apple", new string[] { 
			"+5",
			"+5"}));
		locales.Add (new LocaliseTable ("$on_take_wine", new string[] { 
			"Блоки ослабленны!",
			"Blocks are damaged!"}));
		locales.Add (new LocaliseTable ("$on_take_mine", new string[] { 
			"Мина!",
			"Mine!"}));

		locales.Add (new LocaliseTable ("$goretry", new string[] { 
			"Повторить",
			"Retry"}));
		locales.Add (new LocaliseTable ("$next", new string[] { 
			"Продолжить",
			"Continue"}));

		// The key here is a full Russian sentence, so only a caller passing exactly this sentence,
		// punctuation and colon included, gets the English line.
		locales.Add (new LocaliseTable ("К сожалению вы проиграли со счетом:", new string[] { 
			"К сожалению вы проиграли со счетом:",
			"You lose. Your score:"}));
		locales.Add (new LocaliseTable ("$realy_exit_menu", new string[] { 
			"Выйти в меню?",
			"Exit to the menu?"}));
	}
}

/// <summary>
/// Key strings for lookups made from code. Each value must equal, character for character, the key
/// of a row in LoadLocales; a constant with no such row makes GetTextForKey return the constant
/// itself.
/// </summary>
public class TextKeys {
	public const string strength = "$strength";
	public const string strength_slider = "$strength_slider";
	public const string impact_force = "$impact_force";
	public const string impact_force_slider = "$impact_force_slider";
	public const string maneuverability = "$maneuverability";
	public const string maneuverability_slider = "$maneuverability_slider";
	public const string duration_of_strengthening = "$duration_of_strengthening";
	public const string duration_of_strengthening_slider = "$duration_of_strengthening_slider";
	public const string not_enough_stars = "$not_enough_stars";
	public const string improve = "$improve";
	public const string purchase_up = "$purchase_up";
	public const string records_up = "$records_up";
	public const string exit_up = "$exit_up";
	public const string restart_up = "$restart_up";
	public const string main_menu_up = "$main_menu_up";
	public const string open_now = "$open_now";
	public const string try_ = "$try";
	public const string high_score_up = "$high_score_up";
	public const string snakes_up = "$snakes_up";
	public const string upgrade_up = "$upgrade_up";
	public const string palette_up = "$palette_up";
	public const string levels_up = "$levels_up";
	public const string theme_up = "$theme_up";
	public const string daily_reward_up = "$daily_reward_up";
	public const string tap_to_start = "$tap_to_start";
	/// <summary>
	/// Used by GetTextForStage to build the stage caption.
	/// </summary>
	public const string stage = "$stage";
	public const string level_completed = "$level_completed";
	public const string blockers_up = "$blockers_up";
	public const string blockers = "$blockers";
	public const string training_up = "$training_up";
	public const string yes_up = "$yes_up";
	public const string no_up = "$no_up";
	public const string collect = "$collect";
	public const string avoid = "$avoid";
	public const string break_smallest = "$break_smallest";

	/// <summary>
	/// Quest keys; the numbered rows they name are built in LoadLocales with the quest values
	/// filled in.
	/// </summary>
	public const string questType1 = "$quest1";
	public const string questType2 = "$quest2";
	public const string questType3 = "$quest3";
	public const string questType4 = "$quest4";
	public const string questType5 = "$quest5";
	public const string questType6 = "$quest6";
	public const string questType7 = "$quest7";
	public const string questType8 = "$quest8";
	public const string questType9 = "$quest9";
	public const string questType10 = "$quest10";
	public const string questType11 = "$quest11";
	public const string questType12 = "$quest12";
	public const string questCompleted = "$questCompleted";
	public const string questUncompleted = "$questUncompleted";
	public const string lose = "$lose";

	public const string forest = "$forest";
	public const string frost = "$frost";
	public const string maya = "$maya";
	public const string mushrooms = "$mushrooms";
	public const string china = "$china";
	public const string wildwest = "$wildwest";

	public const string unlock_level_now = "$unlock_level_now";
	public const string unlock_snake_now = "$unlock_snake_now";
	public const string how_to_play = "$how_to_play";
	public const string play_stage = "$play_stage";

	public const string gdrp = "$gdrp";
	public const string googleAdMob = "$googleAdMob";
	public const string snakePolicy = "$snakePolicy";

	public const string gdrpYes = "$gdrpYes";
	public const string gdrpNo = "$gdrpNo";
	public const string payAdsFree = "$payAdsFree";
	public const string loading = "$loading";

	public const string high_score_result_up = "$high_score_result_up";
	public const string score_up = "$score_up";
	/// <summary>
	/// Values in this group start with a lower-case letter while the constant names do not; since
	/// the matching rows are added through these same constants, lookups still match, but a literal
	/// written from the constant name, such as "$HowDoYouLikeIt", would not.
	/// </summary>
	public const string HowDoYouLikeIt = "$howDoYouLikeIt";
	public const string Ok = "$ok";
	public const string Later = "$later";
	public const string Never = "$never";
	public const string TellMeWhatsWrong = "$tellMeWhatsWrong";

	public const string meal = "$meal";
	public const string horns = "$horns";
	public const string mechanical = "$mechanical";
	public const string hat = "$hat";
	public const string sheriff = "$sheriff";
	public const string tomorrow = "$tomorrow";
	public const string rewardNotificationText = "$rewardNotificationText";
	public const string rewardNotificationTitle = "$rewardNotificationTitle";
	public const string improveSnake = "$improveSnake";
	public const string thisIsYourLife = "$thisIsYourLife";
}
