#pragma warning disable 1591

namespace Presentation {
	
	
	public partial class Resource {
		
		public partial class Attribute {
			
			/// <summary>
			/// Runs at most once per AppDomain, the first time the Attribute type is initialized,
			/// and asks the Xamarin.Android runtime to update resource identifier values before
			/// anything else in the type is used.
			/// </summary>
			static Attribute() {
				// The global:: prefix makes Android resolve from the root namespace, so a type or
				// namespace named Android declared under Presentation cannot take over this call.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			/// <summary>
			/// Private and empty, so no code outside the class can create an Attribute object; the
			/// class serves only as a named container.
			/// </summary>
			private Attribute() {
			}
		}
		
		public partial class Boolean {
			
			/// <summary>
			/// Boolean identifiers start at 2130968576 and rise by exactly one per entry in listing
			/// order, ending at 2130968580 for mtrl_btn_textappearance_all_caps. Tablet comes first
			/// because the names follow case-sensitive ordinal order, where uppercase T sorts
			/// before every lowercase letter.
			/// </summary>
			public const int Tablet = 2130968576;
			
			/// <summary>
			/// Each identifier is a compile-time constant, so code that reads
			/// Boolean.abc_action_bar_embed_tabs stores 2130968577 itself; if an entry is inserted
			/// above this one or the values shift, assemblies built against the old value keep
			/// using it until they are recompiled.
			/// </summary>
			public const int abc_action_bar_embed_tabs = 2130968577;
			
			public const int abc_config_actionMenuItemAllCaps = 2130968578;
			
			/// <summary>
			/// The C# compiler rejects a repeated name within one class, and the values here are
			/// also distinct, since each differs from its neighbour by one.
			/// </summary>
			public const int config_materialPreferenceIconSpaceReserved = 2130968579;
			
			public const int mtrl_btn_textappearance_all_caps = 2130968580;
			
			/// <summary>
			/// Because every member shown in this class is a const, reading Boolean.Tablet
			/// substitutes the literal at the use site and does not by itself trigger this
			/// initializer or its UpdateIdValues call.
			/// </summary>
			static Boolean() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			/// <summary>
			/// Private and empty, so Boolean cannot be instantiated from outside; it only groups
			/// the constants above.
			/// </summary>
			private Boolean() {
			}
		}
		
		public partial class Color {
			
			/// <summary>
			/// Color identifiers form a second contiguous run, from 2131034112 here to 2131034359
			/// at white87. An entry's value is therefore 2131034112 plus its zero-based position:
			/// abc_tint_default is at position 20 and holds 2131034132.
			/// </summary>
			public const int abc_background_cache_hint_selector_material_dark = 2131034112;
			
			public const int abc_background_cache_hint_selector_material_light = 2131034113;
			
			public const int abc_btn_colored_borderless_text_material = 2131034114;
			
			public const int abc_btn_colored_text_material = 2131034115;
			
			public const int abc_color_highlight_material = 2131034116;
			
			public const int abc_decor_view_status_guard = 2131034117;
			
			public const int abc_decor_view_status_guard_light = 2131034118;
			
			public const int abc_hint_foreground_material_dark = 2131034119;
			
			public const int abc_hint_foreground_material_light = 2131034120;
			
			public const int abc_primary_text_disable_only_material_dark = 2131034121;
			
			public const int abc_primary_text_disable_only_material_light = 2131034122;
			
			public const int abc_primary_text_material_dark = 2131034123;
			
			public const int abc_primary_text_material_light = 2131034124;
			
			public const int abc_search_url_text = 2131034125;
			
			public const int abc_search_url_text_normal = 2131034126;
			
			public const int abc_search_url_text_pressed = 2131034127;
			
			public const int abc_search_url_text_selected = 2131034128;
			
			public const int abc_secondary_text_material_dark = 2131034129;
			
			public const int abc_secondary_text_material_light = 2131034130;
			
			public const int abc_tint_btn_checkable = 2131034131;
			
			public const int abc_tint_default = 2131034132;
			
			public const int abc_tint_edittext = 2131034133;
			
			public const int abc_tint_seek_thumb = 2131034134;
			
			public const int abc_tint_spinner = 2131034135;
			
			public const int abc_tint_switch_track = 2131034136;
			
			/// <summary>
			/// accent comes before accent_material_dark, which comes before accentactivated,
			/// because in ordinal order the underscore (U+005F) sorts before lowercase letters;
			/// background_pressed before backgroundcolor follows the same rule.
			/// </summary>
			public const int accent = 2131034137;
			
			public const int accent_material_dark = 2131034138;
			
			public const int accent_material_light = 2131034139;
			
			public const int accentactivated = 2131034140;
			
			public const int accentdark = 2131034141;
			
			public const int accenthighlight = 2131034142;
			
			public const int accentlight = 2131034143;
			
			public const int accentnormal = 2131034144;
			
			public const int accentpressed = 2131034145;
			
			public const int androidx_core_ripple_material_light = 2131034146;
			
			public const int androidx_core_secondary_text_default_material_light = 2131034147;
			
			public const int background_floating_material_dark = 2131034148;
			
			public const int background_floating_material_light = 2131034149;
			
			public const int background_material_dark = 2131034150;
			
			public const int background_material_light = 2131034151;
			
			public const int background_pressed = 2131034152;
			
			public const int backgroundcolor = 2131034153;
			
			public const int black54 = 2131034154;
			
			public const int black87 = 2131034155;
			
			public const int bright_foreground_disabled_material_dark = 2131034156;
			
			public const int bright_foreground_disabled_material_light = 2131034157;
			
			public const int bright_foreground_inverse_material_dark = 2131034158;
			
			public const int bright_foreground_inverse_material_light = 2131034159;
			
			public const int bright_foreground_material_dark = 2131034160;
			
			public const int bright_foreground_material_light = 2131034161;
			
			public const int browser_actions_bg_grey = 2131034162;
			
			public const int browser_actions_divider_color = 2131034163;
			
			public const int browser_actions_text_color = 2131034164;
			
			public const int browser_actions_title_color = 2131034165;
			
			public const int button_material_dark = 2131034166;
			
			public const int button_material_light = 2131034167;
			
			public const int buttonbackground = 2131034168;
			
			public const int cardview_dark_background = 2131034169;
			
			public const int cardview_light_background = 2131034170;
			
			public const int cardview_shadow_end_color = 2131034171;
			
			public const int cardview_shadow_start_color = 2131034172;
			
			public const int checkbox_themeable_attribute_color = 2131034173;
			
			public const int common_google_signin_btn_text_dark = 2131034174;
			
			public const int common_google_signin_btn_text_dark_default = 2131034175;
			
			public const int common_google_signin_btn_text_dark_disabled = 2131034176;
			
			public const int common_google_signin_btn_text_dark_focused = 2131034177;
			
			public const int common_google_signin_btn_text_dark_pressed = 2131034178;
			
			public const int common_google_signin_btn_text_light = 2131034179;
			
			public const int common_google_signin_btn_text_light_default = 2131034180;
			
			public const int common_google_signin_btn_text_light_disabled = 2131034181;
			
			public const int common_google_signin_btn_text_light_focused = 2131034182;
			
			public const int common_google_signin_btn_text_light_pressed = 2131034183;
			
			public const int common_google_signin_btn_tint = 2131034184;
			
			public const int design_bottom_navigation_shadow_color = 2131034185;
			
			public const int design_box_stroke_color = 2131034186;
			
			public const int design_dark_default_color_background = 2131034187;
			
			public const int design_dark_default_color_error = 2131034188;
			
			public const int design_dark_default_color_on_background = 2131034189;
			
			public const int design_dark_default_color_on_error = 2131034190;
			
			public const int design_dark_default_color_on_primary = 2131034191;
			
			public const int design_dark_default_color_on_secondary = 2131034192;
			
			public const int design_dark_default_color_on_surface = 2131034193;
			
			public const int design_dark_default_color_primary = 2131034194;
			
			public const int design_dark_default_color_primary_dark = 2131034195;
			
			public const int design_dark_default_color_primary_variant = 2131034196;
			
			public const int design_dark_default_color_secondary = 2131034197;
			
			public const int design_dark_default_color_secondary_variant = 2131034198;
			
			public const int design_dark_default_color_surface = 2131034199;
			
			public const int design_default_color_background = 2131034200;
			
			public const int design_default_color_error = 2131034201;
			
			public const int design_default_color_on_background = 2131034202;
			
			public const int design_default_color_on_error = 2131034203;
			
			public const int design_default_color_on_primary = 2131034204;
			
			public const int design_default_color_on_secondary = 2131034205;
			
			public const int design_default_color_on_surface = 2131034206;
			
			public const int design_default_color_primary = 2131034207;
			
			public const int design_default_color_primary_dark = 2131034208;
			
			public const int design_default_color_primary_variant = 2131034209;
			
			public const int design_default_color_secondary = 2131034210;
			
			public const int design_default_color_secondary_variant = 2131034211;
			
			public const int design_default_color_surface = 2131034212;
			
			public const int design_error = 2131034213;
			
			public const int design_fab_shadow_end_color = 2131034214;
			
			public const int design_fab_shadow_mid_color = 2131034215;
			
			public const int design_fab_shadow_start_color = 2131034216;
			
			public const int design_fab_stroke_end_inner_color = 2131034217;
			
			public const int design_fab_stroke_end_outer_color = 2131034218;
			
			public const int design_fab_stroke_top_inner_color = 2131034219;
			
			public const int design_fab_stroke_top_outer_color = 2131034220;
			
			public const int design_icon_tint = 2131034221;
			
			public const int design_snackbar_background_color = 2131034222;
			
			public const int dim_foreground_disabled_material_dark = 2131034223;
			
			public const int dim_foreground_disabled_material_light = 2131034224;
			
			public const int dim_foreground_material_dark = 2131034225;
			
			public const int dim_foreground_material_light = 2131034226;
			
			public const int disabled = 2131034227;
			
			public const int discount = 2131034228;
			
			public const int error_color_material_dark = 2131034229;
			
			public const int error_color_material_light = 2131034230;
			
			public const int foreground_material_dark = 2131034231;
			
			public const int foreground_material_light = 2131034232;
			
			public const int highlighted_text_material_dark = 2131034233;
			
			public const int highlighted_text_material_light = 2131034234;
			
			public const int hinthighlight = 2131034235;
			
			public const int hinthighlighttransparent = 2131034236;
			
			public const int material_blue_grey_800 = 2131034237;
			
			public const int material_blue_grey_900 = 2131034238;
			
			public const int material_blue_grey_950 = 2131034239;
			
			public const int material_cursor_color = 2131034240;
			
			public const int material_deep_teal_200 = 2131034241;
			
			public const int material_deep_teal_500 = 2131034242;
			
			public const int material_grey_100 = 2131034243;
			
			/// <summary>
			/// Inserting a material_grey_200 in name order would place it at position 132 with
			/// value 2131034244, pushing material_grey_300 from 2131034244 to 2131034245 and moving
			/// every later Color value up by one.
			/// </summary>
			public const int material_grey_300 = 2131034244;
			
			/// <summary>
			/// material_grey_50 sorts after material_grey_300 because names are compared character
			/// by character rather than numerically: at the first differing character, 5 is greater
			/// than 3.
			/// </summary>
			public const int material_grey_50 = 2131034245;
			
			public const int material_grey_600 = 2131034246;
			
			public const int material_grey_800 = 2131034247;
			
			public const int material_grey_850 = 2131034248;
			
			public const int material_grey_900 = 2131034249;
			
			public const int material_on_background_disabled = 2131034250;
			
			public const int material_on_background_emphasis_high_type = 2131034251;
			
			public const int material_on_background_emphasis_medium = 2131034252;
			
			public const int material_on_primary_disabled = 2131034253;
			
			public const int material_on_primary_emphasis_high_type = 2131034254;
			
			public const int material_on_primary_emphasis_medium = 2131034255;
			
			public const int material_on_surface_disabled = 2131034256;
			
			public const int material_on_surface_emphasis_high_type = 2131034257;
			
			public const int material_on_surface_emphasis_medium = 2131034258;
			
			public const int material_on_surface_stroke = 2131034259;
			
			public const int material_slider_active_tick_marks_color = 2131034260;
			
			public const int material_slider_active_track_color = 2131034261;
			
			public const int material_slider_halo_color = 2131034262;
			
			public const int material_slider_inactive_tick_marks_color = 2131034263;
			
			public const int material_slider_inactive_track_color = 2131034264;
			
			public const int material_slider_thumb_color = 2131034265;
			
			public const int material_timepicker_button_background = 2131034266;
			
			public const int material_timepicker_button_stroke = 2131034267;
			
			public const int material_timepicker_clock_text_color = 2131034268;
			
			public const int material_timepicker_clockface = 2131034269;
			
			public const int material_timepicker_modebutton_tint = 2131034270;
			
			public const int mtrl_btn_bg_color_selector = 2131034271;
			
			public const int mtrl_btn_ripple_color = 2131034272;
			
			public const int mtrl_btn_stroke_color_selector = 2131034273;
			
			public const int mtrl_btn_text_btn_bg_color_selector = 2131034274;
			
			public const int mtrl_btn_text_btn_ripple_color = 2131034275;
			
			public const int mtrl_btn_text_color_disabled = 2131034276;
			
			public const int mtrl_btn_text_color_selector = 2131034277;
			
			public const int mtrl_btn_transparent_bg_color = 2131034278;
			
			public const int mtrl_calendar_item_stroke_color = 2131034279;
			
			public const int mtrl_calendar_selected_range = 2131034280;
			
			public const int mtrl_card_view_foreground = 2131034281;
			
			public const int mtrl_card_view_ripple = 2131034282;
			
			public const int mtrl_chip_background_color = 2131034283;
			
			public const int mtrl_chip_close_icon_tint = 2131034284;
			
			public const int mtrl_chip_surface_color = 2131034285;
			
			public const int mtrl_chip_text_color = 2131034286;
			
			public const int mtrl_choice_chip_background_color = 2131034287;
			
			public const int mtrl_choice_chip_ripple_color = 2131034288;
			
			public const int mtrl_choice_chip_text_color = 2131034289;
			
			public const int mtrl_error = 2131034290;
			
			public const int mtrl_fab_bg_color_selector = 2131034291;
			
			public const int mtrl_fab_icon_text_color_selector = 2131034292;
			
			public const int mtrl_fab_ripple_color = 2131034293;
			
			public const int mtrl_filled_background_color = 2131034294;
			
			public const int mtrl_filled_icon_tint = 2131034295;
			
			public const int mtrl_filled_stroke_color = 2131034296;
			
			public const int mtrl_indicator_text_color = 2131034297;
			
			public const int mtrl_navigation_bar_colored_item_tint = 2131034298;
			
			public const int mtrl_navigation_bar_colored_ripple_color = 2131034299;
			
			public const int mtrl_navigation_bar_item_tint = 2131034300;
			
			public const int mtrl_navigation_bar_ripple_color = 2131034301;
			
			public const int mtrl_navigation_item_background_color = 2131034302;
			
			public const int mtrl_navigation_item_icon_tint = 2131034303;
			
			public const int mtrl_navigation_item_text_color = 2131034304;
			
			public const int mtrl_on_primary_text_btn_text_color_selector = 2131034305;
			
			public const int mtrl_on_surface_ripple_color = 2131034306;
			
			public const int mtrl_outlined_icon_tint = 2131034307;
			
			public const int mtrl_outlined_stroke_color = 2131034308;
			
			public const int mtrl_popupmenu_overlay_color = 2131034309;
			
			public const int mtrl_scrim_color = 2131034310;
			
			public const int mtrl_tabs_colored_ripple_color = 2131034311;
			
			public const int mtrl_tabs_icon_color_selector = 2131034312;
			
			public const int mtrl_tabs_icon_color_selector_colored = 2131034313;
			
			public const int mtrl_tabs_legacy_text_color_selector = 2131034314;
			
			public const int mtrl_tabs_ripple_color = 2131034315;
			
			public const int mtrl_text_btn_text_color_selector = 2131034316;
			
			public const int mtrl_textinput_default_box_stroke_color = 2131034317;
			
			public const int mtrl_textinput_disabled_color = 2131034318;
			
			public const int mtrl_textinput_filled_box_default_background_color = 2131034319;
			
			public const int mtrl_textinput_focused_box_stroke_color = 2131034320;
			
			public const int mtrl_textinput_hovered_box_stroke_color = 2131034321;
			
			public const int negative = 2131034322;
			
			public const int notification_action_color_filter = 2131034323;
			
			public const int notification_icon_bg_color = 2131034324;
			
			public const int notification_material_background_media_default_color = 2131034325;
			
			public const int popupbackground = 2131034326;
			
			public const int positive = 2131034327;
			
			public const int postotalbackground = 2131034328;
			
			public const int preference_fallback_accent_color = 2131034329;
			
			public const int primary_dark_material_dark = 2131034330;
			
			public const int primary_dark_material_light = 2131034331;
			
			public const int primary_material_dark = 2131034332;
			
			public const int primary_material_light = 2131034333;
			
			public const int primary_text_default_material_dark = 2131034334;
			
			public const int primary_text_default_material_light = 2131034335;
			
			public const int primary_text_disabled_material_dark = 2131034336;
			
			public const int primary_text_disabled_material_light = 2131034337;
			
			public const int radiobutton_themeable_attribute_color = 2131034338;
			
			public const int ripple_material_dark = 2131034339;
			
			public const int ripple_material_light = 2131034340;
			
			public const int secondary_text_default_material_dark = 2131034341;
			
			public const int secondary_text_default_material_light = 2131034342;
			
			public const int secondary_text_disabled_material_dark = 2131034343;
			
			public const int secondary_text_disabled_material_light = 2131034344;
			
			public const int switch_thumb_disabled_material_dark = 2131034345;
			
			public const int switch_thumb_disabled_material_light = 2131034346;
			
			public const int switch_thumb_material_dark = 2131034347;
			
			public const int switch_thumb_material_light = 2131034348;
			
			public const int switch_thumb_normal_material_dark = 2131034349;
			
			public const int switch_thumb_normal_material_light = 2131034350;
			
			/// <summary>
			/// Names prefixed test_ draw their identifiers from the same sequence as every other
			/// entry, holding positions 239 and 240, so they shift along with any insertion above
			/// them.
			/// </summary>
			public const int test_mtrl_calendar_day = 2131034351;
			
			public const int test_mtrl_calendar_day_selected = 2131034352;
			
			public const int tooltip_background_dark = 2131034353;
			
			public const int tooltip_background_light = 2131034354;
			
			public const int transparent = 2131034355;
			
			public const int warning = 2131034356;
			
			public const int white = 2131034357;
			
			public const int white54 = 2131034358;
			
			/// <summary>
			/// Last Color entry, at zero-based position 247, so the class holds 248 constants:
			/// 2131034112 + 247 = 2131034359. Under the one-step pattern, an entry appended after
			/// white87 would hold 2131034360 without changing any earlier value.
			/// </summary>
			public const int white87 = 2131034359;
			
			/// <summary>
			/// Each nested class has its own static constructor, so initializing Color runs this
			/// UpdateIdValues call without initializing Boolean, Attribute or the enclosing
			/// Resource class.
			/// </summary>
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			/// <summary>
			/// Private and empty, so Color cannot be instantiated from outside; its only public
			/// members are the constants above.
			/// </summary>
			private Color() {
			}
		}
	}
}
#pragma warning restore 1591
