/// <summary>
/// Holds the game's fixed English interface text as public instance fields: single strings for
/// titles, buttons, prompts and status messages, and string arrays for lists read by position, such
/// as region names, weapon categories, achievements and shop items. Nothing here computes or
/// formats text; each value is a literal assigned by a field initializer when an instance is
/// constructed. The fields are neither const nor readonly, so any code holding an instance can
/// replace a string or overwrite an array element, and every reader of that same instance then sees
/// the change. Several strings are fragments whose leading or trailing spaces leave room for a
/// number or name joined between them.
/// </summary>
public class TextNames
{
	public string BUTTON_GO = "GO";
	/// <summary>
	/// Holds the same text as START_TEXT and START_BUTTON further down. They are separate fields,
	/// so reassigning one leaves the other two unchanged.
	/// </summary>
	public string BUTTON_START = "START";
	/// <summary>
	/// Same text as BUY_BUTTON, and the two are likewise independent fields.
	/// </summary>
	public string BUTTON_BUY = "BUY";
	public string TITLE_EMAIL = "EMAIL";
	/// <summary>
	/// Same text as the SHOP field. Each field must be changed on its own.
	/// </summary>
	public string TITLE_SHOP = "SHOP";
	public string BUTTON_OK = "OK";
	public string BUTTON_CANCEL = "CANCEL";
	public string TEXT_CLAIM = "CLAIM";
	public string TEXT_CLAIMALL = "CLAIM ALL";
	public string TEXT_EMAILS = "EMAILS";
	public string EQUIP_COMBO_GUN_TITLE = "Equip Proper Weapons";
	public string EQUIP_COMBO_GUN = "Equip weapons fit this region when in Target Practice!";
	public string ENERGY_LOW = "Your energy is too low!";
	/// <summary>
	/// The field name and the text differ. LATER holds the postpone wording, and REMIND_ME below
	/// holds the refusal wording, so choose by the text, not the name.
	/// </summary>
	public string LATER = "Remind me later";
	public string REMIND_ME = "Don't remind me";
	public string RATE_NOW_TITLE = "RATE NOW !";
	public string RATE_NOW = "RATE NOW";
	public string TITLE_REWARD_GOT = "You Have Earned";
	public string TITLE_LOGIN_BONUS = "Bonus";
	public string TITLE_LOGON = "login";
	public string TITLE_SETTINGS = "Settings";
	public string TITLE_HELP = "HELP";
	public string TITLE_NOTICE = "NOTICE";
	public string TITLE_GEMS = "gems";
	public string TITLE_TASK = "DAILY TASKS";
	public string TITLE_ADD_WP = "Get More Energy";
	public string UPGRADE = "UPGRADE";
	public string RESEARCH = "RESEARCH";
	public string TITLE_CONTINUE = "CONTINUE";
	public string TITLE_ACHIEVEMENT = "ACHIEVEMENTS";
	public string DOWNLOADING_TEXT = "DOWNLOADING";
	public string CHANGE_TEXT = "Change";
	public string EQUIP_WEAPON_TEXT = "Equipped Weapons";
	public string CLOSE_TEXT = "CLOSE";
	public string LEVEL = "Level";
	public string ACCEPT_BUTTON = "I Accept";
	public string WARNING = "WARNING";
	public string HOME_BUTTON = "HOME";
	public string HIT_RATE = "Hit Rate";
	public string TASK_REWARD = "Task";
	public string COMBO_REWARD = "Max Combo";
	public string MAIN_TEXT = "MAIN";
	public string SUB_TEXT = "SUB";
	public string BUILD_TIME = "Build Time";
	public string UNLOCK_REGION_TEXT = "Finish previous BOSS mission to unlock this region.";
	public string UNLOCK_BOSS_TEXT = "Complete all primary missions to challenge the boss.";
	public string TARGET_TEXT = "Target";
	public string START_TEXT = "START";
	public string REFRESH_TIME = "Refresh Time";
	public string ADD_BY_VIDEO = "Video";
	public string REFILL = "Refill";
	public string TIPS_TITLE = "Tips";
	public string EXIT = "EXIT";
	public string MUSIC = "MUSIC";
	public string GEMS = "Gems";
	public string CRYSTALS = "Crystals";
	public string COINS = "Coins";
	public string WAR_POINTS = "War Points";
	public string REFUEL_POINTS = "Refuel Points";
	public string HEALTH_POINTS = "Health Points";
	public string CONFIRM_BUTTON = "confirm";
	public string TAP_TO_CONTINUE = "tap to continue";
	public string EQUIP_BUTTON = "Equip";
	public string GUEST_BUTTON = "guest";
	public string EQUIPPED_TAG = "Equipped";
	public string FREE_ADD_BUTTON = "FREE ADD";
	public string CHECK_BUTTON = "CHECK";
	public string NOTIFICATION_BUTTON = "NOTIFICATION";
	public string QUIT_BUTTON = "QUIT";
	public string RATE_BUTTON = "RATE";
	public string GOT_BUTTON = "GOT";
	public string OWNED_BUTTON = "owned";
	public string BASE_BUTTON = "BASE";
	public string NEXT_BUTTON = "NEXT";
	public string RETRY_BUTTON = "RETRY";
	public string START_BUTTON = "START";
	public string BUY_BUTTON = "BUY";
	public string FREE_BUTTON = "FREE";
	public string FREE_GEMS = "Free Gems";
	public string FREE_COINS = "Free Coins";
	public string MISSION = "MISSION";
	public string LABORATORY = "Laboratory";
	public string ORDNANCE = "Ordnance";
	public string SHOP = "SHOP";
	public string REWARD_TEXT = "Reward";
	public string ADD_WARPOINT_BT = "ADD WARPOINT";
	public string LIKE_BUTTON = "LIKE";
	/// <summary>
	/// The literal letters XXX sit where a download size would appear. Nothing in this class
	/// replaces them, so the text shows XXX unless the value is altered after it is read.
	/// </summary>
	public string DOWNLOAD_DES = "Zombie Storm is about to download XXXMB of free data for new regions. Do you want to download this free update?";
	public string RAID_MISSION_TIPS = "You've used up all your chances for today. Come back tomorrow and try again!";
	/// <summary>
	/// Ends in a colon and a space so that a count can follow directly, for example "Today Chances:
	/// " + 2 gives "Today Chances: 2".
	/// </summary>
	public string TODAY = "Today Chances: ";
	public string NETWORK_ERROR = "Network Timeout! Please check your connection.";
	public string SERVER_MAINTENANCE = "The system is currently undergoing maintenance. Please login again later.";
	public string NEW_PACKAGE = "Find old package in your device, uninstall old package now?";
	public string NO_REFRESH_TASK = "You have finished all tasks and can't refresh now.";
	/// <summary>
	/// Has no leading space, so whatever is placed in front must end with one. For example, "50 " +
	/// this gives "50 are needed to refresh tasks."
	/// </summary>
	public string REFRESH_TASK_COST = "are needed to refresh tasks.";
	public string CONNECT_FB_ERROR = "Unable to connect to Facebook. Please continue without logging into your account. Your game data and progress will still be saved.";
	public string CHANGE_FB = "You've changed your accounts. Logging in with a new account will create a new game data file. Do you want to continue and login?";
	public string VERSION_CHECK_FAILED = "Version check failed. Try again?";
	public string DOWNLOAD_TIPS = "You are not connected to a Wi-Fi network. Would you like to continue downloading?";
	public string WEAPON_OK = "Your weapons are suitable for the next mission.";
	public string GEMS_LACK = "You don't have enough Gems! Go and buy some gems now?";
	public string COINS_LACK = "You don't have enough Coins! Go and buy some coins now?";
	/// <summary>
	/// Ends with "Level ", so appending a number completes the sentence. For example, + 5 gives
	/// "...until you've reached Level 5".
	/// </summary>
	public string RESEARCH_TIPS = "You can't research this device until you've reached Level ";
	public string UPDATE_NAME_TIPS = "Please enter your name. Or, you can click on the dice to find a random name.";
	public string UPDATE_NAME_LIMITS = "Your name can only include English characters and numbers. It can't exceed 20 characters in total.";
	public string GACHA_NO_CHANCES_TIPS = "There are no rewards left! Please try it again tomorrow";
	/// <summary>
	/// Pairs with REFRESH_GOODS_RIGHT_COST. Left + 20 + right reads "Refreshing goods in the shop
	/// costs 20 gems. Do you want to continue?", because the left part ends with a space and the
	/// right part starts with one.
	/// </summary>
	public string REFRESH_GOODS_LEFT_COST = "Refreshing goods in the shop costs ";
	public string REFRESH_GOODS_RIGHT_COST = " gems. Do you want to continue?";
	public string GET_NEW_GUN = "You've just got a new gun, will you go to have a look?";
	public string BUY_TIPS = "Are you sure you want to buy this item?";
	/// <summary>
	/// Starts with a space so that a number can go first. For example, 100 + this gives "100 coins
	/// are needed to upgrade this item!"
	/// </summary>
	public string UPGRADE_WEAPON_TIPS = " coins are needed to upgrade this item!";
	/// <summary>
	/// Built the same way as UPGRADE_WEAPON_TIPS. A gem count placed in front fills the sentence.
	/// </summary>
	public string FULL_WP_COST_TIPS = " gems are needed to full your warPoint!";
	public string NO_WEAPON_TIPS_1 = "You don't have this kind of weapon. Do you want to go to the shop to have a look?";
	public string NO_WEAPON_TIPS_2 = "You don't have this kind of weapon yet.";
	public string PUT_DEVICE_TIPS = "You'd better drag or click to put a device first!";
	public string WP_FULL_TIPS = "Your War Points is full!";
	/// <summary>
	/// The amount of 30 is part of the literal text and is not taken from any value in this class.
	/// The same holds for the 30 in UPGRADE_APK_REWARD.
	/// </summary>
	public string GET_BIND_GEMS = "Congratulations! You've got 30 Gems.";
	public string PUT_DEVICE_FORBIDDEN = "You can't place a device here! ";
	public string TITLE_LEVEL_UP = "Title Level Up! ";
	public string REFUEL_LACK = "No the device left, make more device next time!";
	public string RESEARCH_OK = "Research complete!";
	public string UPGRADE_OK = "Upgrade complete!";
	public string BACK_MISSION_TIPS = "You can't enter a mission until you've finished the tutorial.";
	/// <summary>
	/// Padded on both sides so that a name goes before it and a level after it. For example,
	/// LABORATORY + this + 5 reads "Laboratory will open after you reach Level 5".
	/// </summary>
	public string BUILDING_OPEN_TIPS = " will open after you reach Level ";
	public string SOLD_OUT_TIPS = "That item is sold out!";
	public string SELECT_ITEM = "Select the item you want to buy first.";
	public string PURCHASE_SUCCESS = "Item Purchase Successful!";
	public string UPGRADE_APK_REWARD = "APK upgrade game success,you get 30 Gems!";
	public string QUIT_TIPS = "Are you sure you want to quit?";
	public string REGIST_TIPS = "You need to register first!";
	public string SALE_GUN = "You will get the following rewards";
	public string BIND_TIPS = "Login with Facebook or Google+ to save your game data. You'll be able to play on different devices and the first time you login you can claim the following bonuses.";
	public string EXCHANGE_TEXT = "Would you like to exchange the items below?";
	/// <summary>
	/// The ten-minute refill time is fixed in the text and is not tied to any timing value here.
	/// </summary>
	public string ADD_WARPOINT_TEXT = "Start mission requires energy! Your energy will refill automatically in 10 minutes.";
	/// <summary>
	/// Pairs with REVIVE_TIPS_RIGHT, with a gem count placed between them. The sentence ends
	/// "...use 5 gems to be revived directly." when the count is 5. The count of three free chances
	/// is literal text, as it is in REVIVE_FAILED_ARRAY.
	/// </summary>
	public string REVIVE_TIPS_LEFT = "You have 3 free chances to revive yourself. &Or you can use ";
	public string REVIVE_TIPS_RIGHT = " gems to be revived directly.";
	public string NO_COMRADES_TIPS = "No comrades found. Still connecting ... ";
	public string RATE_WINDOW_TEXT = "Please rate our game on Google Play and help us improve the game!";
	public string SKILL_UNLOCK_TIPS = "Sir, I've restored some of the armored vehicle's systems. Now you have the ability to stop zombies dead in their tracks. You can try it out during battle. It can be found on your skills panel.";
	public string TITLE_CONDITION = "Obtain new titles by completing missions or making purchases.";
	public string INPUT_NAME_TIPS = "Enter your name below";
	public string LOGIN_BIND_TEXT = "Login with Facebook or Google+ to save your progress";
	public string CHOOSE_METHOD = "Choose your class";
	public string DOWNLOAD_COMMON_ASSETS = "Loading common assets";
	public string LOGON = "Logging on...";
	public string GET_GAME_DATA = "Get game data";
	public string CHECK_UPDATE = "Checking for updates";
	public string CHECK_RESOURCES_UPDATE = "Checking for resource updates";
	public string CHECK_USA_ASSETS = "Checking USA assets";
	public string CHECK_RUSSIA_ASSETS = "Checking Russia assets";
	/// <summary>
	/// Ends in a colon and a space so that a remaining-time string can be appended directly.
	/// </summary>
	public string REFRESH_SHOP_TIME_TEXT = "Refresh Time left: ";
	public string ZOMBIE_ATTACK = "Attack";
	public string ZOMBIE_HP = "Hit Point";
	public string ZOMBIE_SPEED = "Speed";
	public string DAMAGE = "Damage";
	public string FIRE_RATE = "Fire Rate";
	public string CLIP_SIZE = "Clip Size";
	public string RELOAD_RATE = "Reload Rate";
	public string DAMAGE_DES = "The damage caused by one shot.";
	public string FIRERATE_DES_1 = "The speed with which a weapon can fire.";
	public string CLIPSIZE_DES_1 = "The number of shots that can be fired without reloading.";
	public string CLIPSIZE_DES_2 = "The maximum amount of energy can be fired.";
	public string RELOAD_DES_1 = "The time needed to reload in seconds.";
	public string RELOAD_DES_2 = "Energy regeneration value per second.";
	public string SPECIAL_DES_1 = "Increased chance of inflicting double damage!";
	public string SPECIAL_DES_2 = "Increased attacking range.";
	public string SPECIAL_DES_4 = "The width of the laser will increase.";
	/// <summary>
	/// RECOMMEND_TEXT through FOR_TEXT are fragments padded with spaces so they can be joined
	/// without extra separators. For example, EXCHANGE + "10 Gems" + FOR_TEXT + "100 Coins" reads
	/// "Exchange 10 Gems for 100 Coins".
	/// </summary>
	public string RECOMMEND_TEXT = "Recommended: ";
	public string FIRE_POWER = " Firepower ";
	public string STARS_TEXT = " stars ";
	public string EXCHANGE = "Exchange ";
	/// <summary>
	/// The three-second interval is part of the literal text.
	/// </summary>
	public string POINTS_SECONDS = " points every 3 seconds.";
	public string FOR_TEXT = " for ";
	public string MY_FRIENDS = "My friends";
	public string INVITED_TEXT = "invited";
	public string INCREASE_TO = "increased to";
	public string WARPOINT_FILLED_UP = "War Points Filled Up";
	public string LEVELUP_REWARDS = "REWARDS";
	public string ATTENTION = "ATTENTION!";
	public string WEATHER_TITLE = "Our Weather";
	public string GET_MORE_FRIENDS = "Login with Facebook to get more friends";
	/// <summary>
	/// Four entries, so valid indexes run from 0 to 3. Reading any other index throws
	/// IndexOutOfRangeException, and the same rule applies to every array below.
	/// </summary>
	public string[] GUN_CAREGORY_ARRAY = 
		{
			"Machine Gun",
			"Flame Gun",
			"Grenade Gun",
			"Laser Gun"
		};
	/// <summary>
	/// Three messages, at indexes 0 to 2.
	/// </summary>
	public string [] REVIVE_FAILED_ARRAY = 
		{
			"You can revive by share only when you have binded by facebook.",
			"You only have 3 free chances to revive yourself everyday.",
			"Your can only revive once in one battle."
		};
	/// <summary>
	/// Four title names. The array has the same length as TITLE_DES_ARRAY, so an index valid for
	/// one is valid for the other, and the entries line up: index 1 is "Mechanic", and its
	/// description at index 1 begins "Mechanic is vital".
	/// </summary>
	public string[] TITLE_NAME_ARRAY = 
		{
			"Soldier",
			"Mechanic",
			"Researcher",
			"Doctor"
		};
	/// <summary>
	/// Descriptions in the same order as TITLE_NAME_ARRAY. Reordering one array without the other
	/// would separate each title from its text.
	/// </summary>
	public string[] TITLE_DES_ARRAY = 
		{
			"Killing zombies and protecting the base are your primary duties.",
			"Mechanic is vital in the fight against the zombies.",
			"Researcher is one of the most powerful weapons we have against the zombie threat.",
			"Heal your friends while fighting your enemies."
	};
	/// <summary>
	/// Four entries. Each is a separate string, so editing one leaves the others unchanged.
	/// </summary>
	public string[] Device_Unlock_ARRAY = 
		{
			"Get in LA, Washington.",
			"Get in Moscow, St. Petersburg.",
			"Get in Yekaterinburg, Detroit, Novosibirsk. ",
			"Get in Yekaterinburg, Detroit, Novosibirsk."
		};
	/// <summary>
	/// The seven area-name arrays MAP_REGION_1_ARRAY to MAP_REGION_7_ARRAY each hold seven names,
	/// so an index from 0 to 6 is in range for any of them.
	/// </summary>
	public string[] MAP_REGION_1_ARRAY =
		{
			"Downtown",
			"Hollywood",
			"Mojave",
			"Echo Park",
			"Santa Monica",
			"Union Station",
			"Edwards"
		}; 
	/// <summary>
	/// Seven names, at indexes 0 to 6, like the other area arrays.
	/// </summary>
	public string[] MAP_REGION_2_ARRAY = 
		{
			"Red Square",
			"Gorky Park",
			"Arbat",
			"DKhimki Forest",
			"Garden Ring",
			"Kursky Station",
			"Kuskovo Park"
		}; 
	public string[] MAP_REGION_3_ARRAY =
		{
			"National Park",
			"Yeltsina Street",
			"Circus",
			"Ural Forest",
			"Deer Streams",
			"Kirov Square ",
			"Main Station"
		}; 
	public string[] MAP_REGION_4_ARRAY =
		{
			"Georgetown",
			"President's Park",
			"The Yards",
			"M Street",
			"Columbia Road",
			"Lincoln Memorial",
			"Union Station"
		}; 
	public string[] MAP_REGION_5_ARRAY =
		{
			"Hart Plaza",
			"8 Mile Road",
			"Palmer Park",
			"Belle Isle",
			"Midtown",
			"Westland",
			"Lake Erie"
		}; 
	public string[] MAP_REGION_6_ARRAY =
		{
			"Lake Ladoga",
			"Field of Mars",
			"Kupchino",
			"Moskovsky Station",
			"Nevsky Prospect",
			"Alexander Garden",
			"Ring Road"
		}; 
	public string[] MAP_REGION_7_ARRAY =
		{
			"Lenin Square",
			"Nautilus",
			"Central Park",
			"Highway",
			"Krasny Avenue",
			"Station",
			"Zorge Street"
		}; 
	/// <summary>
	/// Fourteen tips, at indexes 0 to 13. Choosing one with an index below
	/// LOADING_TIPS_ARRAY.Length keeps the choice valid if tips are added or removed.
	/// </summary>
	public string[] LOADING_TIPS_ARRAY = 
		{
			"Kill zombies to fill the Rage Meter. Once the meter is full, unleash the Rage Cannon to do massive damage.",
			"Can't pass the mission? Upgrade your weapons or use more Devices. ",
			"The higher your combo number, the more Rage you will receive from kills. ",
			"You can pre-download all the regions. But you must kill the current region's Boss to move on. ",
			"You can earn more rewards from the Daily Tasks and Achievements.",
			"Watch a video to recover Energy.",
			"Constructing a Device takes time. You can use Gems to build the Device instantly. ",
			"If you're low on Gold, you should go do a Raid. Just remember to bring your Flamegun.",
			"Target Practice is a good place to improve your ability to achieve high combo numbers.",
			"Remember that you can only Equip weapons fit current region in Target Practice!",
			"New content is being developed.",
			"Zombies with shields were first seen in New York City where they served as Boss Marcus' private army.",
			"Zombie Miners can dig through the ground and emerge to surprise you.",
			"Animals began to devour the infected corpses and so they too began to change."
		};
	/// <summary>
	/// Five entries, at indexes 0 to 4.
	/// </summary>
	public string[] PERSON_TYPE_ARRAY = 
		{
			"COMMANDER",
			"SCIENTIST",
			"SHOPGIRL",
			"SERGEANT",
			"CASINOGIRL"
		};
	/// <summary>
	/// Five property labels. The text is not always the same as the single fields above: "Reload"
	/// here versus RELOAD_RATE's "Reload Rate".
	/// </summary>
	public string[] GUN_PRO_ARRAY = 
		{
			"Damage",
			"Fire Rate",
			"Reload",
			"Clip Size",
			"Range"
		};
	public string TEXT_ON = "O";
	public string TEXT_OFF= "I";
	public string LIKE_TIPS = "If you like Zombie Evil 2, please help us by 'Liking' our pages.";
	public string START_BATTLE_TIPS = "Sir, your ability has been upgraded. Go and test it in battle immediately!";
	public string DAY_TEXT = "Day ";
	public string FIRST_PURCHASE ="First Purchase Bonus!";
	public string ADS_REMOVE = "Ads Removed!";
	public string GEMS_SHOP_TIPS = "Buy everything here!";
	public string GEMS_CASINO_TIPS = "Try your luck here!";
	public string DRAG_TIPS = "Drag to aim and fire!";
	public string GAP_TIPS ="Click Select, then use your finger to place the device.";
	public string CRYSTAL_DES = "Special materials for upgrade devices and weapons.";
	public string NEW_ASSETS_LEFT_TIPS = "A new series";
	public string NEW_ASSETS_MIDDLE_TIPS = "is ready to play! New  resources must be downloaded";
	public string NEW_ASSETS_RIGHT_TIPS = "Download now? It's best to download in a wi-fi area.";
	public string GAME_OVER_TIPS = "Better luck next time! Maybe you should upgrade your weapons and devices.";
	public string PASSIVE_SKILL = "passive skill";
	public string HAVE_DATA_TIPS = "This account already has saved game data. Click OK to load this data.";
	public string TICKETS_TIPS = "Here are your tickets. ";
	public string FREE_TIPS = "Try your luck. This time's free!";
	public string POWER_GO_TIPS = "I'd suggest upgrading for more power. Join the battle anyway?";
	public string NETWORK_FAIL_TEXT = "Network error! Please log on again!";
	public string VIDEO_TIPS = "Videos are not available now, please try it later.";
	public string TEXT_REMAININGGIFTS = "Remaining Gifts";
	/// <summary>
	/// Pairs with LOCL_WARING_SECOND, with a section name placed between them. For example, +
	/// "Region 1" + the second part reads "You must complete the previous section Region 1 before
	/// entering this area."
	/// </summary>
	public string LOCK_WARNING = "You must complete the previous section ";
	public string LOCL_WARING_SECOND = " before entering this area.";
	public string PREVIOUR_STAGE_TIPS = "You can play through previous stages to earn cash and gain experience.";
	public string RANDOM_MISSION = "Random Mode";
	public string RANDOM_MISSION_DES = "Wipe out the enemy!";
	public string COMBO_MISSION = "Combo Mode";
	public string COMBO_TEXT = "Combo";
	/// <summary>
	/// Same text as TARGET_TEXT. The two are separate fields.
	/// </summary>
	public string TEXT_TARGET = "Target";
	public string TUTORIAL_COMBO_MISSION = "Sir, you can train and improve your skills in Combo Mode. Use the weapons provided and get the highest kill Combos you can!";
	public string COMBO_MISSION_COMPLETE = "You've already completed all of the missions!";
	public string TUTORIAL_RANDOM_MISSION = "Oh, sir, Reward Mission is open! These missions have fantastic rewards on offer. Remember to check in often so you don't miss out.";
	public string NEW_VERSION_TEXT = "A new version find, you should check update.";
	public string REGION = "REGION ";
	/// <summary>
	/// Eleven names in the same order as ACHEIVEMENT_DESCRIPTION, which also has eleven entries.
	/// For example, index 1 pairs "Flame Gun Master" with "Zombies killed with a Flame Gun".
	/// </summary>
	public string [] ACHEIVEMENT_NAME =
		{
			"Zombie Assassin" , "Flame Gun Master" , "Death from Above" ,
			"Laser Gun Master" , "Tinkerer" , "Transformers" ,
			"Mad Scientist" , "Dog Catcher" , "Gunslinger" ,
			"Pirate King" , "Combo Hunter"
		};
	/// <summary>
	/// The order must stay in step with ACHEIVEMENT_NAME for the index pairing to hold.
	/// </summary>
	public string [] ACHEIVEMENT_DESCRIPTION = 
		{
			"Zombies killed" , 
			"Zombies killed with a Flame Gun" ,
			"Flying zombies killed" ,
			"Zombies killed with a Laser Gun" ,
			"Weapons upgraded" ,
			"Number of times Tank's special attack used" ,
			"Devices used" ,
			"Dog zombies killed" ,
			"Cowboy zombies killed" ,
			"Pirate zombies killed" ,
			"Combo missions completed"
		};
	/// <summary>
	/// Five task names, at indexes 0 to 4.
	/// </summary>
	public string [] DAILYTASK_NAME = 
		{
			"Master Task" , "Expert Task" , "General Task" ,
			"Free Gems" , "Watch Video"
		};
	/// <summary>
	/// Five device descriptions, matching UNLOCK_DEVICE in length.
	/// </summary>
	public string [] DEVICES_DESCRIPTION =
		{
			"Blocks the zombies' movement and protects your position.",
			"A tireless automatic cannon. It'll keep on firing!",
			"Sprays flames over the surrounding area. ",
			"A lightweight device that can be deployed on the ground and drill through attacking zombies.",
			"Traps surrounding zombies so they can't move."
		};
	/// <summary>
	/// These five entries each describe a property (hit points, damage, attack rate, duration,
	/// deploy limit), not a device. An index here therefore selects a property, even though the
	/// array has the same length as DEVICES_DESCRIPTION.
	/// </summary>
	public string [] DEVICES_PROPERTY_DES = 
		{
			"Devices with higher Hit Points can withstand more attacks before being destroyed.",
			"Amount of damage device does to zombies. ",
			"How quickly and often the device attacks. ",
			"How long the device's attack lasts.",
			"Maximum amount of a single device you can deploy."
		};
	/// <summary>
	/// Five unlock conditions, one per entry. The region and mission numbers are literal text.
	/// </summary>
	public string[] UNLOCK_DEVICE =
		{
			"Unlock after completing Region 1 Primary 6",
			"Unlock after completing Region 1 Primary 10",
			"Unlock after completing Region 2 Primary 10",
			"Unlock after completing Region 3 Primary 10",
			"Unlock after completing Region 4 Primary 10"
		};
		
	/// <summary>
	/// Five region names, at indexes 0 to 4.
	/// </summary>
	public string [] MAP_REGION_ARRAY = {"New York","Cairo","Moscow","Bodie"," Washington"};
	/// <summary>
	/// Four names, read in order with MISSION_DESCRIPTION. For example, index 2 pairs "Target
	/// Practice" with "Improve your combo ability."
	/// </summary>
	public string [] TASK_NAME_ARRAY =	{"Primary","Manhunt","Target Practice","Raid"};
	/// <summary>
	/// Four descriptions, the same length as TASK_NAME_ARRAY, so one index serves both arrays.
	/// </summary>
	public string [] MISSION_DESCRIPTION = {"Clear out this area!","Kill the Zombie Titan to unlock the next area!","Improve your combo ability.","Earn lots of gold!"};
	/// <summary>
	/// Six names, the same length as GEMS_ITEM_NAMES, with the same size words in the same order.
	/// </summary>
	public string [] COINS_ITEM_NAMES = {"Pocket of Coins","Handful of Coins","Pile of Coins","Bag of Coins","Case of Coins","Safe of Coins"};
	public string [] GEMS_ITEM_NAMES = {"Pocket of Gems","Handful of Gems","Pile of Gems","Bag of Gems","Case of Gems","Safe of Gems"};
	/// <summary>
	/// Four package names, at indexes 0 to 3.
	/// </summary>
	public string [] Package_ITEM_NAMES = {"Starter Pack","Advanced Pack","Master Pack","Resource Pack"};
	/// <summary>
	/// Four labels, at indexes 0 to 3.
	/// </summary>
	public string [] CHECK_TYPE_ARRAT={"OK","Buy","Upgrade","Equip"};
}
