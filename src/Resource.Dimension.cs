#pragma warning disable 1591

namespace Presentation {
	
	
	public partial class Resource {
		
		public partial class Dimension {
			
			// aapt resource value: 0x7f060028
			public const int abc_action_bar_content_inset_material = 2131099688;
			
			// aapt resource value: 0x7f060029
			public const int abc_action_bar_content_inset_with_nav = 2131099689;
			
			// aapt resource value: 0x7f06002a
			public const int abc_action_bar_default_height_material = 2131099690;
			
			// aapt resource value: 0x7f06002b
			public const int abc_action_bar_default_padding_end_material = 2131099691;
			
			// aapt resource value: 0x7f06002c
			public const int abc_action_bar_default_padding_start_material = 2131099692;
			
			// aapt resource value: 0x7f06002d
			public const int abc_action_bar_elevation_material = 2131099693;
			
			// aapt resource value: 0x7f06002e
			public const int abc_action_bar_icon_vertical_padding_material = 2131099694;
			
			// aapt resource value: 0x7f06002f
			public const int abc_action_bar_overflow_padding_end_material = 2131099695;
			
			// aapt resource value: 0x7f060030
			public const int abc_action_bar_overflow_padding_start_material = 2131099696;
			
			// aapt resource value: 0x7f060031
			public const int abc_action_bar_stacked_max_height = 2131099697;
			
			// aapt resource value: 0x7f060032
			public const int abc_action_bar_stacked_tab_max_width = 2131099698;
			
			// aapt resource value: 0x7f060033
			public const int abc_action_bar_subtitle_bottom_margin_material = 2131099699;
			
			// aapt resource value: 0x7f060034
			public const int abc_action_bar_subtitle_top_margin_material = 2131099700;
			
			// aapt resource value: 0x7f060035
			public const int abc_action_button_min_height_material = 2131099701;
			
			// aapt resource value: 0x7f060036
			public const int abc_action_button_min_width_material = 2131099702;
			
			// aapt resource value: 0x7f060037
			public const int abc_action_button_min_width_overflow_material = 2131099703;
			
			// aapt resource value: 0x7f060038
			public const int abc_alert_dialog_button_bar_height = 2131099704;
			
			// aapt resource value: 0x7f060039
			public const int abc_alert_dialog_button_dimen = 2131099705;
			
			// aapt resource value: 0x7f06003a
			public const int abc_button_inset_horizontal_material = 2131099706;
			
			// aapt resource value: 0x7f06003b
			public const int abc_button_inset_vertical_material = 2131099707;
			
			// aapt resource value: 0x7f06003c
			public const int abc_button_padding_horizontal_material = 2131099708;
			
			// aapt resource value: 0x7f06003d
			public const int abc_button_padding_vertical_material = 2131099709;
			
			// aapt resource value: 0x7f06003e
			public const int abc_cascading_menus_min_smallest_width = 2131099710;
			
			// aapt resource value: 0x7f06003f
			public const int abc_config_prefDialogWidth = 2131099711;
			
			// aapt resource value: 0x7f060040
			public const int abc_control_corner_material = 2131099712;
			
			// aapt resource value: 0x7f060041
			public const int abc_control_inset_material = 2131099713;
			
			// aapt resource value: 0x7f060042
			public const int abc_control_padding_material = 2131099714;
			
			// aapt resource value: 0x7f060043
			public const int abc_dialog_corner_radius_material = 2131099715;
			
			// aapt resource value: 0x7f060044
			public const int abc_dialog_fixed_height_major = 2131099716;
			
			// aapt resource value: 0x7f060045
			public const int abc_dialog_fixed_height_minor = 2131099717;
			
			// aapt resource value: 0x7f060046
			public const int abc_dialog_fixed_width_major = 2131099718;
			
			// aapt resource value: 0x7f060047
			public const int abc_dialog_fixed_width_minor = 2131099719;
			
			// aapt resource value: 0x7f060048
			public const int abc_dialog_list_padding_bottom_no_buttons = 2131099720;
			
			// aapt resource value: 0x7f060049
			public const int abc_dialog_list_padding_top_no_title = 2131099721;
			
			// aapt resource value: 0x7f06004a
			public const int abc_dialog_min_width_major = 2131099722;
			
			// aapt resource value: 0x7f06004b
			public const int abc_dialog_min_width_minor = 2131099723;
			
			// aapt resource value: 0x7f06004c
			public const int abc_dialog_padding_material = 2131099724;
			
			// aapt resource value: 0x7f06004d
			public const int abc_dialog_padding_top_material = 2131099725;
			
			// aapt resource value: 0x7f06004e
			public const int abc_dialog_title_divider_material = 2131099726;
			
			// aapt resource value: 0x7f06004f
			public const int abc_disabled_alpha_material_dark = 2131099727;
			
			// aapt resource value: 0x7f060050
			public const int abc_disabled_alpha_material_light = 2131099728;
			
			// aapt resource value: 0x7f060051
			public const int abc_dropdownitem_icon_width = 2131099729;
			
			// aapt resource value: 0x7f060052
			public const int abc_dropdownitem_text_padding_left = 2131099730;
			
			// aapt resource value: 0x7f060053
			public const int abc_dropdownitem_text_padding_right = 2131099731;
			
			// aapt resource value: 0x7f060054
			public const int abc_edit_text_inset_bottom_material = 2131099732;
			
			// aapt resource value: 0x7f060055
			public const int abc_edit_text_inset_horizontal_material = 2131099733;
			
			// aapt resource value: 0x7f060056
			public const int abc_edit_text_inset_top_material = 2131099734;
			
			// aapt resource value: 0x7f060057
			public const int abc_floating_window_z = 2131099735;
			
			// aapt resource value: 0x7f060058
			public const int abc_list_item_height_large_material = 2131099736;
			
			// aapt resource value: 0x7f060059
			public const int abc_list_item_height_material = 2131099737;
			
			// aapt resource value: 0x7f06005a
			public const int abc_list_item_height_small_material = 2131099738;
			
			// aapt resource value: 0x7f06005b
			public const int abc_list_item_padding_horizontal_material = 2131099739;
			
			// aapt resource value: 0x7f06005c
			public const int abc_panel_menu_list_width = 2131099740;
			
			// aapt resource value: 0x7f06005d
			public const int abc_progress_bar_height_material = 2131099741;
			
			// aapt resource value: 0x7f06005e
			public const int abc_search_view_preferred_height = 2131099742;
			
			// aapt resource value: 0x7f06005f
			public const int abc_search_view_preferred_width = 2131099743;
			
			// aapt resource value: 0x7f060060
			public const int abc_seekbar_track_background_height_material = 2131099744;
			
			// aapt resource value: 0x7f060061
			public const int abc_seekbar_track_progress_height_material = 2131099745;
			
			// aapt resource value: 0x7f060062
			public const int abc_select_dialog_padding_start_material = 2131099746;
			
			// aapt resource value: 0x7f060063
			public const int abc_star_big = 2131099747;
			
			// aapt resource value: 0x7f060064
			public const int abc_star_medium = 2131099748;
			
			// aapt resource value: 0x7f060065
			public const int abc_star_small = 2131099749;
			
			// aapt resource value: 0x7f060066
			public const int abc_switch_padding = 2131099750;
			
			// aapt resource value: 0x7f060067
			public const int abc_text_size_body_1_material = 2131099751;
			
			// aapt resource value: 0x7f060068
			public const int abc_text_size_body_2_material = 2131099752;
			
			// aapt resource value: 0x7f060069
			public const int abc_text_size_button_material = 2131099753;
			
			// aapt resource value: 0x7f06006a
			public const int abc_text_size_caption_material = 2131099754;
			
			// aapt resource value: 0x7f06006b
			public const int abc_text_size_display_1_material = 2131099755;
			
			// aapt resource value: 0x7f06006c
			public const int abc_text_size_display_2_material = 2131099756;
			
			// aapt resource value: 0x7f06006d
			public const int abc_text_size_display_3_material = 2131099757;
			
			// aapt resource value: 0x7f06006e
			public const int abc_text_size_display_4_material = 2131099758;
			
			// aapt resource value: 0x7f06006f
			public const int abc_text_size_headline_material = 2131099759;
			
			// aapt resource value: 0x7f060070
			public const int abc_text_size_large_material = 2131099760;
			
			// aapt resource value: 0x7f060071
			public const int abc_text_size_medium_material = 2131099761;
			
			// aapt resource value: 0x7f060072
			public const int abc_text_size_menu_header_material = 2131099762;
			
			// aapt resource value: 0x7f060073
			public const int abc_text_size_menu_material = 2131099763;
			
			// aapt resource value: 0x7f060074
			public const int abc_text_size_small_material = 2131099764;
			
			// aapt resource value: 0x7f060075
			public const int abc_text_size_subhead_material = 2131099765;
			
			// aapt resource value: 0x7f060076
			public const int abc_text_size_subtitle_material_toolbar = 2131099766;
			
			// aapt resource value: 0x7f060077
			public const int abc_text_size_title_material = 2131099767;
			
			// aapt resource value: 0x7f060078
			public const int abc_text_size_title_material_toolbar = 2131099768;
			
			// aapt resource value: 0x7f060000
			public const int ActionBarHeight = 2131099648;
			
			// aapt resource value: 0x7f060079
			public const int action_bar_offset = 2131099769;
			
			// aapt resource value: 0x7f06007a
			public const int action_bar_size = 2131099770;
			
			// aapt resource value: 0x7f06007b
			public const int appcompat_dialog_background_inset = 2131099771;
			
			// aapt resource value: 0x7f060001
			public const int BaseListPadding = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int BasePadding = 2131099650;
			
			// aapt resource value: 0x7f06007c
			public const int browser_actions_context_menu_max_width = 2131099772;
			
			// aapt resource value: 0x7f06007d
			public const int browser_actions_context_menu_min_padding = 2131099773;
			
			// aapt resource value: 0x7f060003
			public const int ButtonHeight = 2131099651;
			
			// aapt resource value: 0x7f06007e
			public const int button_margin = 2131099774;
			
			// aapt resource value: 0x7f060004
			public const int CardElevation = 2131099652;
			
			// aapt resource value: 0x7f060005
			public const int CardHalfMargin = 2131099653;
			
			// aapt resource value: 0x7f060006
			public const int CardMargin = 2131099654;
			
			// aapt resource value: 0x7f060007
			public const int CardOneLineTextHeight = 2131099655;
			
			// aapt resource value: 0x7f060008
			public const int CardTwoLineTextHeight = 2131099656;
			
			// aapt resource value: 0x7f06007f
			public const int cardview_compat_inset_shadow = 2131099775;
			
			// aapt resource value: 0x7f060080
			public const int cardview_default_elevation = 2131099776;
			
			// aapt resource value: 0x7f060081
			public const int cardview_default_radius = 2131099777;
			
			// aapt resource value: 0x7f060082
			public const int clock_face_margin_start = 2131099778;
			
			// aapt resource value: 0x7f060083
			public const int compat_button_inset_horizontal_material = 2131099779;
			
			// aapt resource value: 0x7f060084
			public const int compat_button_inset_vertical_material = 2131099780;
			
			// aapt resource value: 0x7f060085
			public const int compat_button_padding_horizontal_material = 2131099781;
			
			// aapt resource value: 0x7f060086
			public const int compat_button_padding_vertical_material = 2131099782;
			
			// aapt resource value: 0x7f060087
			public const int compat_control_corner_material = 2131099783;
			
			// aapt resource value: 0x7f060088
			public const int compat_notification_large_icon_max_height = 2131099784;
			
			// aapt resource value: 0x7f060089
			public const int compat_notification_large_icon_max_width = 2131099785;
			
			// aapt resource value: 0x7f06008b
			public const int default_dimension = 2131099787;
			
			// aapt resource value: 0x7f06008c
			public const int default_gap = 2131099788;
			
			// aapt resource value: 0x7f06008a
			public const int def_drawer_elevation = 2131099786;
			
			// aapt resource value: 0x7f06008d
			public const int design_appbar_elevation = 2131099789;
			
			// aapt resource value: 0x7f06008e
			public const int design_bottom_navigation_active_item_max_width = 2131099790;
			
			// aapt resource value: 0x7f06008f
			public const int design_bottom_navigation_active_item_min_width = 2131099791;
			
			// aapt resource value: 0x7f060090
			public const int design_bottom_navigation_active_text_size = 2131099792;
			
			// aapt resource value: 0x7f060091
			public const int design_bottom_navigation_elevation = 2131099793;
			
			// aapt resource value: 0x7f060092
			public const int design_bottom_navigation_height = 2131099794;
			
			// aapt resource value: 0x7f060093
			public const int design_bottom_navigation_icon_size = 2131099795;
			
			// aapt resource value: 0x7f060094
			public const int design_bottom_navigation_item_max_width = 2131099796;
			
			// aapt resource value: 0x7f060095
			public const int design_bottom_navigation_item_min_width = 2131099797;
			
			// aapt resource value: 0x7f060096
			public const int design_bottom_navigation_label_padding = 2131099798;
			
			// aapt resource value: 0x7f060097
			public const int design_bottom_navigation_margin = 2131099799;
			
			// aapt resource value: 0x7f060098
			public const int design_bottom_navigation_shadow_height = 2131099800;
			
			// aapt resource value: 0x7f060099
			public const int design_bottom_navigation_text_size = 2131099801;
			
			// aapt resource value: 0x7f06009a
			public const int design_bottom_sheet_elevation = 2131099802;
			
			// aapt resource value: 0x7f06009b
			public const int design_bottom_sheet_modal_elevation = 2131099803;
			
			// aapt resource value: 0x7f06009c
			public const int design_bottom_sheet_peek_height_min = 2131099804;
			
			// aapt resource value: 0x7f06009d
			public const int design_fab_border_width = 2131099805;
			
			// aapt resource value: 0x7f06009e
			public const int design_fab_elevation = 2131099806;
			
			// aapt resource value: 0x7f06009f
			public const int design_fab_image_size = 2131099807;
			
			// aapt resource value: 0x7f0600a0
			public const int design_fab_size_mini = 2131099808;
			
			// aapt resource value: 0x7f0600a1
			public const int design_fab_size_normal = 2131099809;
			
			// aapt resource value: 0x7f0600a2
			public const int design_fab_translation_z_hovered_focused = 2131099810;
			
			// aapt resource value: 0x7f0600a3
			public const int design_fab_translation_z_pressed = 2131099811;
			
			// aapt resource value: 0x7f0600a4
			public const int design_navigation_elevation = 2131099812;
			
			// aapt resource value: 0x7f0600a5
			public const int design_navigation_icon_padding = 2131099813;
			
			// aapt resource value: 0x7f0600a6
			public const int design_navigation_icon_size = 2131099814;
			
			// aapt resource value: 0x7f0600a7
			public const int design_navigation_item_horizontal_padding = 2131099815;
			
			// aapt resource value: 0x7f0600a8
			public const int design_navigation_item_icon_padding = 2131099816;
			
			// aapt resource value: 0x7f0600a9
			public const int design_navigation_max_width = 2131099817;
			
			// aapt resource value: 0x7f0600aa
			public const int design_navigation_padding_bottom = 2131099818;
			
			// aapt resource value: 0x7f0600ab
			public const int design_navigation_separator_vertical_padding = 2131099819;
			
			// aapt resource value: 0x7f0600ac
			public const int design_snackbar_action_inline_max_width = 2131099820;
			
			// aapt resource value: 0x7f0600ad
			public const int design_snackbar_action_text_color_alpha = 2131099821;
			
			// aapt resource value: 0x7f0600ae
			public const int design_snackbar_background_corner_radius = 2131099822;
			
			// aapt resource value: 0x7f0600af
			public const int design_snackbar_elevation = 2131099823;
			
			// aapt resource value: 0x7f0600b0
			public const int design_snackbar_extra_spacing_horizontal = 2131099824;
			
			// aapt resource value: 0x7f0600b1
			public const int design_snackbar_max_width = 2131099825;
			
			// aapt resource value: 0x7f0600b2
			public const int design_snackbar_min_width = 2131099826;
			
			// aapt resource value: 0x7f0600b3
			public const int design_snackbar_padding_horizontal = 2131099827;
			
			// aapt resource value: 0x7f0600b4
			public const int design_snackbar_padding_vertical = 2131099828;
			
			// aapt resource value: 0x7f0600b5
			public const int design_snackbar_padding_vertical_2lines = 2131099829;
			
			// aapt resource value: 0x7f0600b6
			public const int design_snackbar_text_size = 2131099830;
			
			// aapt resource value: 0x7f0600b7
			public const int design_tab_max_width = 2131099831;
			
			// aapt resource value: 0x7f0600b8
			public const int design_tab_scrollable_min_width = 2131099832;
			
			// aapt resource value: 0x7f0600b9
			public const int design_tab_text_size = 2131099833;
			
			// aapt resource value: 0x7f0600ba
			public const int design_tab_text_size_2line = 2131099834;
			
			// aapt resource value: 0x7f0600bb
			public const int design_textinput_caption_translate_y = 2131099835;
			
			// aapt resource value: 0x7f060009
			public const int DialogButtonHeight = 2131099657;
			
			// aapt resource value: 0x7f06000a
			public const int DialogButtonMinWidth = 2131099658;
			
			// aapt resource value: 0x7f06000b
			public const int DialogContentPadding = 2131099659;
			
			// aapt resource value: 0x7f0600bc
			public const int disabled_alpha_material_dark = 2131099836;
			
			// aapt resource value: 0x7f0600bd
			public const int disabled_alpha_material_light = 2131099837;
			
			// aapt resource value: 0x7f06000c
			public const int ExtraSmallCardHeight = 2131099660;
			
			// aapt resource value: 0x7f0600be
			public const int fastscroll_default_thickness = 2131099838;
			
			// aapt resource value: 0x7f0600bf
			public const int fastscroll_margin = 2131099839;
			
			// aapt resource value: 0x7f0600c0
			public const int fastscroll_minimum_range = 2131099840;
			
			// aapt resource value: 0x7f06000d
			public const int HalfBasePadding = 2131099661;
			
			// aapt resource value: 0x7f06000e
			public const int HalfMiniFab = 2131099662;
			
			// aapt resource value: 0x7f06000f
			public const int HalfMiniFabPadding = 2131099663;
			
			// aapt resource value: 0x7f0600c1
			public const int highlight_alpha_material_colored = 2131099841;
			
			// aapt resource value: 0x7f0600c2
			public const int highlight_alpha_material_dark = 2131099842;
			
			// aapt resource value: 0x7f0600c3
			public const int highlight_alpha_material_light = 2131099843;
			
			// aapt resource value: 0x7f0600c4
			public const int hint_alpha_material_dark = 2131099844;
			
			// aapt resource value: 0x7f0600c5
			public const int hint_alpha_material_light = 2131099845;
			
			// aapt resource value: 0x7f0600c6
			public const int hint_pressed_alpha_material_dark = 2131099846;
			
			// aapt resource value: 0x7f0600c7
			public const int hint_pressed_alpha_material_light = 2131099847;
			
			// aapt resource value: 0x7f060010
			public const int InsetButtonHeight = 2131099664;
			
			// aapt resource value: 0x7f0600c8
			public const int item_touch_helper_max_drag_scroll_per_frame = 2131099848;
			
			// aapt resource value: 0x7f0600c9
			public const int item_touch_helper_swipe_escape_max_velocity = 2131099849;
			
			// aapt resource value: 0x7f0600ca
			public const int item_touch_helper_swipe_escape_velocity = 2131099850;
			
			// aapt resource value: 0x7f060011
			public const int ListDividerHeight = 2131099665;
			
			// aapt resource value: 0x7f060012
			public const int ListIconHeight = 2131099666;
			
			// aapt resource value: 0x7f060013
			public const int ListIconPaddingRight = 2131099667;
			
			// aapt resource value: 0x7f060014
			public const int ListIconPaddingTop = 2131099668;
			
			// aapt resource value: 0x7f060015
			public const int ListImageHeight = 2131099669;
			
			// aapt resource value: 0x7f0600cb
			public const int material_bottom_sheet_max_width = 2131099851;
			
			// aapt resource value: 0x7f0600cc
			public const int material_clock_display_padding = 2131099852;
			
			// aapt resource value: 0x7f0600cd
			public const int material_clock_face_margin_top = 2131099853;
			
			// aapt resource value: 0x7f0600ce
			public const int material_clock_hand_center_dot_radius = 2131099854;
			
			// aapt resource value: 0x7f0600cf
			public const int material_clock_hand_padding = 2131099855;
			
			// aapt resource value: 0x7f0600d0
			public const int material_clock_hand_stroke_width = 2131099856;
			
			// aapt resource value: 0x7f0600d1
			public const int material_clock_number_text_size = 2131099857;
			
			// aapt resource value: 0x7f0600d2
			public const int material_clock_period_toggle_height = 2131099858;
			
			// aapt resource value: 0x7f0600d3
			public const int material_clock_period_toggle_margin_left = 2131099859;
			
			// aapt resource value: 0x7f0600d4
			public const int material_clock_period_toggle_width = 2131099860;
			
			// aapt resource value: 0x7f0600d5
			public const int material_clock_size = 2131099861;
			
			// aapt resource value: 0x7f0600d6
			public const int material_cursor_inset_bottom = 2131099862;
			
			// aapt resource value: 0x7f0600d7
			public const int material_cursor_inset_top = 2131099863;
			
			// aapt resource value: 0x7f0600d8
			public const int material_cursor_width = 2131099864;
			
			// aapt resource value: 0x7f0600d9
			public const int material_emphasis_disabled = 2131099865;
			
			// aapt resource value: 0x7f0600da
			public const int material_emphasis_high_type = 2131099866;
			
			// aapt resource value: 0x7f0600db
			public const int material_emphasis_medium = 2131099867;
			
			// aapt resource value: 0x7f0600dc
			public const int material_filled_edittext_font_1_3_padding_bottom = 2131099868;
			
			// aapt resource value: 0x7f0600dd
			public const int material_filled_edittext_font_1_3_padding_top = 2131099869;
			
			// aapt resource value: 0x7f0600de
			public const int material_filled_edittext_font_2_0_padding_bottom = 2131099870;
			
			// aapt resource value: 0x7f0600df
			public const int material_filled_edittext_font_2_0_padding_top = 2131099871;
			
			// aapt resource value: 0x7f0600e0
			public const int material_font_1_3_box_collapsed_padding_top = 2131099872;
			
			// aapt resource value: 0x7f0600e1
			public const int material_font_2_0_box_collapsed_padding_top = 2131099873;
			
			// aapt resource value: 0x7f0600e2
			public const int material_helper_text_default_padding_top = 2131099874;
			
			// aapt resource value: 0x7f0600e3
			public const int material_helper_text_font_1_3_padding_horizontal = 2131099875;
			
			// aapt resource value: 0x7f0600e4
			public const int material_helper_text_font_1_3_padding_top = 2131099876;
			
			// aapt resource value: 0x7f0600e5
			public const int material_input_text_to_prefix_suffix_padding = 2131099877;
			
			// aapt resource value: 0x7f0600e8
			public const int material_textinput_default_width = 2131099880;
			
			// aapt resource value: 0x7f0600e9
			public const int material_textinput_max_width = 2131099881;
			
			// aapt resource value: 0x7f0600ea
			public const int material_textinput_min_width = 2131099882;
			
			// aapt resource value: 0x7f0600e6
			public const int material_text_view_test_line_height = 2131099878;
			
			// aapt resource value: 0x7f0600e7
			public const int material_text_view_test_line_height_override = 2131099879;
			
			// aapt resource value: 0x7f0600ed
			public const int material_timepicker_dialog_buttons_margin_top = 2131099885;
			
			// aapt resource value: 0x7f0600eb
			public const int material_time_picker_minimum_screen_height = 2131099883;
			
			// aapt resource value: 0x7f0600ec
			public const int material_time_picker_minimum_screen_width = 2131099884;
			
			// aapt resource value: 0x7f060016
			public const int MaxDrawerHeaderHeight = 2131099670;
			
			// aapt resource value: 0x7f060017
			public const int MaxDrawerWidth = 2131099671;
			
			// aapt resource value: 0x7f060018
			public const int MediumCardHeight = 2131099672;
			
			// aapt resource value: 0x7f060019
			public const int MediumCardWidth = 2131099673;
			
			// aapt resource value: 0x7f06001a
			public const int MinTouchSize = 2131099674;
			
			// aapt resource value: 0x7f0600ee
			public const int mtrl_alert_dialog_background_inset_bottom = 2131099886;
			
			// aapt resource value: 0x7f0600ef
			public const int mtrl_alert_dialog_background_inset_end = 2131099887;
			
			// aapt resource value: 0x7f0600f0
			public const int mtrl_alert_dialog_background_inset_start = 2131099888;
			
			// aapt resource value: 0x7f0600f1
			public const int mtrl_alert_dialog_background_inset_top = 2131099889;
			
			// aapt resource value: 0x7f0600f2
			public const int mtrl_alert_dialog_picker_background_inset = 2131099890;
			
			// aapt resource value: 0x7f0600f3
			public const int mtrl_badge_horizontal_edge_offset = 2131099891;
			
			// aapt resource value: 0x7f0600f4
			public const int mtrl_badge_long_text_horizontal_padding = 2131099892;
			
			// aapt resource value: 0x7f0600f5
			public const int mtrl_badge_radius = 2131099893;
			
			// aapt resource value: 0x7f0600f6
			public const int mtrl_badge_text_horizontal_edge_offset = 2131099894;
			
			// aapt resource value: 0x7f0600f7
			public const int mtrl_badge_text_size = 2131099895;
			
			// aapt resource value: 0x7f0600f8
			public const int mtrl_badge_toolbar_action_menu_item_horizontal_offset = 2131099896;
			
			// aapt resource value: 0x7f0600f9
			public const int mtrl_badge_toolbar_action_menu_item_vertical_offset = 2131099897;
			
			// aapt resource value: 0x7f0600fa
			public const int mtrl_badge_with_text_radius = 2131099898;
			
			// aapt resource value: 0x7f0600fb
			public const int mtrl_bottomappbar_fabOffsetEndMode = 2131099899;
			
			// aapt resource value: 0x7f0600fc
			public const int mtrl_bottomappbar_fab_bottom_margin = 2131099900;
			
			// aapt resource value: 0x7f0600fd
			public const int mtrl_bottomappbar_fab_cradle_margin = 2131099901;
			
			// aapt resource value: 0x7f0600fe
			public const int mtrl_bottomappbar_fab_cradle_rounded_corner_radius = 2131099902;
			
			// aapt resource value: 0x7f0600ff
			public const int mtrl_bottomappbar_fab_cradle_vertical_offset = 2131099903;
			
			// aapt resource value: 0x7f060100
			public const int mtrl_bottomappbar_height = 2131099904;
			
			// aapt resource value: 0x7f060101
			public const int mtrl_btn_corner_radius = 2131099905;
			
			// aapt resource value: 0x7f060102
			public const int mtrl_btn_dialog_btn_min_width = 2131099906;
			
			// aapt resource value: 0x7f060103
			public const int mtrl_btn_disabled_elevation = 2131099907;
			
			// aapt resource value: 0x7f060104
			public const int mtrl_btn_disabled_z = 2131099908;
			
			// aapt resource value: 0x7f060105
			public const int mtrl_btn_elevation = 2131099909;
			
			// aapt resource value: 0x7f060106
			public const int mtrl_btn_focused_z = 2131099910;
			
			// aapt resource value: 0x7f060107
			public const int mtrl_btn_hovered_z = 2131099911;
			
			// aapt resource value: 0x7f060108
			public const int mtrl_btn_icon_btn_padding_left = 2131099912;
			
			// aapt resource value: 0x7f060109
			public const int mtrl_btn_icon_padding = 2131099913;
			
			// aapt resource value: 0x7f06010a
			public const int mtrl_btn_inset = 2131099914;
			
			// aapt resource value: 0x7f06010b
			public const int mtrl_btn_letter_spacing = 2131099915;
			
			// aapt resource value: 0x7f06010c
			public const int mtrl_btn_max_width = 2131099916;
			
			// aapt resource value: 0x7f06010d
			public const int mtrl_btn_padding_bottom = 2131099917;
			
			// aapt resource value: 0x7f06010e
			public const int mtrl_btn_padding_left = 2131099918;
			
			// aapt resource value: 0x7f06010f
			public const int mtrl_btn_padding_right = 2131099919;
			
			// aapt resource value: 0x7f060110
			public const int mtrl_btn_padding_top = 2131099920;
			
			// aapt resource value: 0x7f060111
			public const int mtrl_btn_pressed_z = 2131099921;
			
			// aapt resource value: 0x7f060112
			public const int mtrl_btn_snackbar_margin_horizontal = 2131099922;
			
			// aapt resource value: 0x7f060113
			public const int mtrl_btn_stroke_size = 2131099923;
			
			// aapt resource value: 0x7f060114
			public const int mtrl_btn_text_btn_icon_padding = 2131099924;
			
			// aapt resource value: 0x7f060115
			public const int mtrl_btn_text_btn_padding_left = 2131099925;
			
			// aapt resource value: 0x7f060116
			public const int mtrl_btn_text_btn_padding_right = 2131099926;
			
			// aapt resource value: 0x7f060117
			public const int mtrl_btn_text_size = 2131099927;
			
			// aapt resource value: 0x7f060118
			public const int mtrl_btn_z = 2131099928;
			
			// aapt resource value: 0x7f060119
			public const int mtrl_calendar_action_confirm_button_min_width = 2131099929;
			
			// aapt resource value: 0x7f06011a
			public const int mtrl_calendar_action_height = 2131099930;
			
			// aapt resource value: 0x7f06011b
			public const int mtrl_calendar_action_padding = 2131099931;
			
			// aapt resource value: 0x7f06011c
			public const int mtrl_calendar_bottom_padding = 2131099932;
			
			// aapt resource value: 0x7f06011d
			public const int mtrl_calendar_content_padding = 2131099933;
			
			// aapt resource value: 0x7f060124
			public const int mtrl_calendar_days_of_week_height = 2131099940;
			
			// aapt resource value: 0x7f06011e
			public const int mtrl_calendar_day_corner = 2131099934;
			
			// aapt resource value: 0x7f06011f
			public const int mtrl_calendar_day_height = 2131099935;
			
			// aapt resource value: 0x7f060120
			public const int mtrl_calendar_day_horizontal_padding = 2131099936;
			
			// aapt resource value: 0x7f060121
			public const int mtrl_calendar_day_today_stroke = 2131099937;
			
			// aapt resource value: 0x7f060122
			public const int mtrl_calendar_day_vertical_padding = 2131099938;
			
			// aapt resource value: 0x7f060123
			public const int mtrl_calendar_day_width = 2131099939;
			
			// aapt resource value: 0x7f060125
			public const int mtrl_calendar_dialog_background_inset = 2131099941;
			
			// aapt resource value: 0x7f060126
			public const int mtrl_calendar_header_content_padding = 2131099942;
			
			// aapt resource value: 0x7f060127
			public const int mtrl_calendar_header_content_padding_fullscreen = 2131099943;
			
			// aapt resource value: 0x7f060128
			public const int mtrl_calendar_header_divider_thickness = 2131099944;
			
			// aapt resource value: 0x7f060129
			public const int mtrl_calendar_header_height = 2131099945;
			
			// aapt resource value: 0x7f06012a
			public const int mtrl_calendar_header_height_fullscreen = 2131099946;
			
			// aapt resource value: 0x7f06012b
			public const int mtrl_calendar_header_selection_line_height = 2131099947;
			
			// aapt resource value: 0x7f06012c
			public const int mtrl_calendar_header_text_padding = 2131099948;
			
			// aapt resource value: 0x7f06012d
			public const int mtrl_calendar_header_toggle_margin_bottom = 2131099949;
			
			// aapt resource value: 0x7f06012e
			public const int mtrl_calendar_header_toggle_margin_top = 2131099950;
			
			// aapt resource value: 0x7f06012f
			public const int mtrl_calendar_landscape_header_width = 2131099951;
			
			// aapt resource value: 0x7f060130
			public const int mtrl_calendar_maximum_default_fullscreen_minor_axis = 2131099952;
			
			// aapt resource value: 0x7f060131
			public const int mtrl_calendar_month_horizontal_padding = 2131099953;
			
			// aapt resource value: 0x7f060132
			public const int mtrl_calendar_month_vertical_padding = 2131099954;
			
			// aapt resource value: 0x7f060133
			public const int mtrl_calendar_navigation_bottom_padding = 2131099955;
			
			// aapt resource value: 0x7f060134
			public const int mtrl_calendar_navigation_height = 2131099956;
			
			// aapt resource value: 0x7f060135
			public const int mtrl_calendar_navigation_top_padding = 2131099957;
			
			// aapt resource value: 0x7f060136
			public const int mtrl_calendar_pre_l_text_clip_padding = 2131099958;
			
			// aapt resource value: 0x7f060137
			public const int mtrl_calendar_selection_baseline_to_top_fullscreen = 2131099959;
			
			// aapt resource value: 0x7f060138
			public const int mtrl_calendar_selection_text_baseline_to_bottom = 2131099960;
			
			// aapt resource value: 0x7f060139
			public const int mtrl_calendar_selection_text_baseline_to_bottom_fullscreen = 2131099961;
			
			// aapt resource value: 0x7f06013a
			public const int mtrl_calendar_selection_text_baseline_to_top = 2131099962;
			
			// aapt resource value: 0x7f06013b
			public const int mtrl_calendar_text_input_padding_top = 2131099963;
			
			// aapt resource value: 0x7f06013c
			public const int mtrl_calendar_title_baseline_to_top = 2131099964;
			
			// aapt resource value: 0x7f06013d
			public const int mtrl_calendar_title_baseline_to_top_fullscreen = 2131099965;
			
			// aapt resource value: 0x7f06013e
			public const int mtrl_calendar_year_corner = 2131099966;
			
			// aapt resource value: 0x7f06013f
			public const int mtrl_calendar_year_height = 2131099967;
			
			// aapt resource value: 0x7f060140
			public const int mtrl_calendar_year_horizontal_padding = 2131099968;
			
			// aapt resource value: 0x7f060141
			public const int mtrl_calendar_year_vertical_padding = 2131099969;
			
			// aapt resource value: 0x7f060142
			public const int mtrl_calendar_year_width = 2131099970;
			
			// aapt resource value: 0x7f060143
			public const int mtrl_card_checked_icon_margin = 2131099971;
			
			// aapt resource value: 0x7f060144
			public const int mtrl_card_checked_icon_size = 2131099972;
			
			// aapt resource value: 0x7f060145
			public const int mtrl_card_corner_radius = 2131099973;
			
			// aapt resource value: 0x7f060146
			public const int mtrl_card_dragged_z = 2131099974;
			
			// aapt resource value: 0x7f060147
			public const int mtrl_card_elevation = 2131099975;
			
			// aapt resource value: 0x7f060148
			public const int mtrl_card_spacing = 2131099976;
			
			// aapt resource value: 0x7f060149
			public const int mtrl_chip_pressed_translation_z = 2131099977;
			
			// aapt resource value: 0x7f06014a
			public const int mtrl_chip_text_size = 2131099978;
			
			// aapt resource value: 0x7f06014b
			public const int mtrl_edittext_rectangle_top_offset = 2131099979;
			
			// aapt resource value: 0x7f06014c
			public const int mtrl_exposed_dropdown_menu_popup_elevation = 2131099980;
			
			// aapt resource value: 0x7f06014d
			public const int mtrl_exposed_dropdown_menu_popup_vertical_offset = 2131099981;
			
			// aapt resource value: 0x7f06014e
			public const int mtrl_exposed_dropdown_menu_popup_vertical_padding = 2131099982;
			
			// aapt resource value: 0x7f06014f
			public const int mtrl_extended_fab_bottom_padding = 2131099983;
			
			// aapt resource value: 0x7f060150
			public const int mtrl_extended_fab_corner_radius = 2131099984;
			
			// aapt resource value: 0x7f060151
			public const int mtrl_extended_fab_disabled_elevation = 2131099985;
			
			// aapt resource value: 0x7f060152
			public const int mtrl_extended_fab_disabled_translation_z = 2131099986;
			
			// aapt resource value: 0x7f060153
			public const int mtrl_extended_fab_elevation = 2131099987;
			
			// aapt resource value: 0x7f060154
			public const int mtrl_extended_fab_end_padding = 2131099988;
			
			// aapt resource value: 0x7f060155
			public const int mtrl_extended_fab_end_padding_icon = 2131099989;
			
			// aapt resource value: 0x7f060156
			public const int mtrl_extended_fab_icon_size = 2131099990;
			
			// aapt resource value: 0x7f060157
			public const int mtrl_extended_fab_icon_text_spacing = 2131099991;
			
			// aapt resource value: 0x7f060158
			public const int mtrl_extended_fab_min_height = 2131099992;
			
			// aapt resource value: 0x7f060159
			public const int mtrl_extended_fab_min_width = 2131099993;
			
			// aapt resource value: 0x7f06015a
			public const int mtrl_extended_fab_start_padding = 2131099994;
			
			// aapt resource value: 0x7f06015b
			public const int mtrl_extended_fab_start_padding_icon = 2131099995;
			
			// aapt resource value: 0x7f06015c
			public const int mtrl_extended_fab_top_padding = 2131099996;
			
			// aapt resource value: 0x7f06015d
			public const int mtrl_extended_fab_translation_z_base = 2131099997;
			
			// aapt resource value: 0x7f06015e
			public const int mtrl_extended_fab_translation_z_hovered_focused = 2131099998;
			
			// aapt resource value: 0x7f06015f
			public const int mtrl_extended_fab_translation_z_pressed = 2131099999;
			
			// aapt resource value: 0x7f060160
			public const int mtrl_fab_elevation = 2131100000;
			
			// aapt resource value: 0x7f060161
			public const int mtrl_fab_min_touch_target = 2131100001;
			
			// aapt resource value: 0x7f060162
			public const int mtrl_fab_translation_z_hovered_focused = 2131100002;
			
			// aapt resource value: 0x7f060163
			public const int mtrl_fab_translation_z_pressed = 2131100003;
			
			// aapt resource value: 0x7f060164
			public const int mtrl_high_ripple_default_alpha = 2131100004;
			
			// aapt resource value: 0x7f060165
			public const int mtrl_high_ripple_focused_alpha = 2131100005;
			
			// aapt resource value: 0x7f060166
			public const int mtrl_high_ripple_hovered_alpha = 2131100006;
			
			// aapt resource value: 0x7f060167
			public const int mtrl_high_ripple_pressed_alpha = 2131100007;
			
			// aapt resource value: 0x7f060168
			public const int mtrl_large_touch_target = 2131100008;
			
			// aapt resource value: 0x7f060169
			public const int mtrl_low_ripple_default_alpha = 2131100009;
			
			// aapt resource value: 0x7f06016a
			public const int mtrl_low_ripple_focused_alpha = 2131100010;
			
			// aapt resource value: 0x7f06016b
			public const int mtrl_low_ripple_hovered_alpha = 2131100011;
			
			// aapt resource value: 0x7f06016c
			public const int mtrl_low_ripple_pressed_alpha = 2131100012;
			
			// aapt resource value: 0x7f06016d
			public const int mtrl_min_touch_target_size = 2131100013;
			
			// aapt resource value: 0x7f06016e
			public const int mtrl_navigation_bar_item_default_icon_size = 2131100014;
			
			// aapt resource value: 0x7f06016f
			public const int mtrl_navigation_bar_item_default_margin = 2131100015;
			
			// aapt resource value: 0x7f060170
			public const int mtrl_navigation_elevation = 2131100016;
			
			// aapt resource value: 0x7f060171
			public const int mtrl_navigation_item_horizontal_padding = 2131100017;
			
			// aapt resource value: 0x7f060172
			public const int mtrl_navigation_item_icon_padding = 2131100018;
			
			// aapt resource value: 0x7f060173
			public const int mtrl_navigation_item_icon_size = 2131100019;
			
			// aapt resource value: 0x7f060174
			public const int mtrl_navigation_item_shape_horizontal_margin = 2131100020;
			
			// aapt resource value: 0x7f060175
			public const int mtrl_navigation_item_shape_vertical_margin = 2131100021;
			
			// aapt resource value: 0x7f060176
			public const int mtrl_navigation_rail_active_text_size = 2131100022;
			
			// aapt resource value: 0x7f060177
			public const int mtrl_navigation_rail_compact_width = 2131100023;
			
			// aapt resource value: 0x7f060178
			public const int mtrl_navigation_rail_default_width = 2131100024;
			
			// aapt resource value: 0x7f060179
			public const int mtrl_navigation_rail_elevation = 2131100025;
			
			// aapt resource value: 0x7f06017a
			public const int mtrl_navigation_rail_icon_margin = 2131100026;
			
			// aapt resource value: 0x7f06017b
			public const int mtrl_navigation_rail_icon_size = 2131100027;
			
			// aapt resource value: 0x7f06017c
			public const int mtrl_navigation_rail_margin = 2131100028;
			
			// aapt resource value: 0x7f06017d
			public const int mtrl_navigation_rail_text_bottom_margin = 2131100029;
			
			// aapt resource value: 0x7f06017e
			public const int mtrl_navigation_rail_text_size = 2131100030;
			
			// aapt resource value: 0x7f06017f
			public const int mtrl_progress_circular_inset = 2131100031;
			
			// aapt resource value: 0x7f060180
			public const int mtrl_progress_circular_inset_extra_small = 2131100032;
			
			// aapt resource value: 0x7f060181
			public const int mtrl_progress_circular_inset_medium = 2131100033;
			
			// aapt resource value: 0x7f060182
			public const int mtrl_progress_circular_inset_small = 2131100034;
			
			// aapt resource value: 0x7f060183
			public const int mtrl_progress_circular_radius = 2131100035;
			
			// aapt resource value: 0x7f060184
			public const int mtrl_progress_circular_size = 2131100036;
			
			// aapt resource value: 0x7f060185
			public const int mtrl_progress_circular_size_extra_small = 2131100037;
			
			// aapt resource value: 0x7f060186
			public const int mtrl_progress_circular_size_medium = 2131100038;
			
			// aapt resource value: 0x7f060187
			public const int mtrl_progress_circular_size_small = 2131100039;
			
			// aapt resource value: 0x7f060188
			public const int mtrl_progress_circular_track_thickness_extra_small = 2131100040;
			
			// aapt resource value: 0x7f060189
			public const int mtrl_progress_circular_track_thickness_medium = 2131100041;
			
			// aapt resource value: 0x7f06018a
			public const int mtrl_progress_circular_track_thickness_small = 2131100042;
			
			// aapt resource value: 0x7f06018b
			public const int mtrl_progress_indicator_full_rounded_corner_radius = 2131100043;
			
			// aapt resource value: 0x7f06018c
			public const int mtrl_progress_track_thickness = 2131100044;
			
			// aapt resource value: 0x7f06018d
			public const int mtrl_shape_corner_size_large_component = 2131100045;
			
			// aapt resource value: 0x7f06018e
			public const int mtrl_shape_corner_size_medium_component = 2131100046;
			
			// aapt resource value: 0x7f06018f
			public const int mtrl_shape_corner_size_small_component = 2131100047;
			
			// aapt resource value: 0x7f060190
			public const int mtrl_slider_halo_radius = 2131100048;
			
			// aapt resource value: 0x7f060191
			public const int mtrl_slider_label_padding = 2131100049;
			
			// aapt resource value: 0x7f060192
			public const int mtrl_slider_label_radius = 2131100050;
			
			// aapt resource value: 0x7f060193
			public const int mtrl_slider_label_square_side = 2131100051;
			
			// aapt resource value: 0x7f060194
			public const int mtrl_slider_thumb_elevation = 2131100052;
			
			// aapt resource value: 0x7f060195
			public const int mtrl_slider_thumb_radius = 2131100053;
			
			// aapt resource value: 0x7f060196
			public const int mtrl_slider_track_height = 2131100054;
			
			// aapt resource value: 0x7f060197
			public const int mtrl_slider_track_side_padding = 2131100055;
			
			// aapt resource value: 0x7f060198
			public const int mtrl_slider_track_top = 2131100056;
			
			// aapt resource value: 0x7f060199
			public const int mtrl_slider_widget_height = 2131100057;
			
			// aapt resource value: 0x7f06019a
			public const int mtrl_snackbar_action_text_color_alpha = 2131100058;
			
			// aapt resource value: 0x7f06019b
			public const int mtrl_snackbar_background_corner_radius = 2131100059;
			
			// aapt resource value: 0x7f06019c
			public const int mtrl_snackbar_background_overlay_color_alpha = 2131100060;
			
			// aapt resource value: 0x7f06019d
			public const int mtrl_snackbar_margin = 2131100061;
			
			// aapt resource value: 0x7f06019e
			public const int mtrl_snackbar_message_margin_horizontal = 2131100062;
			
			// aapt resource value: 0x7f06019f
			public const int mtrl_snackbar_padding_horizontal = 2131100063;
			
			// aapt resource value: 0x7f0601a0
			public const int mtrl_switch_thumb_elevation = 2131100064;
			
			// aapt resource value: 0x7f0601a1
			public const int mtrl_textinput_box_corner_radius_medium = 2131100065;
			
			// aapt resource value: 0x7f0601a2
			public const int mtrl_textinput_box_corner_radius_small = 2131100066;
			
			// aapt resource value: 0x7f0601a3
			public const int mtrl_textinput_box_label_cutout_padding = 2131100067;
			
			// aapt resource value: 0x7f0601a4
			public const int mtrl_textinput_box_stroke_width_default = 2131100068;
			
			// aapt resource value: 0x7f0601a5
			public const int mtrl_textinput_box_stroke_width_focused = 2131100069;
			
			// aapt resource value: 0x7f0601a6
			public const int mtrl_textinput_counter_margin_start = 2131100070;
			
			// aapt resource value: 0x7f0601a7
			public const int mtrl_textinput_end_icon_margin_start = 2131100071;
			
			// aapt resource value: 0x7f0601a8
			public const int mtrl_textinput_outline_box_expanded_padding = 2131100072;
			
			// aapt resource value: 0x7f0601a9
			public const int mtrl_textinput_start_icon_margin_end = 2131100073;
			
			// aapt resource value: 0x7f0601aa
			public const int mtrl_toolbar_default_height = 2131100074;
			
			// aapt resource value: 0x7f0601ab
			public const int mtrl_tooltip_arrowSize = 2131100075;
			
			// aapt resource value: 0x7f0601ac
			public const int mtrl_tooltip_cornerSize = 2131100076;
			
			// aapt resource value: 0x7f0601ad
			public const int mtrl_tooltip_minHeight = 2131100077;
			
			// aapt resource value: 0x7f0601ae
			public const int mtrl_tooltip_minWidth = 2131100078;
			
			// aapt resource value: 0x7f0601af
			public const int mtrl_tooltip_padding = 2131100079;
			
			// aapt resource value: 0x7f0601b0
			public const int mtrl_transition_shared_axis_slide_distance = 2131100080;
			
			// aapt resource value: 0x7f0601b1
			public const int notification_action_icon_size = 2131100081;
			
			// aapt resource value: 0x7f0601b2
			public const int notification_action_text_size = 2131100082;
			
			// aapt resource value: 0x7f0601b3
			public const int notification_big_circle_margin = 2131100083;
			
			// aapt resource value: 0x7f0601b4
			public const int notification_content_margin_start = 2131100084;
			
			// aapt resource value: 0x7f0601b5
			public const int notification_large_icon_height = 2131100085;
			
			// aapt resource value: 0x7f0601b6
			public const int notification_large_icon_width = 2131100086;
			
			// aapt resource value: 0x7f0601b7
			public const int notification_main_column_padding_top = 2131100087;
			
			// aapt resource value: 0x7f0601b8
			public const int notification_media_narrow_margin = 2131100088;
			
			// aapt resource value: 0x7f0601b9
			public const int notification_right_icon_size = 2131100089;
			
			// aapt resource value: 0x7f0601ba
			public const int notification_right_side_padding_top = 2131100090;
			
			// aapt resource value: 0x7f0601bb
			public const int notification_small_icon_background_padding = 2131100091;
			
			// aapt resource value: 0x7f0601bc
			public const int notification_small_icon_size_as_large = 2131100092;
			
			// aapt resource value: 0x7f0601bd
			public const int notification_subtext_size = 2131100093;
			
			// aapt resource value: 0x7f0601be
			public const int notification_top_pad = 2131100094;
			
			// aapt resource value: 0x7f0601bf
			public const int notification_top_pad_large_text = 2131100095;
			
			// aapt resource value: 0x7f06001b
			public const int OneDP = 2131099675;
			
			// aapt resource value: 0x7f06001c
			public const int OneLineListItemHeight = 2131099676;
			
			// aapt resource value: 0x7f0601c0
			public const int preference_dropdown_padding_start = 2131100096;
			
			// aapt resource value: 0x7f0601c1
			public const int preference_icon_minWidth = 2131100097;
			
			// aapt resource value: 0x7f0601c2
			public const int preference_seekbar_padding_horizontal = 2131100098;
			
			// aapt resource value: 0x7f0601c3
			public const int preference_seekbar_padding_vertical = 2131100099;
			
			// aapt resource value: 0x7f0601c4
			public const int preference_seekbar_value_minWidth = 2131100100;
			
			// aapt resource value: 0x7f06001d
			public const int RetailItemActionBarBottomPadding = 2131099677;
			
			// aapt resource value: 0x7f06001e
			public const int SecondaryBasePadding = 2131099678;
			
			// aapt resource value: 0x7f06001f
			public const int SecondaryTotalPadding = 2131099679;
			
			// aapt resource value: 0x7f0601c5
			public const int showcase_radius = 2131100101;
			
			// aapt resource value: 0x7f0601c6
			public const int showcase_radius_inner = 2131100102;
			
			// aapt resource value: 0x7f0601c7
			public const int showcase_radius_material = 2131100103;
			
			// aapt resource value: 0x7f0601c8
			public const int showcase_radius_outer = 2131100104;
			
			// aapt resource value: 0x7f060020
			public const int SmallCardHeight = 2131099680;
			
			// aapt resource value: 0x7f060021
			public const int SmallSmallCardWidth = 2131099681;
			
			// aapt resource value: 0x7f060022
			public const int StatusbarHeight = 2131099682;
			
			// aapt resource value: 0x7f0601c9
			public const int test_mtrl_calendar_day_cornerSize = 2131100105;
			
			// aapt resource value: 0x7f0601ca
			public const int test_navigation_bar_active_item_max_width = 2131100106;
			
			// aapt resource value: 0x7f0601cb
			public const int test_navigation_bar_active_item_min_width = 2131100107;
			
			// aapt resource value: 0x7f0601cc
			public const int test_navigation_bar_active_text_size = 2131100108;
			
			// aapt resource value: 0x7f0601cd
			public const int test_navigation_bar_elevation = 2131100109;
			
			// aapt resource value: 0x7f0601ce
			public const int test_navigation_bar_height = 2131100110;
			
			// aapt resource value: 0x7f0601cf
			public const int test_navigation_bar_icon_size = 2131100111;
			
			// aapt resource value: 0x7f0601d0
			public const int test_navigation_bar_item_max_width = 2131100112;
			
			// aapt resource value: 0x7f0601d1
			public const int test_navigation_bar_item_min_width = 2131100113;
			
			// aapt resource value: 0x7f0601d2
			public const int test_navigation_bar_label_padding = 2131100114;
			
			// aapt resource value: 0x7f0601d3
			public const int test_navigation_bar_shadow_height = 2131100115;
			
			// aapt resource value: 0x7f0601d4
			public const int test_navigation_bar_text_size = 2131100116;
			
			// aapt resource value: 0x7f0601d5
			public const int text_padding = 2131100117;
			
			// aapt resource value: 0x7f060023
			public const int ThreeLineListItemHeight = 2131099683;
			
			// aapt resource value: 0x7f060024
			public const int ThumbnailImageSize = 2131099684;
			
			// aapt resource value: 0x7f0601d6
			public const int tooltip_corner_radius = 2131100118;
			
			// aapt resource value: 0x7f0601d7
			public const int tooltip_horizontal_padding = 2131100119;
			
			// aapt resource value: 0x7f0601d8
			public const int tooltip_margin = 2131100120;
			
			// aapt resource value: 0x7f0601d9
			public const int tooltip_precise_anchor_extra_offset = 2131100121;
			
			// aapt resource value: 0x7f0601da
			public const int tooltip_precise_anchor_threshold = 2131100122;
			
			// aapt resource value: 0x7f0601db
			public const int tooltip_vertical_padding = 2131100123;
			
			// aapt resource value: 0x7f0601dc
			public const int tooltip_y_offset_non_touch = 2131100124;
			
			// aapt resource value: 0x7f0601dd
			public const int tooltip_y_offset_touch = 2131100125;
			
			// aapt resource value: 0x7f060025
			public const int TwoDP = 2131099685;
			
			// aapt resource value: 0x7f060026
			public const int TwoLineListItemHeight = 2131099686;
			
			// aapt resource value: 0x7f060027
			public const int ViewInset = 2131099687;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// The private constructor blocks instances, so the class is only a holder for static
			/// id values. Callers use the members through the type name, as
			/// Resource.Dimension.BasePadding, and never through an object.
			/// </summary>
			private Dimension() {
			}
		}
	}
}
#pragma warning restore 1591
