#pragma warning disable 1591

namespace Presentation {
	
	
	public partial class Resource {
		
		public partial class Id {
			
			/// <summary>
			/// First lowercase name by value: 2131231048 is exactly one above TenderLineItems
			/// (2131231047), the highest value held by a name that begins with an uppercase letter.
			/// In ordinal comparison every uppercase letter sorts before every lowercase one, so
			/// the capitalized names fill 2131230720 through 2131231047 and the lowercase names
			/// fill 2131231048 upward, even though the listing interleaves the two groups
			/// alphabetically.
			/// </summary>
			public const int accelerate = 2131231048;
			
			/// <summary>
			/// Its value 2131231049 is just above accelerate because accel and acces differ at the
			/// fifth character, where l sorts before s. The name accessibility_action sorts ahead
			/// of accessibility_custom because a comes before c, which puts this entry before the
			/// whole custom-action run that starts at 2131231050.
			/// </summary>
			public const int accessibility_action_clickable_span = 2131231049;
			
			/// <summary>
			/// Each member is const, so its number is substituted into any code that reads it when
			/// that code is built; if a value here changes, assemblies built earlier keep the old
			/// number until they are rebuilt.
			/// </summary>
			public const int accessibility_custom_action_0 = 2131231050;
			
			public const int accessibility_custom_action_1 = 2131231051;
			
			/// <summary>
			/// Names are compared character by character, not as numbers, so the suffix 10 sorts
			/// directly after 1 and before 2. That puts _0 at 2131231050, _1 at 2131231051, _10
			/// through _19 at 2131231052 through 2131231061, and _2 only at 2131231062. Code that
			/// needs action n must use the named constant: computing it as 2131231050 plus n gives
			/// the right value only for n = 0 and n = 1.
			/// </summary>
			public const int accessibility_custom_action_10 = 2131231052;
			
			public const int accessibility_custom_action_11 = 2131231053;
			
			public const int accessibility_custom_action_12 = 2131231054;
			
			public const int accessibility_custom_action_13 = 2131231055;
			
			public const int accessibility_custom_action_14 = 2131231056;
			
			public const int accessibility_custom_action_15 = 2131231057;
			
			public const int accessibility_custom_action_16 = 2131231058;
			
			public const int accessibility_custom_action_17 = 2131231059;
			
			public const int accessibility_custom_action_18 = 2131231060;
			
			public const int accessibility_custom_action_19 = 2131231061;
			
			/// <summary>
			/// After _19 at 2131231061 comes _2 at 2131231062, then _20 through _29 at 2131231063
			/// through 2131231072, _3 at 2131231073, _30 and _31 at 2131231074 and 2131231075, and
			/// finally _4 through _9 at 2131231076 through 2131231081, which is also the order in
			/// which the names are listed.
			/// </summary>
			public const int accessibility_custom_action_2 = 2131231062;
			
			public const int accessibility_custom_action_20 = 2131231063;
			
			public const int accessibility_custom_action_21 = 2131231064;
			
			public const int accessibility_custom_action_22 = 2131231065;
			
			public const int accessibility_custom_action_23 = 2131231066;
			
			public const int accessibility_custom_action_24 = 2131231067;
			
			public const int accessibility_custom_action_25 = 2131231068;
			
			public const int accessibility_custom_action_26 = 2131231069;
			
			public const int accessibility_custom_action_27 = 2131231070;
			
			public const int accessibility_custom_action_28 = 2131231071;
			
			public const int accessibility_custom_action_29 = 2131231072;
			
			public const int accessibility_custom_action_3 = 2131231073;
			
			public const int accessibility_custom_action_30 = 2131231074;
			
			public const int accessibility_custom_action_31 = 2131231075;
			
			public const int accessibility_custom_action_4 = 2131231076;
			
			public const int accessibility_custom_action_5 = 2131231077;
			
			public const int accessibility_custom_action_6 = 2131231078;
			
			public const int accessibility_custom_action_7 = 2131231079;
			
			public const int accessibility_custom_action_8 = 2131231080;
			
			public const int accessibility_custom_action_9 = 2131231081;
			
			/// <summary>
			/// The digit 0 (character code 48) sorts before the uppercase D (68), so action0 takes
			/// 2131231082, one above accessibility_custom_action_9, and actionDown follows at
			/// 2131231083.
			/// </summary>
			public const int action0 = 2131231082;
			
			public const int actionDown = 2131231083;
			
			public const int actionDownUp = 2131231084;
			
			/// <summary>
			/// This entry is listed between actionDownUp and actionUp, but its value 2131231103 is
			/// 18 above actionUp's 2131231085. In ordinal order U (85) sorts before the underscore
			/// (95), which sorts before s (115). The 17 action_ names from action_bar to
			/// action_text therefore take 2131231086 through 2131231102 first, and actions comes
			/// after them.
			/// </summary>
			public const int actions = 2131231103;
			
			public const int actionUp = 2131231085;
			
			/// <summary>
			/// Opens the run of action_-prefixed names at 2131231086, which ends with action_text
			/// at 2131231102. After actions takes 2131231103, activity_chooser_view_content
			/// continues at 2131231104, because actions and activity first differ at the fifth
			/// character, where o sorts before v.
			/// </summary>
			public const int action_bar = 2131231086;
			
			public const int action_bar_activity_content = 2131231087;
			
			public const int action_bar_container = 2131231088;
			
			public const int action_bar_root = 2131231089;
			
			public const int action_bar_spinner = 2131231090;
			
			public const int action_bar_subtitle = 2131231091;
			
			public const int action_bar_title = 2131231092;
			
			public const int action_container = 2131231093;
			
			public const int action_context_bar = 2131231094;
			
			public const int action_divider = 2131231095;
			
			public const int action_image = 2131231096;
			
			public const int action_menu_divider = 2131231097;
			
			public const int action_menu_presenter = 2131231098;
			
			public const int action_mode_bar = 2131231099;
			
			public const int action_mode_bar_stub = 2131231100;
			
			public const int action_mode_close_button = 2131231101;
			
			public const int action_text = 2131231102;
			
			public const int activity_chooser_view_content = 2131231104;
			
			public const int add = 2131231105;
			
			public const int adjust_height = 2131231106;
			
			public const int adjust_width = 2131231107;
			
			public const int alertTitle = 2131231108;
			
			public const int alignBounds = 2131231109;
			
			public const int alignMargins = 2131231110;
			
			public const int aligned = 2131231111;
			
			public const int all = 2131231112;
			
			public const int allStates = 2131231113;
			
			/// <summary>
			/// Holds the lowest value in the table, 2131230720, although it is listed among the
			/// a-names. All-caps and capitalized names take the low block, and no other capitalized
			/// name sorts before ALT; BOTTOM_END and BOTTOM_START follow at 2131230721 and
			/// 2131230722.
			/// </summary>
			public const int ALT = 2131230720;
			
			public const int always = 2131231114;
			
			public const int animateToEnd = 2131231115;
			
			public const int animateToStart = 2131231116;
			
			public const int antiClockwise = 2131231117;
			
			public const int anticipate = 2131231118;
			
			public const int arc = 2131231119;
			
			public const int asConfigured = 2131231120;
			
			public const int async = 2131231121;
			
			public const int auto = 2131231122;
			
			public const int autoComplete = 2131231123;
			
			public const int autoCompleteToEnd = 2131231124;
			
			public const int autoCompleteToStart = 2131231125;
			
			public const int barrier = 2131231126;
			
			/// <summary>
			/// Gets 2131230723, after BOTTOM_END and BOTTOM_START even though those appear later in
			/// the listing, because at the second character the uppercase O (79) sorts before the
			/// lowercase a (97). The BaseScreen names continue at 2131230725 through 2131230733,
			/// while baseline, a lowercase name placed among them in the text, holds 2131231127.
			/// </summary>
			public const int BaseDrawerScreenDrawerLayout = 2131230723;
			
			public const int BaseDrawerScreenLeftDrawer = 2131230724;
			
			public const int baseline = 2131231127;
			
			public const int BaseScreenConnectionBanner = 2131230725;
			
			public const int BaseScreenConnectionBannerNetworkIcon = 2131230726;
			
			public const int BaseScreenConnectionBannerPedIcon = 2131230727;
			
			public const int BaseScreenContent = 2131230728;
			
			public const int BaseScreenDetailContent = 2131230729;
			
			public const int BaseScreenExtendedActionBarLeft = 2131230730;
			
			public const int BaseScreenExtendedActionBarRight = 2131230731;
			
			public const int BaseScreenReplicationStatusView = 2131230732;
			
			public const int BaseScreenReplicationStatusViewText = 2131230733;
			
			public const int beginOnFirstDraw = 2131231128;
			
			public const int beginning = 2131231129;
			
			public const int bestChoice = 2131231130;
			
			public const int blocking = 2131231131;
			
			public const int bottom = 2131231132;
			
			public const int bottomtab_navarea = 2131231133;
			
			public const int bottomtab_tabbar = 2131231134;
			
			public const int BOTTOM_END = 2131230721;
			
			public const int BOTTOM_START = 2131230722;
			
			public const int bounce = 2131231135;
			
			public const int bounceBoth = 2131231136;
			
			public const int bounceEnd = 2131231137;
			
			public const int bounceStart = 2131231138;
			
			public const int browser_actions_header_text = 2131231139;
			
			/// <summary>
			/// Listed before its two longer siblings yet valued after them:
			/// browser_actions_menu_item_icon is 2131231140 and browser_actions_menu_item_text is
			/// 2131231141, because the underscore after item sorts before the s of items, which
			/// leaves 2131231142 for this name. The same split shows up with group_divider and
			/// grouping and with the calendar day_ and days_ names below.
			/// </summary>
			public const int browser_actions_menu_items = 2131231142;
			
			public const int browser_actions_menu_item_icon = 2131231140;
			
			public const int browser_actions_menu_item_text = 2131231141;
			
			public const int browser_actions_menu_view = 2131231143;
			
			public const int buttonPanel = 2131231144;
			
			public const int cache_measures = 2131231145;
			
			public const int cancel_action = 2131231146;
			
			public const int cancel_button = 2131231147;
			
			public const int carryVelocity = 2131231148;
			
			/// <summary>
			/// Value 2131230735 comes right after CTRL (2131230734), which is listed much further
			/// down, because CTRL and CashBack first differ at the second character, where
			/// uppercase T sorts before lowercase a. The Central and Customer names continue the
			/// capitalized block from 2131230737 and 2131230746.
			/// </summary>
			public const int CashBackCashBack = 2131230735;
			
			public const int CashBackDone = 2131230736;
			
			public const int center = 2131231149;
			
			public const int center_horizontal = 2131231150;
			
			public const int center_vertical = 2131231151;
			
			public const int CentralAuthDialogPassword = 2131230737;
			
			public const int CentralAuthDialogUserName = 2131230738;
			
			public const int CentralViewDescription = 2131230739;
			
			public const int CentralViewErrorCode = 2131230740;
			
			public const int CentralViewNotLoading = 2131230741;
			
			public const int CentralViewNotLoadingUrl = 2131230742;
			
			public const int CentralViewProgressBar = 2131230743;
			
			public const int CentralViewReload = 2131230744;
			
			public const int CentralViewWebView = 2131230745;
			
			public const int chain = 2131231152;
			
			public const int chains = 2131231153;
			
			public const int checkbox = 2131231154;
			
			/// <summary>
			/// The @ prefix is needed because checked is a C# keyword. The constant's name is still
			/// checked, and code that reads it must also write Resource.Id.@checked. Its value
			/// 2131231155 follows checkbox because the two names split at the sixth character,
			/// where b sorts before e.
			/// </summary>
			public const int @checked = 2131231155;
			
			public const int chip = 2131231156;
			
			public const int chip1 = 2131231157;
			
			public const int chip2 = 2131231158;
			
			public const int chip3 = 2131231159;
			
			/// <summary>
			/// The names chip, chip1, chip2 and chip3 take 2131231156 through 2131231159, and
			/// chip_group follows at 2131231160 because every digit (codes 48 to 57) sorts before
			/// the underscore (95).
			/// </summary>
			public const int chip_group = 2131231160;
			
			public const int chronometer = 2131231161;
			
			public const int circle_center = 2131231162;
			
			public const int clear_text = 2131231163;
			
			public const int clip_horizontal = 2131231164;
			
			public const int clip_vertical = 2131231165;
			
			public const int clockwise = 2131231166;
			
			public const int closest = 2131231167;
			
			public const int collapseActionView = 2131231168;
			
			public const int confirm_button = 2131231169;
			
			public const int constraint = 2131231170;
			
			public const int container = 2131231171;
			
			public const int content = 2131231172;
			
			public const int contentFrame = 2131231173;
			
			public const int contentPanel = 2131231174;
			
			public const int contiguous = 2131231175;
			
			public const int continuousVelocity = 2131231176;
			
			public const int coordinator = 2131231177;
			
			public const int cos = 2131231178;
			
			public const int counterclockwise = 2131231179;
			
			/// <summary>
			/// Though listed among the c-names next to currentState, CTRL holds 2131230734 in the
			/// capitalized block, one below CashBackCashBack, while currentState is 446 higher at
			/// 2131231180.
			/// </summary>
			public const int CTRL = 2131230734;
			
			public const int currentState = 2131231180;
			
			public const int custom = 2131231181;
			
			public const int CustomerClearFromTransaction = 2131230746;
			
			public const int CustomerScreenAddress = 2131230747;
			
			public const int CustomerScreenEmail = 2131230748;
			
			public const int CustomerScreenName = 2131230749;
			
			public const int CustomerScreenTelephone = 2131230750;
			
			public const int CustomerSearchItemSubtitle = 2131230751;
			
			public const int CustomerSearchItemTitle = 2131230752;
			
			public const int CustomerSearchList = 2131230753;
			
			public const int CustomerSearchType = 2131230754;
			
			public const int CustomerSearchView = 2131230755;
			
			/// <summary>
			/// The name custom is a prefix of customPanel, and in ordinal comparison a prefix sorts
			/// before any longer name that starts with it, so custom holds 2131231181 and
			/// customPanel holds 2131231182. The name cut follows at 2131231183 because s sorts
			/// before t at the third character. The capitalized Customer names listed just above
			/// this entry sit in the low block at 2131230746 through 2131230755.
			/// </summary>
			public const int customPanel = 2131231182;
			
			public const int cut = 2131231183;
			
			public const int dark = 2131231184;
			
			public const int date_picker_actions = 2131231185;
			
			public const int decelerate = 2131231186;
			
			public const int decelerateAndComplete = 2131231187;
			
			public const int decor_content_parent = 2131231188;
			
			public const int default_activity_button = 2131231189;
			
			public const int deltaRelative = 2131231190;
			
			public const int dependency_ordering = 2131231191;
			
			public const int design_bottom_sheet = 2131231192;
			
			public const int design_menu_item_action_area = 2131231193;
			
			public const int design_menu_item_action_area_stub = 2131231194;
			
			public const int design_menu_item_text = 2131231195;
			
			public const int design_navigation_view = 2131231196;
			
			public const int dialog_button = 2131231197;
			
			public const int dimensions = 2131231198;
			
			public const int direct = 2131231199;
			
			public const int disableHome = 2131231200;
			
			public const int disableIntraAutoTransition = 2131231201;
			
			public const int disablePostScroll = 2131231202;
			
			public const int disableScroll = 2131231203;
			
			public const int disjoint = 2131231204;
			
			public const int dot = 2131231205;
			
			public const int dragAnticlockwise = 2131231206;
			
			public const int dragClockwise = 2131231207;
			
			public const int dragDown = 2131231208;
			
			public const int dragEnd = 2131231209;
			
			public const int dragLeft = 2131231210;
			
			public const int dragRight = 2131231211;
			
			public const int dragStart = 2131231212;
			
			public const int dragUp = 2131231213;
			
			public const int dropdown_menu = 2131231214;
			
			public const int easeIn = 2131231215;
			
			public const int easeInOut = 2131231216;
			
			public const int easeOut = 2131231217;
			
			public const int east = 2131231218;
			
			public const int EditTextDialogEditText = 2131230756;
			
			public const int edit_query = 2131231219;
			
			public const int elastic = 2131231220;
			
			public const int end = 2131231221;
			
			public const int endToStart = 2131231222;
			
			public const int end_padder = 2131231223;
			
			public const int enterAlways = 2131231224;
			
			public const int enterAlwaysCollapsed = 2131231225;
			
			public const int ErrorLogItemTitle = 2131230757;
			
			public const int ErrorLogList = 2131230758;
			
			public const int exitUntilCollapsed = 2131231226;
			
			/// <summary>
			/// Listed before expand_activities_button but valued after it. Both names begin with
			/// expand, and then the underscore (95) of expand_activities_button sorts before the e
			/// (101) of expanded, which gives 2131231227 to that button and 2131231228 to this
			/// name.
			/// </summary>
			public const int expanded_menu = 2131231228;
			
			public const int expand_activities_button = 2131231227;
			
			public const int fade = 2131231229;
			
			public const int fill = 2131231230;
			
			/// <summary>
			/// The name fill takes 2131231230, then fill_horizontal and fill_vertical take
			/// 2131231231 and 2131231232 because the underscore sorts before e. The name filled
			/// comes last at 2131231233, although it is listed second of the four.
			/// </summary>
			public const int filled = 2131231233;
			
			public const int fill_horizontal = 2131231231;
			
			public const int fill_vertical = 2131231232;
			
			public const int fitToContents = 2131231234;
			
			/// <summary>
			/// The name fixed is a C# keyword, so the verbatim @ form is required both here and
			/// wherever the constant is read. Its value 2131231235 sits between fitToContents
			/// (2131231234) and flip (2131231236), since fit sorts before fix at t versus x.
			/// </summary>
			public const int @fixed = 2131231235;
			
			public const int flip = 2131231236;
			
			public const int floating = 2131231237;
			
			public const int flyoutcontent_appbar = 2131231238;
			
			public const int forever = 2131231239;
			
			public const int fragment_container_view_tag = 2131231240;
			
			public const int frost = 2131231241;
			
			/// <summary>
			/// An all-caps name listed among the f-names yet valued 2131230759. Its neighbors in
			/// value are ErrorLogList at 2131230758 and JournalItemAmount at 2131230760, so no
			/// other capitalized name sorts between those two and FUNCTION.
			/// </summary>
			public const int FUNCTION = 2131230759;
			
			public const int ghost_view = 2131231242;
			
			public const int ghost_view_holder = 2131231243;
			
			public const int gone = 2131231244;
			
			public const int graph = 2131231245;
			
			public const int graph_wrap = 2131231246;
			
			/// <summary>
			/// The name group_divider (2131231247) is listed after this entry but valued below it,
			/// because the underscore sorts before i. The name groups follows at 2131231249, since
			/// i sorts before s.
			/// </summary>
			public const int grouping = 2131231248;
			
			public const int group_divider = 2131231247;
			
			public const int groups = 2131231249;
			
			public const int guideline = 2131231250;
			
			public const int header_title = 2131231251;
			
			public const int hideable = 2131231252;
			
			public const int home = 2131231253;
			
			public const int homeAsUp = 2131231254;
			
			public const int honorRequest = 2131231255;
			
			public const int horizontal = 2131231256;
			
			public const int horizontal_only = 2131231257;
			
			public const int hybrid = 2131231258;
			
			public const int icon = 2131231259;
			
			public const int icon_frame = 2131231260;
			
			public const int icon_group = 2131231261;
			
			public const int icon_only = 2131231262;
			
			public const int ifRoom = 2131231263;
			
			public const int ignore = 2131231264;
			
			public const int ignoreRequest = 2131231265;
			
			public const int image = 2131231266;
			
			public const int immediateStop = 2131231267;
			
			public const int included = 2131231268;
			
			public const int info = 2131231269;
			
			public const int invisible = 2131231270;
			
			public const int inward = 2131231271;
			
			public const int italic = 2131231272;
			
			public const int item_touch_helper_previous_elevation = 2131231273;
			
			public const int JournalItemAmount = 2131230760;
			
			public const int JournalItemTransactionDateTime = 2131230761;
			
			public const int JournalList = 2131230762;
			
			public const int jumpToEnd = 2131231274;
			
			public const int jumpToStart = 2131231275;
			
			public const int labeled = 2131231276;
			
			public const int layout = 2131231277;
			
			public const int left = 2131231278;
			
			public const int leftToRight = 2131231279;
			
			public const int legacy = 2131231280;
			
			public const int light = 2131231281;
			
			/// <summary>
			/// The names line1 and line3 hold the adjacent values 2131231282 and 2131231283. No
			/// constant named line2 appears in this list, so nothing sits between them, and a digit
			/// in a name gives no arithmetic link to its value.
			/// </summary>
			public const int line1 = 2131231282;
			
			public const int line3 = 2131231283;
			
			public const int linear = 2131231284;
			
			public const int ListHeaderItemTitle = 2131230763;
			
			public const int listMode = 2131231285;
			
			public const int list_item = 2131231286;
			
			/// <summary>
			/// Listed ahead of the LogItem and LogList names, yet valued after them at 2131230770.
			/// Comparing LoginScreen with LogItem, LogList, LogPager and LogTabLayout comes down to
			/// the fourth character, where the lowercase i (105) sorts after I, L, P and T, so
			/// those six names take 2131230764 through 2131230769 first.
			/// </summary>
			public const int LoginScreenImage = 2131230770;
			
			public const int LoginScreenLicence = 2131230771;
			
			public const int LoginScreenLogin = 2131230772;
			
			public const int LoginScreenPassword = 2131230773;
			
			public const int LoginScreenUsername = 2131230774;
			
			public const int LogItemBody = 2131230764;
			
			public const int LogItemTitle = 2131230765;
			
			public const int LogItemType = 2131230766;
			
			public const int LogList = 2131230767;
			
			public const int LogPager = 2131230768;
			
			public const int LogTabLayout = 2131230769;
			
			public const int LoyaltyContactCreateButton = 2131230775;
			
			public const int LoyaltyContactCreateConfirmPassword = 2131230776;
			
			public const int LoyaltyContactCreateEmail = 2131230777;
			
			public const int LoyaltyContactCreateFirstName = 2131230778;
			
			public const int LoyaltyContactCreatePassword = 2131230779;
			
			public const int LoyaltyContactCreatePasswordPolicy = 2131230780;
			
			public const int LoyaltyContactCreateUsername = 2131230781;
			
			/// <summary>
			/// Value 2131230783 is one above LoyaltyContactDetailAddToTransaction (2131230782),
			/// which is listed next, because after Add the uppercase T sorts before the lowercase
			/// r.
			/// </summary>
			public const int LoyaltyContactDetailAddress = 2131230783;
			
			public const int LoyaltyContactDetailAddToTransaction = 2131230782;
			
			public const int LoyaltyContactDetailClub = 2131230784;
			
			public const int LoyaltyContactDetailEmail = 2131230785;
			
			public const int LoyaltyContactDetailName = 2131230786;
			
			public const int LoyaltyContactDetailPoints = 2131230787;
			
			public const int LoyaltyContactDetailProfiles = 2131230788;
			
			public const int LoyaltyContactOfferAndCouponItemSubtitle = 2131230789;
			
			public const int LoyaltyContactOfferAndCouponItemTitle = 2131230790;
			
			public const int LoyaltyContactOfferAndCouponItemUse = 2131230791;
			
			public const int LoyaltyContactOfferAndCouponList = 2131230792;
			
			public const int LoyaltyContactPager = 2131230793;
			
			public const int LoyaltyContactSearchItemSubtitle = 2131230794;
			
			public const int LoyaltyContactSearchItemTitle = 2131230795;
			
			public const int LoyaltyContactSearchList = 2131230796;
			
			public const int LoyaltyContactSearchType = 2131230797;
			
			public const int LoyaltyContactSearchView = 2131230798;
			
			public const int LoyaltyContactTabLayout = 2131230799;
			
			public const int LoyaltyContactTransactionDetailItemDiscount = 2131230800;
			
			public const int LoyaltyContactTransactionDetailItemQty = 2131230801;
			
			public const int LoyaltyContactTransactionDetailItemTitle = 2131230802;
			
			public const int LoyaltyContactTransactionDetailItemTotal = 2131230803;
			
			public const int LoyaltyContactTransactionDetailItemVariant = 2131230804;
			
			public const int LoyaltyContactTransactionDetailList = 2131230805;
			
			public const int LoyaltyContactTransactionDetailTitleContainer = 2131230806;
			
			public const int LoyaltyContactTransactionDetailTotalItemDescription = 2131230807;
			
			public const int LoyaltyContactTransactionDetailTotalItemTotal = 2131230808;
			
			public const int LoyaltyContactTransactionItemSubtitle = 2131230809;
			
			public const int LoyaltyContactTransactionItemTitle = 2131230810;
			
			public const int LoyaltyContactTransactionList = 2131230811;
			
			public const int LoyaltyOrCustomerScreenPager = 2131230812;
			
			public const int LoyaltyOrCustomerScreenTabLayout = 2131230813;
			
			public const int main_appbar = 2131231287;
			
			public const int main_tablayout = 2131231288;
			
			public const int main_toolbar = 2131231289;
			
			public const int main_viewpager = 2131231290;
			
			/// <summary>
			/// Sits at 2131230815, directly after META (2131230814), which is listed much later
			/// among the m-names, because META and Manager differ at the second character, where E
			/// (69) sorts before a (97). The Username field follows at 2131230816, and the MenuView
			/// run starts at 2131230817.
			/// </summary>
			public const int ManagerPermissionDialogManagerPassword = 2131230815;
			
			public const int ManagerPermissionDialogManagerUsername = 2131230816;
			
			public const int masked = 2131231291;
			
			public const int match_constraint = 2131231292;
			
			public const int match_parent = 2131231293;
			
			public const int material_clock_display = 2131231294;
			
			public const int material_clock_face = 2131231295;
			
			public const int material_clock_hand = 2131231296;
			
			public const int material_clock_period_am_button = 2131231297;
			
			public const int material_clock_period_pm_button = 2131231298;
			
			public const int material_clock_period_toggle = 2131231299;
			
			public const int material_hour_text_input = 2131231300;
			
			public const int material_hour_tv = 2131231301;
			
			public const int material_label = 2131231302;
			
			public const int material_minute_text_input = 2131231303;
			
			public const int material_minute_tv = 2131231304;
			
			public const int material_textinput_timepicker = 2131231305;
			
			public const int material_timepicker_cancel_button = 2131231306;
			
			public const int material_timepicker_container = 2131231307;
			
			public const int material_timepicker_edit_text = 2131231308;
			
			public const int material_timepicker_mode_button = 2131231309;
			
			public const int material_timepicker_ok_button = 2131231310;
			
			public const int material_timepicker_view = 2131231311;
			
			public const int material_value_index = 2131231312;
			
			public const int media_actions = 2131231313;
			
			public const int media_controller_compat_view_tag = 2131231314;
			
			public const int MenuViewClearHints = 2131230817;
			
			public const int MenuViewContact = 2131230818;
			
			public const int MenuViewCreateLoyaltyContact = 2131230819;
			
			public const int MenuViewCurrency = 2131230820;
			
			public const int MenuViewErrorLog = 2131230821;
			
			public const int MenuViewLineDiscountAmount = 2131230822;
			
			public const int MenuViewLineDiscountPercent = 2131230823;
			
			public const int MenuViewLogLevel = 2131230824;
			
			public const int MenuViewOpenInventory = 2131230825;
			
			public const int MenuViewPluMenu = 2131230826;
			
			public const int MenuViewPrint = 2131230827;
			
			public const int MenuViewPrintCustomerReceipts = 2131230828;
			
			public const int MenuViewPrintMerchantReceipts = 2131230829;
			
			public const int MenuViewRefresh = 2131230830;
			
			public const int MenuViewResetHints = 2131230831;
			
			public const int MenuViewScanBarcode = 2131230832;
			
			public const int MenuViewSearch = 2131230833;
			
			public const int MenuViewSendDatabase = 2131230834;
			
			public const int MenuViewSendLog = 2131230835;
			
			public const int MenuViewSettings = 2131230836;
			
			public const int MenuViewTenderLines = 2131230837;
			
			public const int MenuViewVoid = 2131230838;
			
			/// <summary>
			/// Holds 2131230814, between LoyaltyOrCustomerScreenTabLayout (2131230813) and the
			/// Manager names. Despite its place in the text, META belongs to the capitalized block,
			/// 501 below the lowercase message entry listed next at 2131231315.
			/// </summary>
			public const int META = 2131230814;
			
			public const int message = 2131231315;
			
			public const int middle = 2131231316;
			
			public const int mini = 2131231317;
			
			public const int month_grid = 2131231318;
			
			public const int month_navigation_bar = 2131231319;
			
			public const int month_navigation_fragment_toggle = 2131231320;
			
			public const int month_navigation_next = 2131231321;
			
			public const int month_navigation_previous = 2131231322;
			
			public const int month_title = 2131231323;
			
			public const int motion_base = 2131231324;
			
			public const int mtrl_anchor_parent = 2131231325;
			
			/// <summary>
			/// The name mtrl_calendar_day_selector_frame, listed after this line, gets 2131231326,
			/// and this name gets 2131231327, because after day the underscore sorts before s.
			/// </summary>
			public const int mtrl_calendar_days_of_week = 2131231327;
			
			public const int mtrl_calendar_day_selector_frame = 2131231326;
			
			public const int mtrl_calendar_frame = 2131231328;
			
			public const int mtrl_calendar_main_pane = 2131231329;
			
			public const int mtrl_calendar_months = 2131231330;
			
			public const int mtrl_calendar_selection_frame = 2131231331;
			
			public const int mtrl_calendar_text_input_frame = 2131231332;
			
			public const int mtrl_calendar_year_selector_frame = 2131231333;
			
			public const int mtrl_card_checked_layer_id = 2131231334;
			
			public const int mtrl_child_content_container = 2131231335;
			
			public const int mtrl_internal_children_alpha_tag = 2131231336;
			
			public const int mtrl_motion_snapshot_view = 2131231337;
			
			public const int mtrl_picker_fullscreen = 2131231338;
			
			public const int mtrl_picker_header = 2131231339;
			
			public const int mtrl_picker_header_selection_text = 2131231340;
			
			public const int mtrl_picker_header_title_and_selection = 2131231341;
			
			public const int mtrl_picker_header_toggle = 2131231342;
			
			public const int mtrl_picker_text_input_date = 2131231343;
			
			public const int mtrl_picker_text_input_range_end = 2131231344;
			
			public const int mtrl_picker_text_input_range_start = 2131231345;
			
			public const int mtrl_picker_title_text = 2131231346;
			
			public const int mtrl_view_tag_bottom_padding = 2131231347;
			
			public const int multiply = 2131231348;
			
			public const int navigation_bar_item_icon_view = 2131231350;
			
			public const int navigation_bar_item_labels_group = 2131231351;
			
			public const int navigation_bar_item_large_label_view = 2131231352;
			
			public const int navigation_bar_item_small_label_view = 2131231353;
			
			public const int navigation_header_container = 2131231354;
			
			/// <summary>
			/// Takes 2131231349, one above multiply (2131231348) and below each navigation_ name
			/// (2131231350 to 2131231354), because after nav the underscore sorts before i. The
			/// listing places it after those names.
			/// </summary>
			public const int nav_controller_view_tag = 2131231349;
			
			public const int never = 2131231355;
			
			public const int neverCompleteToEnd = 2131231356;
			
			public const int neverCompleteToStart = 2131231357;
			
			public const int noScroll = 2131231358;
			
			public const int noState = 2131231359;
			
			public const int none = 2131231360;
			
			public const int normal = 2131231361;
			
			public const int north = 2131231362;
			
			public const int notification_background = 2131231363;
			
			public const int notification_main_column = 2131231364;
			
			public const int notification_main_column_container = 2131231365;
			
			/// <summary>
			/// Holds 2131230839, right after MenuViewVoid (2131230838) and before NumpadAmount
			/// (2131230840), because uppercase O sorts before lowercase u at the second character.
			/// The Numpad names then run from 2131230840 to 2131230854 in spelling order, so
			/// NumpadEight (2131230844) comes before NumpadFive (2131230845), and the values do not
			/// follow the numbers the names spell.
			/// </summary>
			public const int NO_DEBUG = 2131230839;
			
			public const int NumpadAmount = 2131230840;
			
			public const int NumpadDel = 2131230841;
			
			public const int NumpadDone = 2131230842;
			
			public const int NumpadDot = 2131230843;
			
			public const int NumpadEight = 2131230844;
			
			public const int NumpadFive = 2131230845;
			
			public const int NumpadFour = 2131230846;
			
			public const int NumpadNine = 2131230847;
			
			public const int NumpadOne = 2131230848;
			
			public const int NumpadPrompt = 2131230849;
			
			public const int NumpadSeven = 2131230850;
			
			public const int NumpadSix = 2131230851;
			
			public const int NumpadThree = 2131230852;
			
			public const int NumpadTwo = 2131230853;
			
			public const int NumpadZero = 2131230854;
			
			public const int off = 2131231366;
			
			public const int OfflineTransactionItemAmount = 2131230855;
			
			public const int OfflineTransactionItemDateTime = 2131230856;
			
			public const int OfflineTransactionItemNumberOfItems = 2131230857;
			
			public const int OfflineTransactionList = 2131230858;
			
			public const int OfflineTransactionSend = 2131230859;
			
			public const int OfflineTransactionStatusEmailHasBeenSend = 2131230860;
			
			public const int OfflineTransactionStatusHasBeenPosted = 2131230861;
			
			public const int on = 2131231367;
			
			public const int outline = 2131231368;
			
			public const int outward = 2131231369;
			
			public const int overshoot = 2131231370;
			
			public const int packed = 2131231371;
			
			public const int parallax = 2131231372;
			
			public const int parent = 2131231373;
			
			public const int parentPanel = 2131231374;
			
			public const int parentRelative = 2131231375;
			
			public const int parent_matrix = 2131231376;
			
			public const int password_toggle = 2131231377;
			
			public const int path = 2131231378;
			
			public const int pathRelative = 2131231379;
			
			/// <summary>
			/// PaymentBalance and PaymentBalanceLabel take 2131230862 and 2131230863. Each Label
			/// name here sits one above its base name: Discount and DiscountLabel at 2131230864 and
			/// 2131230865, Payment and PaymentLabel at 2131230870 and 2131230871, Subtotal at
			/// 2131230873 and 2131230874, and Tax at 2131230875 and 2131230876.
			/// </summary>
			public const int PaymentBalance = 2131230862;
			
			public const int PaymentBalanceLabel = 2131230863;
			
			public const int PaymentDiscount = 2131230864;
			
			public const int PaymentDiscountLabel = 2131230865;
			
			public const int PaymentLoyaltyContact = 2131230866;
			
			public const int PaymentPayCard = 2131230867;
			
			public const int PaymentPayCash = 2131230868;
			
			public const int PaymentPayLoyaltyPoints = 2131230869;
			
			public const int PaymentPayment = 2131230870;
			
			public const int PaymentPaymentLabel = 2131230871;
			
			public const int PaymentSendToRegister = 2131230872;
			
			public const int PaymentSubtotal = 2131230873;
			
			public const int PaymentSubtotalLabel = 2131230874;
			
			public const int PaymentTax = 2131230875;
			
			public const int PaymentTaxLabel = 2131230876;
			
			public const int peekHeight = 2131231380;
			
			public const int percent = 2131231381;
			
			public const int pin = 2131231382;
			
			public const int PluMenuContainerEight = 2131230877;
			
			public const int PluMenuContainerFive = 2131230878;
			
			public const int PluMenuContainerFour = 2131230879;
			
			public const int PluMenuContainerNine = 2131230880;
			
			public const int PluMenuContainerOne = 2131230881;
			
			public const int PluMenuContainerSeven = 2131230882;
			
			public const int PluMenuContainerSix = 2131230883;
			
			public const int PluMenuContainerThree = 2131230884;
			
			public const int PluMenuContainerTwo = 2131230885;
			
			public const int PluMenuItemEight = 2131230886;
			
			public const int PluMenuItemEightText = 2131230887;
			
			public const int PluMenuItemFive = 2131230888;
			
			public const int PluMenuItemFiveText = 2131230889;
			
			public const int PluMenuItemFour = 2131230890;
			
			public const int PluMenuItemFourText = 2131230891;
			
			public const int PluMenuItemNine = 2131230892;
			
			public const int PluMenuItemNineText = 2131230893;
			
			/// <summary>
			/// PluMenuItemOne is 2131230894 and PluMenuItemOneText is 2131230895, because a name
			/// sorts directly before the longer name it prefixes when no other name shares that
			/// prefix. Spelling order also means PluMenuContainerOne (2131230881) is not the lowest
			/// container; PluMenuContainerEight (2131230877) is.
			/// </summary>
			public const int PluMenuItemOne = 2131230894;
			
			public const int PluMenuItemOneText = 2131230895;
			
			public const int PluMenuItemSeven = 2131230896;
			
			public const int PluMenuItemSevenText = 2131230897;
			
			public const int PluMenuItemSix = 2131230898;
			
			public const int PluMenuItemSixText = 2131230899;
			
			public const int PluMenuItemThree = 2131230900;
			
			public const int PluMenuItemThreeText = 2131230901;
			
			public const int PluMenuItemTwo = 2131230902;
			
			public const int PluMenuItemTwoText = 2131230903;
			
			public const int PluMenuPager = 2131230904;
			
			public const int PluMenuPagerIndicator = 2131230905;
			
			public const int PluMenuTotal = 2131230906;
			
			/// <summary>
			/// Listed between PluMenuTotal (2131230906) and PosTotalApprox (2131230907), which are
			/// adjacent in value. This name is lowercase and holds 2131231383, after pin at
			/// 2131231382, so it sits 476 above the PosTotalApprox entry that follows it in the
			/// text.
			/// </summary>
			public const int position = 2131231383;
			
			public const int postLayout = 2131231384;
			
			public const int PosTotalApprox = 2131230907;
			
			public const int PosTotalDiscount = 2131230908;
			
			public const int PosTotalItems = 2131230909;
			
			public const int PosTotalPay = 2131230910;
			
			public const int PosTotalTax = 2131230911;
			
			public const int PosTotalTotal = 2131230912;
			
			public const int ProgressDialogMessage = 2131230913;
			
			public const int progress_circular = 2131231385;
			
			public const int progress_horizontal = 2131231386;
			
			public const int radio = 2131231387;
			
			public const int ratio = 2131231388;
			
			public const int rectangles = 2131231389;
			
			public const int recycler_view = 2131231390;
			
			public const int RetailHomeFunctionsScreenFloatEntry = 2131230914;
			
			public const int RetailHomeFunctionsScreenOfflineTransactions = 2131230915;
			
			public const int RetailHomeFunctionsScreenRecall = 2131230916;
			
			public const int RetailHomeFunctionsScreenReturnByReceipt = 2131230917;
			
			public const int RetailHomeFunctionsScreenTenderDeclaration = 2131230918;
			
			public const int RetailHomeFunctionsScreenXReport = 2131230919;
			
			public const int RetailHomeFunctionsScreenZReport = 2131230920;
			
			public const int RetailHomeScreenFunctions = 2131230921;
			
			public const int RetailHomeScreenJournal = 2131230922;
			
			public const int RetailHomeScreenSale = 2131230923;
			
			public const int RetailHomeScreenScanLookup = 2131230924;
			
			public const int RetailItemCrossSell = 2131230925;
			
			public const int RetailItemCrossSellItems = 2131230926;
			
			public const int RetailItemDecreaseQty = 2131230927;
			
			public const int RetailItemDetail = 2131230928;
			
			public const int RetailItemDiscount = 2131230929;
			
			public const int RetailItemDiscountAmount = 2131230930;
			
			public const int RetailItemImage = 2131230931;
			
			public const int RetailItemIncreaseQty = 2131230932;
			
			public const int RetailItemLookupAddItemToTransaction = 2131230933;
			
			public const int RetailItemLookupDetail = 2131230934;
			
			public const int RetailItemLookupImage = 2131230935;
			
			public const int RetailItemLookupName = 2131230936;
			
			public const int RetailItemLookupPricePerUnit = 2131230937;
			
			public const int RetailItemLookupStock = 2131230938;
			
			public const int RetailItemLookupVariant = 2131230939;
			
			public const int RetailItemName = 2131230940;
			
			public const int RetailItemPrice = 2131230941;
			
			public const int RetailItemPricePerUnit = 2131230942;
			
			public const int RetailItemQty = 2131230943;
			
			public const int RetailItemSearchItemImage = 2131230944;
			
			/// <summary>
			/// Listed before RetailItemSearchItemSubtitle (2131230945) and
			/// RetailItemSearchItemTitle (2131230946) but valued 2131230947, after both, because
			/// after RetailItemSearchItem the uppercase S and T sort before the lowercase s.
			/// </summary>
			public const int RetailItemSearchItems = 2131230947;
			
			public const int RetailItemSearchItemSubtitle = 2131230945;
			
			public const int RetailItemSearchItemTitle = 2131230946;
			
			public const int RetailItemSearchView = 2131230948;
			
			public const int RetailItemStock = 2131230949;
			
			public const int RetailItemStockItemStock = 2131230950;
			
			public const int RetailItemStockItemSubtitle = 2131230951;
			
			public const int RetailItemStockItemTitle = 2131230952;
			
			public const int RetailItemStockList = 2131230953;
			
			public const int RetailItemTotal = 2131230954;
			
			public const int RetailItemUOM = 2131230955;
			
			public const int RetailItemVariant = 2131230956;
			
			public const int RetailItemVoid = 2131230957;
			
			public const int RetailPosDrawerItemImage = 2131230958;
			
			public const int RetailPosDrawerItemSubtitle = 2131230959;
			
			public const int RetailPosDrawerItemTitle = 2131230960;
			
			public const int RetailPosList = 2131230961;
			
			public const int RetailPosLoyaltyContactItemCoupons = 2131230962;
			
			public const int RetailPosLoyaltyContactItemTitle = 2131230963;
			
			public const int RetailPosReturnItemDecreaseQuantity = 2131230964;
			
			public const int RetailPosReturnItemDiscount = 2131230965;
			
			public const int RetailPosReturnItemImage = 2131230966;
			
			public const int RetailPosReturnItemIncreaseQuantity = 2131230967;
			
			public const int RetailPosReturnItemName = 2131230968;
			
			public const int RetailPosReturnItemOriginalPrice = 2131230969;
			
			public const int RetailPosReturnItemPrice = 2131230970;
			
			public const int RetailPosReturnItemQty = 2131230971;
			
			public const int RetailPosReturnItemReturnItems = 2131230972;
			
			public const int RetailPosReturnItemVariant = 2131230973;
			
			public const int RetailPosReturnList = 2131230974;
			
			public const int RetailPosReturnModeOn = 2131230975;
			
			public const int RetailPosReturnSwipeRefreshLayout = 2131230976;
			
			public const int RetailPosReturnTotal = 2131230977;
			
			public const int RetailPosScreenItemDiscount = 2131230978;
			
			public const int RetailPosScreenItemImage = 2131230979;
			
			public const int RetailPosScreenItemName = 2131230980;
			
			public const int RetailPosScreenItemPrice = 2131230981;
			
			public const int RetailPosScreenItemQty = 2131230982;
			
			public const int RetailPosScreenItemVariant = 2131230983;
			
			public const int RetailPosSwipeRefreshLayout = 2131230984;
			
			public const int RetailPosTotal = 2131230985;
			
			public const int RetailScanLookupScreenPager = 2131230986;
			
			public const int RetailScanLookupScreenTabLayout = 2131230987;
			
			public const int ReturnByReceiptNumber = 2131230988;
			
			public const int ReturnByReceiptSearch = 2131230989;
			
			public const int reverseSawtooth = 2131231391;
			
			public const int right = 2131231392;
			
			public const int rightToLeft = 2131231393;
			
			public const int right_icon = 2131231394;
			
			public const int right_side = 2131231395;
			
			public const int rounded = 2131231396;
			
			public const int row_index_key = 2131231397;
			
			public const int satellite = 2131231398;
			
			public const int save_non_transition_alpha = 2131231399;
			
			public const int save_overlay_view = 2131231400;
			
			public const int sawtooth = 2131231401;
			
			public const int scale = 2131231402;
			
			public const int screen = 2131231403;
			
			public const int scroll = 2131231404;
			
			public const int scrollable = 2131231408;
			
			public const int scrollIndicatorDown = 2131231405;
			
			public const int scrollIndicatorUp = 2131231406;
			
			public const int scrollView = 2131231407;
			
			public const int search_badge = 2131231409;
			
			public const int search_bar = 2131231410;
			
			public const int search_button = 2131231411;
			
			public const int search_close_btn = 2131231412;
			
			public const int search_edit_frame = 2131231413;
			
			public const int search_go_btn = 2131231414;
			
			public const int search_mag_icon = 2131231415;
			
			public const int search_plate = 2131231416;
			
			public const int search_src_text = 2131231417;
			
			public const int search_voice_btn = 2131231418;
			
			public const int seekbar = 2131231419;
			
			public const int seekbar_value = 2131231420;
			
			/// <summary>
			/// Holds 2131231422, above select_dialog_listview (2131231421), which is listed later,
			/// because the underscore sorts before e. The name selection_type follows at
			/// 2131231423, since selecte sorts before selecti.
			/// </summary>
			public const int selected = 2131231422;
			
			public const int selection_type = 2131231423;
			
			public const int SelectItemUnitOfMeasureItemTitle = 2131230995;
			
			public const int SelectItemUomList = 2131230996;
			
			public const int SelectVariantItemTitle = 2131230997;
			
			public const int SelectVariantList = 2131230998;
			
			public const int select_dialog_listview = 2131231421;
			
			/// <summary>
			/// Value 2131231000 is one above SettingTabLayout (2131230999), which the listing
			/// places near SHIFT, because Setting followed by uppercase T sorts before Settings
			/// with lowercase s. SelectVariantList at 2131230998 is the entry just below.
			/// </summary>
			public const int SettingsContainer = 2131231000;
			
			public const int SettingsDeviceAddressWidth = 2131231001;
			
			/// <summary>
			/// Its value 2131231004 puts it after SettingsDevicePrintWidth (2131231002) and
			/// SettingsDevicePrintWidthLayout (2131231003), both listed after it, because after
			/// Print the uppercase W sorts before the lowercase e of Printer.
			/// </summary>
			public const int SettingsDevicePrinterAddressLayout = 2131231004;
			
			public const int SettingsDevicePrintWidth = 2131231002;
			
			public const int SettingsDevicePrintWidthLayout = 2131231003;
			
			public const int SettingsExternalAccessoryCheckboxItem = 2131231005;
			
			public const int SettingsExternalAccessoryReadItemSubtitle = 2131231006;
			
			public const int SettingsExternalAccessoryReadItemTitle = 2131231007;
			
			public const int SettingsExternalAccessoryTextItem = 2131231008;
			
			public const int SettingsExternalAccessoryTextItemLayout = 2131231009;
			
			public const int SettingsPager = 2131231010;
			
			public const int SettingsPrintAllInEnd = 2131231011;
			
			public const int SettingsRegister = 2131231012;
			
			public const int SettingsScreenBatchSize = 2131231013;
			
			public const int SettingsScreenClearDB = 2131231014;
			
			public const int SettingsScreenDecimalFormatSpinner = 2131231015;
			
			public const int SettingsScreenLanguageSpinner = 2131231016;
			
			public const int SettingsScreenLoadFromConfig = 2131231017;
			
			public const int SettingsScreenLogLevelSpinner = 2131231018;
			
			public const int SettingsScreenLsKey = 2131231019;
			
			public const int SettingsScreenPing = 2131231020;
			
			public const int SettingsScreenStoreId = 2131231021;
			
			public const int SettingsScreenTerminalId = 2131231022;
			
			public const int SettingsScreenTimeout = 2131231023;
			
			public const int SettingsScreenUpdateFrequency = 2131231024;
			
			public const int SettingsScreenUrl = 2131231025;
			
			public const int SettingsScreenVersion = 2131231026;
			
			public const int SettingsSelectExternalAccessorySpinner = 2131231027;
			
			public const int SettingsSelectPrinterBluetoothSpinner = 2131231028;
			
			public const int SettingsSelectPrinterBluetoothSpinnerTitle = 2131231029;
			
			public const int SettingsSelectPrinterLanguageSpinner = 2131231030;
			
			public const int SettingsSelectPrinterLanguageSpinnerTitle = 2131231031;
			
			public const int SettingsSelectPrinterModelSpinner = 2131231032;
			
			public const int SettingsSelectPrinterModelSpinnerTitle = 2131231033;
			
			public const int SettingsSelectPrinterSpinner = 2131231034;
			
			public const int SettingsTestConnection = 2131231035;
			
			public const int SettingsUnregister = 2131231036;
			
			public const int SettingsUseLandscape = 2131231037;
			
			public const int SettingTabLayout = 2131230999;
			
			/// <summary>
			/// SHIFT, SHOW_ALL, SHOW_PATH, SHOW_PROGRESS and SYM hold 2131230990 through
			/// 2131230994, ahead of the Select and Settings names, because their uppercase second
			/// letters sort before lowercase e. SYM is listed far below among the s-names, next to
			/// switchWidget, yet sits at 2131230994.
			/// </summary>
			public const int SHIFT = 2131230990;
			
			public const int sharedValueSet = 2131231424;
			
			public const int sharedValueUnset = 2131231425;
			
			public const int shellcontent_appbar = 2131231426;
			
			public const int shellcontent_toolbar = 2131231427;
			
			public const int shortcut = 2131231428;
			
			public const int SHOW_ALL = 2131230991;
			
			public const int SHOW_PATH = 2131230992;
			
			public const int SHOW_PROGRESS = 2131230993;
			
			/// <summary>
			/// The names showCustom, showHome and showTitle take 2131231429 to 2131231431, before
			/// the three showcase_ names at 2131231432 to 2131231434, because the uppercase C, H
			/// and T sort before lowercase c, even though the listing puts showcase first.
			/// </summary>
			public const int showcase_button = 2131231432;
			
			public const int showcase_sub_text = 2131231433;
			
			public const int showcase_title_text = 2131231434;
			
			public const int showCustom = 2131231429;
			
			public const int showHome = 2131231430;
			
			public const int showTitle = 2131231431;
			
			public const int SignaturePadDone = 2131231038;
			
			public const int SignaturePadSignature = 2131231039;
			
			public const int sin = 2131231435;
			
			public const int skipCollapsed = 2131231436;
			
			public const int skipped = 2131231437;
			
			public const int slide = 2131231438;
			
			public const int sliding_tabs = 2131231439;
			
			public const int snackbar_action = 2131231440;
			
			public const int snackbar_text = 2131231441;
			
			public const int snap = 2131231442;
			
			public const int snapMargins = 2131231443;
			
			public const int south = 2131231444;
			
			public const int spacer = 2131231445;
			
			public const int special_effects_controller_view_tag = 2131231446;
			
			public const int spinner = 2131231447;
			
			public const int spline = 2131231448;
			
			public const int split_action_bar = 2131231449;
			
			public const int spread = 2131231450;
			
			public const int spread_inside = 2131231451;
			
			public const int spring = 2131231452;
			
			public const int spring_dot = 2131231453;
			
			public const int square = 2131231454;
			
			public const int src_atop = 2131231455;
			
			public const int src_in = 2131231456;
			
			public const int src_over = 2131231457;
			
			public const int standard = 2131231458;
			
			public const int start = 2131231459;
			
			public const int startHorizontal = 2131231460;
			
			public const int startToEnd = 2131231461;
			
			public const int startVertical = 2131231462;
			
			public const int staticLayout = 2131231463;
			
			public const int staticPostLayout = 2131231464;
			
			public const int status_bar_latest_event_content = 2131231465;
			
			public const int stop = 2131231466;
			
			public const int stretch = 2131231467;
			
			public const int submenuarrow = 2131231468;
			
			public const int submit_area = 2131231469;
			
			public const int supportScrollUp = 2131231470;
			
			public const int SuspendedTransactionItemTitle = 2131231040;
			
			public const int SuspendedTransactionsList = 2131231041;
			
			public const int SuspendedTransactionsRefreshLayout = 2131231042;
			
			public const int SYM = 2131230994;
			
			public const int switchWidget = 2131231471;
			
			public const int tabMode = 2131231472;
			
			public const int tag_accessibility_actions = 2131231473;
			
			public const int tag_accessibility_clickable_spans = 2131231474;
			
			public const int tag_accessibility_heading = 2131231475;
			
			public const int tag_accessibility_pane_title = 2131231476;
			
			public const int tag_on_apply_window_listener = 2131231477;
			
			public const int tag_on_receive_content_listener = 2131231478;
			
			public const int tag_on_receive_content_mime_types = 2131231479;
			
			public const int tag_screen_reader_focusable = 2131231480;
			
			public const int tag_state_description = 2131231481;
			
			public const int tag_transition_group = 2131231482;
			
			public const int tag_unhandled_key_event_manager = 2131231483;
			
			public const int tag_unhandled_key_listeners = 2131231484;
			
			public const int tag_window_insets_animation_callback = 2131231485;
			
			/// <summary>
			/// The highest value among capitalized names, 2131231047. The two longer TenderLineItem
			/// names take 2131231045 and 2131231046 first, since uppercase T and V sort before
			/// lowercase s. The name accelerate continues the sequence at 2131231048.
			/// </summary>
			public const int TenderLineItems = 2131231047;
			
			public const int TenderLineItemTitle = 2131231045;
			
			public const int TenderLineItemVoided = 2131231046;
			
			/// <summary>
			/// TOP_END and TOP_START hold 2131231043 and 2131231044, after the Suspended names and
			/// before the Tender names, because at the second character uppercase O sorts before
			/// lowercase e. In the listing they appear after the Tender names.
			/// </summary>
			public const int TOP_END = 2131231043;
			
			public const int TOP_START = 2131231044;
			
			public const int terrain = 2131231486;
			
			public const int test_checkbox_android_button_tint = 2131231487;
			
			public const int test_checkbox_app_button_tint = 2131231488;
			
			public const int test_radiobutton_android_button_tint = 2131231489;
			
			public const int test_radiobutton_app_button_tint = 2131231490;
			
			public const int text = 2131231491;
			
			/// <summary>
			/// The name text is 2131231491 and text2 is 2131231492. The digit 2 sorts before
			/// uppercase E, so text2 comes before textEnd at 2131231493.
			/// </summary>
			public const int text2 = 2131231492;
			
			public const int textEnd = 2131231493;
			
			/// <summary>
			/// The six textinput_ names hold 2131231501 to 2131231506. They come after the
			/// text_input_ names (2131231498 to 2131231500) because the underscore sorts before i.
			/// Those in turn come after textEnd, textSpacerNoButtons, textSpacerNoTitle, textStart
			/// and textTop (2131231493 to 2131231497), whose uppercase letters sort before the
			/// underscore.
			/// </summary>
			public const int textinput_counter = 2131231501;
			
			public const int textinput_error = 2131231502;
			
			public const int textinput_helper_text = 2131231503;
			
			public const int textinput_placeholder = 2131231504;
			
			public const int textinput_prefix_text = 2131231505;
			
			public const int textinput_suffix_text = 2131231506;
			
			public const int textSpacerNoButtons = 2131231494;
			
			public const int textSpacerNoTitle = 2131231495;
			
			public const int textStart = 2131231496;
			
			public const int textTop = 2131231497;
			
			public const int text_input_end_icon = 2131231498;
			
			public const int text_input_error_icon = 2131231499;
			
			public const int text_input_start_icon = 2131231500;
			
			public const int time = 2131231507;
			
			public const int title = 2131231508;
			
			public const int titleDividerNoCustom = 2131231509;
			
			public const int title_template = 2131231510;
			
			public const int toggle = 2131231511;
			
			public const int toolbar = 2131231512;
			
			public const int top = 2131231513;
			
			public const int topPanel = 2131231514;
			
			public const int touch_outside = 2131231515;
			
			public const int transitionToEnd = 2131231516;
			
			public const int transitionToStart = 2131231517;
			
			public const int transition_current_scene = 2131231518;
			
			public const int transition_layout_save = 2131231519;
			
			public const int transition_position = 2131231520;
			
			public const int transition_scene_layoutid_cache = 2131231521;
			
			public const int transition_transform = 2131231522;
			
			public const int triangle = 2131231523;
			
			public const int @unchecked = 2131231524;
			
			public const int uniform = 2131231525;
			
			public const int unlabeled = 2131231526;
			
			public const int up = 2131231527;
			
			public const int useLogo = 2131231528;
			
			public const int vertical = 2131231529;
			
			public const int vertical_only = 2131231530;
			
			public const int view_offset_helper = 2131231531;
			
			public const int view_transition = 2131231532;
			
			public const int view_tree_lifecycle_owner = 2131231533;
			
			public const int view_tree_saved_state_registry_owner = 2131231534;
			
			public const int view_tree_view_model_store_owner = 2131231535;
			
			public const int visible = 2131231536;
			
			public const int visible_removing_fragment_view_tag = 2131231537;
			
			public const int west = 2131231538;
			
			public const int wide = 2131231539;
			
			/// <summary>
			/// The name withText (2131231540) is listed after this entry but valued below it, since
			/// after with the uppercase T sorts before lowercase i. This name takes 2131231541, and
			/// worm_dot follows at 2131231542.
			/// </summary>
			public const int withinBounds = 2131231541;
			
			public const int withText = 2131231540;
			
			public const int worm_dot = 2131231542;
			
			public const int wrap = 2131231543;
			
			public const int wrap_content = 2131231544;
			
			public const int wrap_content_constrained = 2131231545;
			
			public const int x_left = 2131231546;
			
			public const int x_right = 2131231547;
			
			/// <summary>
			/// Highest value here, 2131231548, which is 828 above ALT's 2131230720, so the 829
			/// constants cover a span of 829 values. It is 16252099 below int.MaxValue
			/// (2147483647), so each value fits in an int.
			/// </summary>
			public const int zero_corner_chip = 2131231548;
		}
	}
}
#pragma warning restore 1591
