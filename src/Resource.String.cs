#pragma warning disable 1591

namespace Presentation {
    public partial class Resource {
        
        public partial class String {
            
            /// <summary>
            /// These 27 abc_ constants run from 2131624392 to 2131624418 and open the lowercase
            /// block. It starts one above Yes (2131624391), the highest uppercase value, even
            /// though Yes is listed last in the file. The identifiers must keep their exact
            /// spelling and case, because C# matches them case-sensitively.
            /// </summary>
            public const int abc_action_bar_home_description = 2131624392;
            
            public const int abc_action_bar_up_description = 2131624393;
            
            public const int abc_action_menu_overflow_description = 2131624394;
            
            public const int abc_action_mode_done = 2131624395;
            
            /// <summary>
            /// abc_activitychooserview_choose_application holds 2131624397 yet is listed before
            /// abc_activity_chooser_view_see_all at 2131624396. The values follow plain
            /// character-code order, where '_' (95) comes before 'c' (99). The listing places the
            /// letter first, so the two pairings disagree here.
            /// </summary>
            public const int abc_activitychooserview_choose_application = 2131624397;
            
            public const int abc_activity_chooser_view_see_all = 2131624396;
            
            /// <summary>
            /// abc_capital_off (2131624398) and abc_capital_on (2131624399) differ only after
            /// "abc_capital_o", where 'f' (102) sorts below 'n' (110). That matches their values
            /// rising by one in listed order.
            /// </summary>
            public const int abc_capital_off = 2131624398;
            
            public const int abc_capital_on = 2131624399;
            
            /// <summary>
            /// The nine abc_menu_*_shortcut_label constants hold consecutive values 2131624400
            /// through 2131624408, in the same order as their listing. Their middle words, alt,
            /// ctrl, delete, enter, function, meta, shift, space and sym, are already alphabetical
            /// and share the same case.
            /// </summary>
            public const int abc_menu_alt_shortcut_label = 2131624400;
            
            public const int abc_menu_ctrl_shortcut_label = 2131624401;
            
            public const int abc_menu_delete_shortcut_label = 2131624402;
            
            public const int abc_menu_enter_shortcut_label = 2131624403;
            
            public const int abc_menu_function_shortcut_label = 2131624404;
            
            public const int abc_menu_meta_shortcut_label = 2131624405;
            
            public const int abc_menu_shift_shortcut_label = 2131624406;
            
            public const int abc_menu_space_shortcut_label = 2131624407;
            
            public const int abc_menu_sym_shortcut_label = 2131624408;
            
            public const int abc_prepend_shortcut_label = 2131624409;
            
            /// <summary>
            /// The five abc_searchview_description_ values run from 2131624411 to 2131624415 and
            /// skip 2131624410, which belongs to abc_search_hint further down the listing.
            /// </summary>
            public const int abc_searchview_description_clear = 2131624411;
            
            public const int abc_searchview_description_query = 2131624412;
            
            public const int abc_searchview_description_search = 2131624413;
            
            public const int abc_searchview_description_submit = 2131624414;
            
            public const int abc_searchview_description_voice = 2131624415;
            
            /// <summary>
            /// abc_search_hint is listed after the searchview names but holds 2131624410, below all
            /// five of them. Comparing "abc_search_hint" with "abc_searchview" at the first
            /// difference gives '_' (95) against 'v' (118), so the shorter-prefixed name takes the
            /// lower value.
            /// </summary>
            public const int abc_search_hint = 2131624410;
            
            public const int abc_shareactionprovider_share_with = 2131624416;
            
            public const int abc_shareactionprovider_share_with_application = 2131624417;
            
            public const int abc_toolbar_collapse_description = 2131624418;
            
            /// <summary>
            /// Add holds 2131623936, the lowest value in the file, although it sits after the abc_
            /// names in the listing. Its uppercase 'A' (65) ranks below every lowercase letter and
            /// below '_' (95), which matches its place at the head of the uppercase block.
            /// </summary>
            public const int Add = 2131623936;
            
            /// <summary>
            /// appbar_scrolling_view_behavior (2131624420), ApplicationTitle (2131623937) and
            /// app_name (2131624419) are interleaved in the listing because case is ignored there.
            /// In value order, app_name precedes appbar_ because '_' (95) sorts below 'b' (98), and
            /// ApplicationTitle belongs to the uppercase block entirely.
            /// </summary>
            public const int appbar_scrolling_view_behavior = 2131624420;
            
            public const int ApplicationTitle = 2131623937;
            
            public const int app_name = 2131624419;
            
            /// <summary>
            /// The 52 BaseModel constants hold 2131623938 through 2131623989. As compile-time
            /// constants, they can serve directly as switch case labels or attribute arguments,
            /// which static readonly fields could not. Two labels in one switch would clash only if
            /// they shared a value.
            /// </summary>
            public const int BaseModelAuthFailed = 2131623938;
            
            public const int BaseModelBatteryTooLow = 2131623939;
            
            public const int BaseModelConfigurationError = 2131623940;
            
            public const int BaseModelConnectionLost = 2131623941;
            
            public const int BaseModelContactSearchError = 2131623942;
            
            public const int BaseModelCouldNotConnect = 2131623943;
            
            public const int BaseModelCouldNotFinishSession = 2131623944;
            
            public const int BaseModelCouldNotParseData = 2131623945;
            
            public const int BaseModelCouldNotStartSession = 2131623946;
            
            public const int BaseModelCustomerSearchError = 2131623947;
            
            public const int BaseModelDeviceIsBusy = 2131623948;
            
            public const int BaseModelDeviceNotPaired = 2131623949;
            
            public const int BaseModelEmailReceiptError = 2131623950;
            
            public const int BaseModelGenericError = 2131623951;
            
            /// <summary>
            /// The BaseModelGet… names run from 2131623952 to 2131623964 in listed order, because
            /// each differs from the next at an uppercase or lowercase letter that already sorts
            /// the same way in both orders.
            /// </summary>
            public const int BaseModelGetExceptionsError = 2131623952;
            
            public const int BaseModelGetItemByBarcodeError = 2131623953;
            
            public const int BaseModelGetItemImageError = 2131623954;
            
            public const int BaseModelGetItemPriceError = 2131623955;
            
            public const int BaseModelGetItemsByItemSearchError = 2131623956;
            
            public const int BaseModelGetItemsError = 2131623957;
            
            public const int BaseModelGetItemsInStockError = 2131623958;
            
            public const int BaseModelGetLoyaltyContactError = 2131623959;
            
            public const int BaseModelGetPLUMenuItemsError = 2131623960;
            
            public const int BaseModelGetSavedTransactionError = 2131623961;
            
            public const int BaseModelGetTaxSetupError = 2131623962;
            
            public const int BaseModelGetTenderError = 2131623963;
            
            public const int BaseModelGetTerminalOrStoreError = 2131623964;
            
            /// <summary>
            /// BaseModelIncorrectPin (2131623965) through BaseModelInvalidTOTDiscount (2131623969)
            /// continue the sequence unbroken. "Inc" sorts before "Inv" because 'c' (99) is below
            /// 'v' (118).
            /// </summary>
            public const int BaseModelIncorrectPin = 2131623965;
            
            public const int BaseModelInvalidArguments = 2131623966;
            
            public const int BaseModelInvalidPriceChange = 2131623967;
            
            public const int BaseModelInvalidSuspensionWithPartialPayment = 2131623968;
            
            public const int BaseModelInvalidTOTDiscount = 2131623969;
            
            public const int BaseModelLoginUserError = 2131623970;
            
            public const int BaseModelNetworkCommunicationError = 2131623971;
            
            public const int BaseModelNoItemsToSuspend = 2131623972;
            
            public const int BaseModelNoSession = 2131623973;
            
            public const int BaseModelNotSupported = 2131623974;
            
            public const int BaseModelOvertenderingExceedsAllowedLimitError = 2131623975;
            
            public const int BaseModelOvertenderingNotAllowedError = 2131623976;
            
            public const int BaseModelPairingError = 2131623977;
            
            public const int BaseModelPostTransactionError = 2131623978;
            
            public const int BaseModelPriceChangeNotAllowed = 2131623979;
            
            /// <summary>
            /// BaseModelPriceToHigh holds 2131623980, one above BaseModelPriceChangeNotAllowed
            /// (2131623979). After "BaseModelPrice", 'C' (67) sorts below 'T' (84).
            /// </summary>
            public const int BaseModelPriceToHigh = 2131623980;
            
            public const int BaseModelPrintReceiptError = 2131623981;
            
            public const int BaseModelRegistrationError = 2131623982;
            
            public const int BaseModelSessionInOProgress = 2131623983;
            
            /// <summary>
            /// BaseModelSuspendedTransactionNotFoundError is listed first but holds 2131623985, one
            /// above BaseModelSuspendTransactionError (2131623984). After "BaseModelSuspend", 'T'
            /// (84) sorts below 'e' (101), so the value order reverses the listing.
            /// </summary>
            public const int BaseModelSuspendedTransactionNotFoundError = 2131623985;
            
            public const int BaseModelSuspendTransactionError = 2131623984;
            
            public const int BaseModelTransactionCalcError = 2131623986;
            
            public const int BaseModelTransactionNotFound = 2131623987;
            
            public const int BaseModelTransactionSearchError = 2131623988;
            
            public const int BaseModelUndertenderingNotAllowedError = 2131623989;
            
            /// <summary>
            /// bottomsheet_action_expand_halfway (2131624422) is listed before
            /// bottom_sheet_behavior (2131624421). After "bottom", '_' (95) sorts below 's' (115),
            /// so the value order is the reverse of the listing.
            /// </summary>
            public const int bottomsheet_action_expand_halfway = 2131624422;
            
            public const int bottom_sheet_behavior = 2131624421;
            
            /// <summary>
            /// Cancel holds 2131623990, directly after BaseModelUndertenderingNotAllowedError
            /// (2131623989). The uppercase sequence continues across the lowercase bottom names
            /// listed between them.
            /// </summary>
            public const int Cancel = 2131623990;
            
            /// <summary>
            /// cancellation_client_selection_app_not_installed holds 2131624423. Though it sits
            /// between Cancel and CashBackCashBack in the listing, its value follows
            /// bottomsheet_action_expand_halfway (2131624422) in the lowercase block.
            /// </summary>
            public const int cancellation_client_selection_app_not_installed = 2131624423;
            
            public const int CashBackCashBack = 2131623991;
            
            /// <summary>
            /// The three CentralAuthDialog constants hold 2131623992 to 2131623994.
            /// EnterCredentials, Password and UserName already sort the same way by character code
            /// as by case-free comparison.
            /// </summary>
            public const int CentralAuthDialogEnterCredentials = 2131623992;
            
            public const int CentralAuthDialogPassword = 2131623993;
            
            public const int CentralAuthDialogUserName = 2131623994;
            
            /// <summary>
            /// The three character_counter_ constants hold 2131624424 to 2131624426.
            /// content_description precedes overflowed_content_description, then pattern, matching
            /// the letters 'c', 'o' and 'p'.
            /// </summary>
            public const int character_counter_content_description = 2131624424;
            
            public const int character_counter_overflowed_content_description = 2131624425;
            
            public const int character_counter_pattern = 2131624426;
            
            public const int chip_text = 2131624427;
            
            /// <summary>
            /// ChooseFile holds 2131623995 in the uppercase block, while its neighbours chip_text
            /// (2131624427) and clear_text_end_icon_content_description (2131624428) are lowercase
            /// and sit far above it in value.
            /// </summary>
            public const int ChooseFile = 2131623995;
            
            public const int clear_text_end_icon_content_description = 2131624428;
            
            /// <summary>
            /// The 15 common_google_play_services_ constants hold 2131624429 through 2131624443.
            /// Together with common_open_on_phone and the two common_signin_ names that follow, the
            /// common_ names run to 2131624446.
            /// </summary>
            public const int common_google_play_services_enable_button = 2131624429;
            
            public const int common_google_play_services_enable_text = 2131624430;
            
            public const int common_google_play_services_enable_title = 2131624431;
            
            public const int common_google_play_services_install_button = 2131624432;
            
            public const int common_google_play_services_install_text = 2131624433;
            
            public const int common_google_play_services_install_title = 2131624434;
            
            public const int common_google_play_services_notification_channel_name = 2131624435;
            
            public const int common_google_play_services_notification_ticker = 2131624436;
            
            public const int common_google_play_services_unknown_issue = 2131624437;
            
            public const int common_google_play_services_unsupported_text = 2131624438;
            
            public const int common_google_play_services_update_button = 2131624439;
            
            public const int common_google_play_services_update_text = 2131624440;
            
            public const int common_google_play_services_update_title = 2131624441;
            
            public const int common_google_play_services_updating_text = 2131624442;
            
            public const int common_google_play_services_wear_update_text = 2131624443;
            
            public const int common_open_on_phone = 2131624444;
            
            public const int common_signin_button_text = 2131624445;
            
            public const int common_signin_button_text_long = 2131624446;
            
            /// <summary>
            /// copy (2131624447) precedes copy_toast_msg (2131624448). A name that is a prefix of
            /// another takes the lower value, as with Void and Voided near the end.
            /// </summary>
            public const int copy = 2131624447;
            
            public const int copy_toast_msg = 2131624448;
            
            /// <summary>
            /// The nine Customer constants hold 2131623996 to 2131624004. CustomerClear,
            /// CustomerModel, CustomerSearch and CustomerTitle appear in the same order by
            /// character code, so the listed order and the value order agree.
            /// </summary>
            public const int CustomerClearFromTransaction = 2131623996;
            
            public const int CustomerModelLoadingCustomers = 2131623997;
            
            public const int CustomerModelSearchingCustomers = 2131623998;
            
            public const int CustomerSearchCustomerId = 2131623999;
            
            public const int CustomerSearchEmail = 2131624000;
            
            public const int CustomerSearchName = 2131624001;
            
            public const int CustomerSearchPhone = 2131624002;
            
            public const int CustomerSearchTitle = 2131624003;
            
            public const int CustomerTitle = 2131624004;
            
            /// <summary>
            /// Done (2131624005), Error (2131624006) and ErrorLogSaved (2131624007) are
            /// consecutive. The lowercase error_icon_content_description, listed right after them,
            /// jumps to 2131624449.
            /// </summary>
            public const int Done = 2131624005;
            
            public const int Error = 2131624006;
            
            public const int ErrorLogSaved = 2131624007;
            
            public const int error_icon_content_description = 2131624449;
            
            public const int expand_button_title = 2131624450;
            
            public const int exposed_dropdown_menu_content_description = 2131624451;
            
            /// <summary>
            /// The two fab_transformation_ constants (2131624452 and 2131624453) and the three
            /// fallback_menu_item_ constants (2131624454 to 2131624456) are consecutive. "fab"
            /// sorts before "fal" because 'b' (98) is below 'l' (108).
            /// </summary>
            public const int fab_transformation_scrim_behavior = 2131624452;
            
            public const int fab_transformation_sheet_behavior = 2131624453;
            
            public const int fallback_menu_item_copy_link = 2131624454;
            
            public const int fallback_menu_item_open_in_browser = 2131624455;
            
            public const int fallback_menu_item_share_link = 2131624456;
            
            public const int hello = 2131624457;
            
            public const int hide_bottom_view_on_scroll_behavior = 2131624458;
            
            /// <summary>
            /// HockeyAppId holds 2131624008 in the uppercase block, between hello (2131624457) and
            /// icon_content_description (2131624459) in the listing. The value is only an
            /// identifier of the same kind as its neighbours, not the content it names.
            /// </summary>
            public const int HockeyAppId = 2131624008;
            
            public const int icon_content_description = 2131624459;
            
            /// <summary>
            /// Info (2131624009) and Item (2131624010) are consecutive. item_view_role_description,
            /// listed next, holds 2131624460 because lowercase 'i' ranks above every uppercase
            /// letter.
            /// </summary>
            public const int Info = 2131624009;
            
            public const int Item = 2131624010;
            
            public const int item_view_role_description = 2131624460;
            
            public const int JournalNoCardReceiptsToPrint = 2131624011;
            
            public const int library_name = 2131624461;
            
            /// <summary>
            /// LogApp, LogCouldNotLoad, LogCouldNotSend and LogExternalAccessory hold 2131624012 to
            /// 2131624015. LogOut takes 2131624016 next, and the Login names start at 2131624017,
            /// although LogOut is listed after them.
            /// </summary>
            public const int LogApp = 2131624012;
            
            public const int LogCouldNotLoad = 2131624013;
            
            public const int LogCouldNotSend = 2131624014;
            
            public const int LogExternalAccessory = 2131624015;
            
            /// <summary>
            /// The 35 Login constants run from LoginBarcode (2131624017) to LoginVerifyingLicense
            /// (2131624051). LoginLicenceInvalid, LoginLicenceOnAnotherDevice and
            /// LoginLicenceValidFor (2131624027 to 2131624029) keep listed order, since 'I' (73),
            /// 'O' (79) and 'V' (86) rise in both orders.
            /// </summary>
            public const int LoginBarcode = 2131624017;
            
            public const int LoginCheckingDB = 2131624018;
            
            public const int LoginCurrency = 2131624019;
            
            public const int LoginCustomer = 2131624020;
            
            public const int LoginDiscount = 2131624021;
            
            public const int LoginEnterPassword = 2131624022;
            
            public const int LoginExtendedVariantValue = 2131624023;
            
            public const int LoginItem = 2131624024;
            
            public const int LoginItemCategory = 2131624025;
            
            public const int LoginItemVariantRegistration = 2131624026;
            
            public const int LoginLicenceInvalid = 2131624027;
            
            public const int LoginLicenceOnAnotherDevice = 2131624028;
            
            public const int LoginLicenceValidFor = 2131624029;
            
            public const int LoginLoggingIn = 2131624030;
            
            public const int LoginLogin = 2131624031;
            
            public const int LoginPassword = 2131624032;
            
            public const int LoginPlu = 2131624033;
            
            public const int LoginPrice = 2131624034;
            
            public const int LoginProductGroup = 2131624035;
            
            public const int LoginReplicationError = 2131624036;
            
            public const int LoginSettingsPinError = 2131624037;
            
            public const int LoginStaff = 2131624038;
            
            public const int LoginStore = 2131624039;
            
            public const int LoginStoreTenderType = 2131624040;
            
            public const int LoginStoreTerminalMismatch = 2131624041;
            
            public const int LoginSynchronizing = 2131624042;
            
            public const int LoginSystemSettings = 2131624043;
            
            public const int LoginTaxSetup = 2131624044;
            
            public const int LoginTenderType = 2131624045;
            
            public const int LoginTerminal = 2131624046;
            
            /// <summary>
            /// LoginTrialLicenceExpired (2131624047), LoginUnitOfMeasure (2131624048),
            /// LoginUnknownLicenceError (2131624049) and LoginUsername (2131624050) agree with the
            /// listing. "Uni" precedes "Unk" and both precede "Use" by character code.
            /// </summary>
            public const int LoginTrialLicenceExpired = 2131624047;
            
            public const int LoginUnitOfMeasure = 2131624048;
            
            public const int LoginUnknownLicenceError = 2131624049;
            
            public const int LoginUsername = 2131624050;
            
            public const int LoginVerifyingLicense = 2131624051;
            
            /// <summary>
            /// LogOut holds 2131624016, below every Login name, although it is listed after them.
            /// After "Log", 'O' (79) sorts below 'i' (105), while the listing compares 'o' with 'i'
            /// without case and puts LogOut last.
            /// </summary>
            public const int LogOut = 2131624016;
            
            /// <summary>
            /// The 34 LoyaltyContact constants hold 2131624052 through 2131624085. The thirteen
            /// LoyaltyContactCreate names among them occupy 2131624056 to 2131624068 in listed
            /// order.
            /// </summary>
            public const int LoyaltyContactAddToTransaction = 2131624052;
            
            public const int LoyaltyContactClubOffers = 2131624053;
            
            public const int LoyaltyContactContact = 2131624054;
            
            public const int LoyaltyContactCoupons = 2131624055;
            
            public const int LoyaltyContactCreateConfirmPassword = 2131624056;
            
            public const int LoyaltyContactCreateCreatingContact = 2131624057;
            
            public const int LoyaltyContactCreateEmail = 2131624058;
            
            public const int LoyaltyContactCreateEmailEmpty = 2131624059;
            
            public const int LoyaltyContactCreateFirstName = 2131624060;
            
            public const int LoyaltyContactCreateFirstNameEmpty = 2131624061;
            
            public const int LoyaltyContactCreatePassword = 2131624062;
            
            public const int LoyaltyContactCreatePasswordEmpty = 2131624063;
            
            public const int LoyaltyContactCreatePasswordMustMatch = 2131624064;
            
            public const int LoyaltyContactCreatePasswordPolicy = 2131624065;
            
            public const int LoyaltyContactCreateTitle = 2131624066;
            
            public const int LoyaltyContactCreateUsername = 2131624067;
            
            public const int LoyaltyContactCreateUsernameEmpty = 2131624068;
            
            public const int LoyaltyContactGeneralOffers = 2131624069;
            
            public const int LoyaltyContactGeneralPoints = 2131624070;
            
            public const int LoyaltyContactLoadingTransaction = 2131624071;
            
            public const int LoyaltyContactMemberOffers = 2131624072;
            
            public const int LoyaltyContactModelLoadingLoyaltyContact = 2131624073;
            
            public const int LoyaltyContactModelLoyaltyContactInQRCodeNotFound = 2131624074;
            
            public const int LoyaltyContactModelSearchingLoyaltyContacts = 2131624075;
            
            public const int LoyaltyContactOffersAndCoupons = 2131624076;
            
            public const int LoyaltyContactPointOffers = 2131624077;
            
            public const int LoyaltyContactRemoveFromTransaction = 2131624078;
            
            public const int LoyaltyContactSearchCardId = 2131624079;
            
            public const int LoyaltyContactSearchEmail = 2131624080;
            
            public const int LoyaltyContactSearchName = 2131624081;
            
            public const int LoyaltyContactSearchPhone = 2131624082;
            
            public const int LoyaltyContactSearchTitle = 2131624083;
            
            public const int LoyaltyContactTitle = 2131624084;
            
            public const int LoyaltyContactTransactions = 2131624085;
            
            /// <summary>
            /// The two LoyaltyOrCustomer names (2131624086 and 2131624087) and the nine
            /// LoyaltyTransactionDetail names (2131624088 to 2131624096) continue directly after
            /// LoyaltyContactTransactions (2131624085), with no gap.
            /// </summary>
            public const int LoyaltyOrCustomerFindCustomer = 2131624086;
            
            public const int LoyaltyOrCustomerFindLoyaltyContact = 2131624087;
            
            public const int LoyaltyTransactionDetailItemDiscount = 2131624088;
            
            public const int LoyaltyTransactionDetailItemQty = 2131624089;
            
            public const int LoyaltyTransactionDetailItemTitle = 2131624090;
            
            public const int LoyaltyTransactionDetailItemTotal = 2131624091;
            
            public const int LoyaltyTransactionDetailTotalItemDiscount = 2131624092;
            
            public const int LoyaltyTransactionDetailTotalItemTotal = 2131624093;
            
            /// <summary>
            /// LoyaltyTransactionDetailTotalItemTotalWithoughVat (2131624094) follows
            /// LoyaltyTransactionDetailTotalItemTotal (2131624093) because the shorter name is its
            /// prefix. The identifier is spelled as shown and must be referenced that way.
            /// </summary>
            public const int LoyaltyTransactionDetailTotalItemTotalWithoughVat = 2131624094;
            
            public const int LoyaltyTransactionDetailTotalItemUnknownTenderType = 2131624095;
            
            public const int LoyaltyTransactionDetailTotalItemVat = 2131624096;
            
            /// <summary>
            /// The 11 ManagerPermission constants hold 2131624097 to 2131624107.
            /// ManagerPermissionNeeded falls at 2131624100, between FloatDeclerationPermission and
            /// PriceOverridePermission, because 'N' (78) lies between 'F' (70) and 'P' (80).
            /// </summary>
            public const int ManagerPermissionAddPaymentPermission = 2131624097;
            
            public const int ManagerPermissionDiscountPermission = 2131624098;
            
            public const int ManagerPermissionFloatDeclerationPermission = 2131624099;
            
            public const int ManagerPermissionNeeded = 2131624100;
            
            public const int ManagerPermissionPriceOverridePermission = 2131624101;
            
            public const int ManagerPermissionReturnInTransactionPermission = 2131624102;
            
            public const int ManagerPermissionSuspendTransactionPermission = 2131624103;
            
            public const int ManagerPermissionTenderDeclerationPermission = 2131624104;
            
            public const int ManagerPermissionVoidLinePermission = 2131624105;
            
            public const int ManagerPermissionVoidTransactionPermission = 2131624106;
            
            public const int ManagerPermissionXYZReportPermission = 2131624107;
            
            /// <summary>
            /// The 20 material_ constants hold 2131624462 through 2131624481. Within them,
            /// material_timepicker_am through material_timepicker_text_input_mode_description take
            /// 2131624475 to 2131624481 in listed order.
            /// </summary>
            public const int material_clock_display_divider = 2131624462;
            
            public const int material_clock_toggle_content_description = 2131624463;
            
            public const int material_hour_selection = 2131624464;
            
            public const int material_hour_suffix = 2131624465;
            
            public const int material_minute_selection = 2131624466;
            
            public const int material_minute_suffix = 2131624467;
            
            public const int material_motion_easing_accelerated = 2131624468;
            
            public const int material_motion_easing_decelerated = 2131624469;
            
            public const int material_motion_easing_emphasized = 2131624470;
            
            public const int material_motion_easing_linear = 2131624471;
            
            public const int material_motion_easing_standard = 2131624472;
            
            public const int material_slider_range_end = 2131624473;
            
            public const int material_slider_range_start = 2131624474;
            
            public const int material_timepicker_am = 2131624475;
            
            public const int material_timepicker_clock_mode_description = 2131624476;
            
            public const int material_timepicker_hour = 2131624477;
            
            public const int material_timepicker_minute = 2131624478;
            
            public const int material_timepicker_pm = 2131624479;
            
            public const int material_timepicker_select_time = 2131624480;
            
            public const int material_timepicker_text_input_mode_description = 2131624481;
            
            /// <summary>
            /// The 11 Menu constants hold 2131624108 to 2131624118 in listed order. They appear in
            /// the listing between material_ and mtrl_ names, which belong to the lowercase block.
            /// </summary>
            public const int MenuCreateLoyaltyContact = 2131624108;
            
            public const int MenuCustomer = 2131624109;
            
            public const int MenuEmailReceipt = 2131624110;
            
            public const int MenuErrorLog = 2131624111;
            
            public const int MenuPluMenu = 2131624112;
            
            public const int MenuPrintCustomerReceipts = 2131624113;
            
            public const int MenuPrintMerchantReceipts = 2131624114;
            
            public const int MenuScan = 2131624115;
            
            public const int MenuSearch = 2131624116;
            
            public const int MenuSendDatabase = 2131624117;
            
            public const int MenuSendLog = 2131624118;
            
            /// <summary>
            /// The 35 mtrl_ constants hold 2131624482 through 2131624516. mtrl_picker_ alone covers
            /// 2131624486 to 2131624516, which is 31 values.
            /// </summary>
            public const int mtrl_badge_numberless_content_description = 2131624482;
            
            public const int mtrl_chip_close_icon_content_description = 2131624483;
            
            public const int mtrl_exceed_max_badge_number_content_description = 2131624484;
            
            public const int mtrl_exceed_max_badge_number_suffix = 2131624485;
            
            public const int mtrl_picker_a11y_next_month = 2131624486;
            
            public const int mtrl_picker_a11y_prev_month = 2131624487;
            
            public const int mtrl_picker_announce_current_selection = 2131624488;
            
            public const int mtrl_picker_cancel = 2131624489;
            
            public const int mtrl_picker_confirm = 2131624490;
            
            public const int mtrl_picker_date_header_selected = 2131624491;
            
            public const int mtrl_picker_date_header_title = 2131624492;
            
            public const int mtrl_picker_date_header_unselected = 2131624493;
            
            public const int mtrl_picker_day_of_week_column_header = 2131624494;
            
            public const int mtrl_picker_invalid_format = 2131624495;
            
            public const int mtrl_picker_invalid_format_example = 2131624496;
            
            public const int mtrl_picker_invalid_format_use = 2131624497;
            
            public const int mtrl_picker_invalid_range = 2131624498;
            
            public const int mtrl_picker_navigate_to_year_description = 2131624499;
            
            public const int mtrl_picker_out_of_range = 2131624500;
            
            public const int mtrl_picker_range_header_only_end_selected = 2131624501;
            
            public const int mtrl_picker_range_header_only_start_selected = 2131624502;
            
            public const int mtrl_picker_range_header_selected = 2131624503;
            
            public const int mtrl_picker_range_header_title = 2131624504;
            
            public const int mtrl_picker_range_header_unselected = 2131624505;
            
            public const int mtrl_picker_save = 2131624506;
            
            public const int mtrl_picker_text_input_date_hint = 2131624507;
            
            public const int mtrl_picker_text_input_date_range_end_hint = 2131624508;
            
            public const int mtrl_picker_text_input_date_range_start_hint = 2131624509;
            
            public const int mtrl_picker_text_input_day_abbr = 2131624510;
            
            public const int mtrl_picker_text_input_month_abbr = 2131624511;
            
            public const int mtrl_picker_text_input_year_abbr = 2131624512;
            
            public const int mtrl_picker_toggle_to_calendar_input_mode = 2131624513;
            
            public const int mtrl_picker_toggle_to_day_selection = 2131624514;
            
            public const int mtrl_picker_toggle_to_text_input_mode = 2131624515;
            
            public const int mtrl_picker_toggle_to_year_selection = 2131624516;
            
            public const int nav_app_bar_navigate_up_description = 2131624517;
            
            public const int nav_app_bar_open_drawer_description = 2131624518;
            
            public const int nets_sdk_printer_approved_crediting_account_uc = 2131624519;
            
            public const int nets_sdk_printer_approved_debiting_account_uc = 2131624520;
            
            /// <summary>
            /// The constant ending in authorized_uc holds 2131624522, one above the auth_code_uc
            /// constant below it (2131624521). After the shared "auth", '_' (95) sorts below 'o'
            /// (111).
            /// </summary>
            public const int nets_sdk_printer_authorized_uc = 2131624522;
            
            public const int nets_sdk_printer_auth_code_uc = 2131624521;
            
            public const int nets_sdk_printer_cancellation_uc = 2131624523;
            
            public const int nets_sdk_printer_cardholders_copy = 2131624524;
            
            public const int nets_sdk_printer_cardholders_signature_uc = 2131624525;
            
            public const int nets_sdk_printer_contactless = 2131624526;
            
            public const int nets_sdk_printer_copy_uc = 2131624527;
            
            public const int nets_sdk_printer_declined_uc = 2131624528;
            
            public const int nets_sdk_printer_interrupted_cancel_uc = 2131624529;
            
            public const int nets_sdk_printer_interrupted_error_uc = 2131624530;
            
            public const int nets_sdk_printer_keep_receipt = 2131624531;
            
            /// <summary>
            /// The merchants_copy constant holds 2131624533, above the me_no constant at 2131624532
            /// that is listed two lines later. After "me", '_' (95) sorts below 'r' (114).
            /// </summary>
            public const int nets_sdk_printer_merchants_copy = 2131624533;
            
            public const int nets_sdk_printer_merchants_signature_uc = 2131624534;
            
            public const int nets_sdk_printer_me_no = 2131624532;
            
            public const int nets_sdk_printer_naa_authorized = 2131624535;
            
            public const int nets_sdk_printer_naa_cause = 2131624536;
            
            public const int nets_sdk_printer_naa_customer_ref = 2131624537;
            
            public const int nets_sdk_printer_naa_original_trx = 2131624538;
            
            public const int nets_sdk_printer_naa_refund_ref = 2131624539;
            
            public const int nets_sdk_printer_naa_response = 2131624540;
            
            public const int nets_sdk_printer_naa_return = 2131624541;
            
            public const int nets_sdk_printer_naa_reversed = 2131624542;
            
            public const int nets_sdk_printer_naa_shredded = 2131624543;
            
            public const int nets_sdk_printer_naa_title = 2131624544;
            
            public const int nets_sdk_printer_purchase_uc = 2131624545;
            
            /// <summary>
            /// The refund_uc constant holds 2131624547, one above the ref_uc constant below it
            /// (2131624546). After "ref", '_' (95) sorts below 'u' (117).
            /// </summary>
            public const int nets_sdk_printer_refund_uc = 2131624547;
            
            public const int nets_sdk_printer_ref_uc = 2131624546;
            
            public const int nets_sdk_printer_signature_declined_uc = 2131624548;
            
            public const int nets_sdk_printer_terminal_error = 2131624549;
            
            public const int nets_sdk_printer_terminal_error_expl = 2131624550;
            
            public const int nets_sdk_printer_verified_on_device = 2131624551;
            
            /// <summary>
            /// No (2131624119), NoDiscountIsAllowed (2131624120), NoDiscountIsAllowedMessage
            /// (2131624121) and NotConnected (2131624122) are consecutive. The lowercase not_set
            /// that follows them in the listing holds 2131624552.
            /// </summary>
            public const int No = 2131624119;
            
            public const int NoDiscountIsAllowed = 2131624120;
            
            public const int NoDiscountIsAllowedMessage = 2131624121;
            
            public const int NotConnected = 2131624122;
            
            public const int not_set = 2131624552;
            
            public const int NumpadMaxAmountWarning = 2131624123;
            
            public const int OfflineTransactionsEmailNotSent = 2131624124;
            
            public const int OfflineTransactionsSendTransactions = 2131624125;
            
            public const int OfflineTransactionsTransactionHasBeenPosted = 2131624126;
            
            public const int OfflineTransactionsTransactionHasNotBeenPosted = 2131624127;
            
            /// <summary>
            /// Ok (2131624128) and ok (2131624553) are separate constants, because C# identifiers
            /// are case-sensitive. Choosing the wrong case still compiles but yields a different
            /// identifier value.
            /// </summary>
            public const int Ok = 2131624128;
            
            public const int ok = 2131624553;
            
            public const int OpenInventory = 2131624129;
            
            public const int overflow_tab_title = 2131624554;
            
            public const int password_toggle_content_description = 2131624555;
            
            public const int path_password_eye = 2131624556;
            
            public const int path_password_eye_mask_strike_through = 2131624557;
            
            public const int path_password_eye_mask_visible = 2131624558;
            
            public const int path_password_strike_through = 2131624559;
            
            /// <summary>
            /// The 42 Payment constants hold Payment (2131624130) through PaymentZeroPoints
            /// (2131624171). Several are listed out of value order where an uppercase letter meets
            /// a lowercase one at the first difference.
            /// </summary>
            public const int Payment = 2131624130;
            
            public const int PaymentApproved = 2131624131;
            
            public const int PaymentAuthenticatingPayment = 2131624132;
            
            public const int PaymentAuthenticatingRefund = 2131624133;
            
            public const int PaymentBalance = 2131624134;
            
            public const int PaymentCancelled = 2131624135;
            
            public const int PaymentCouldNotConnectToPed = 2131624136;
            
            public const int PaymentDeclined = 2131624137;
            
            public const int PaymentDiscount = 2131624138;
            
            public const int PaymentDontSent = 2131624139;
            
            public const int PaymentEmailCannotCalculate = 2131624140;
            
            public const int PaymentEmailReceiptPromptMessage = 2131624141;
            
            public const int PaymentEmailReceiptPromptTitle = 2131624142;
            
            public const int PaymentEmailReceiptTryAgain = 2131624143;
            
            public const int PaymentEnterAmount = 2131624144;
            
            /// <summary>
            /// PaymentGettingTransaction holds 2131624146 but is listed before
            /// PaymentGetTransactionFailed at 2131624145. After "PaymentGet", 'T' (84) sorts below
            /// 't' (116).
            /// </summary>
            public const int PaymentGettingTransaction = 2131624146;
            
            public const int PaymentGetTransactionFailed = 2131624145;
            
            public const int PaymentLostConnectionToPedMidPayment = 2131624147;
            
            public const int PaymentLostConnectionToPedMidVoid = 2131624148;
            
            public const int PaymentLowestAcceptedDenominator = 2131624149;
            
            public const int PaymentLowestAcceptedOvertenderingDenominator = 2131624150;
            
            public const int PaymentPayCard = 2131624151;
            
            public const int PaymentPayCash = 2131624152;
            
            /// <summary>
            /// PaymentPayment (2131624154) and PaymentPaymentFailed (2131624155) are listed before
            /// PaymentPayPoints, which holds the lower 2131624153. After "PaymentPay", 'P' (80)
            /// sorts below 'm' (109).
            /// </summary>
            public const int PaymentPayment = 2131624154;
            
            public const int PaymentPaymentFailed = 2131624155;
            
            public const int PaymentPayPoints = 2131624153;
            
            public const int PaymentPrintCustomerReceipt = 2131624156;
            
            /// <summary>
            /// PaymentPrintingPaymentReceipts (2131624160) and PaymentPrintingReceiptRetry
            /// (2131624161) are listed before the three PaymentPrintReceipt names at 2131624157 to
            /// 2131624159. After "PaymentPrint", 'R' (82) sorts below 'i' (105).
            /// </summary>
            public const int PaymentPrintingPaymentReceipts = 2131624160;
            
            public const int PaymentPrintingReceiptRetry = 2131624161;
            
            public const int PaymentPrintReceiptPromptMessage = 2131624157;
            
            public const int PaymentPrintReceiptPromptTitle = 2131624158;
            
            public const int PaymentPrintReceiptTryAgain = 2131624159;
            
            public const int PaymentProblemWithLastPedTransaction = 2131624162;
            
            public const int PaymentRecoveringTransaction = 2131624163;
            
            public const int PaymentRefundCard = 2131624164;
            
            public const int PaymentRefundCash = 2131624165;
            
            public const int PaymentSendToRefister = 2131624166;
            
            public const int PaymentSubtotal = 2131624167;
            
            public const int PaymentTax = 2131624168;
            
            /// <summary>
            /// PaymentVoidingPayment holds 2131624170 but is listed before PaymentVoidPaymentFailed
            /// at 2131624169. After "PaymentVoid", 'P' (80) sorts below 'i' (105).
            /// </summary>
            public const int PaymentVoidingPayment = 2131624170;
            
            public const int PaymentVoidPaymentFailed = 2131624169;
            
            public const int PaymentZeroPoints = 2131624171;
            
            public const int PluMenuTitle = 2131624172;
            
            /// <summary>
            /// The five PosTotal constants hold 2131624173 to 2131624177. They follow PluMenuTitle
            /// (2131624172) because "Pl" precedes "Po", and they precede Print (2131624178) because
            /// 'o' (111) is below 'r' (114).
            /// </summary>
            public const int PosTotalAllVoided = 2131624173;
            
            public const int PosTotalApprox = 2131624174;
            
            public const int PosTotalDiscount = 2131624175;
            
            public const int PosTotalLines = 2131624176;
            
            public const int PosTotalTax = 2131624177;
            
            public const int preference_copied = 2131624560;
            
            public const int Print = 2131624178;
            
            public const int QtyN = 2131624179;
            
            public const int Refresh = 2131624180;
            
            public const int Remove = 2131624181;
            
            public const int ReplicatingN = 2131624182;
            
            /// <summary>
            /// The 55 Retail constants hold RetailConnectingToPed (2131624183) through
            /// RetailScanLookupTitle (2131624237). The RetailHomeFunctions names occupy 2131624185
            /// to 2131624193 in listed order.
            /// </summary>
            public const int RetailConnectingToPed = 2131624183;
            
            public const int RetailHomeCouldNotRecover = 2131624184;
            
            public const int RetailHomeFunctions = 2131624185;
            
            public const int RetailHomeFunctionsFloatEntry = 2131624186;
            
            public const int RetailHomeFunctionsMustBeANumber = 2131624187;
            
            public const int RetailHomeFunctionsOfflineTransactions = 2131624188;
            
            public const int RetailHomeFunctionsReturnItems = 2131624189;
            
            public const int RetailHomeFunctionsTenderDeclaration = 2131624190;
            
            public const int RetailHomeFunctionsTitle = 2131624191;
            
            public const int RetailHomeFunctionsXReport = 2131624192;
            
            public const int RetailHomeFunctionsZReport = 2131624193;
            
            public const int RetailHomeJournal = 2131624194;
            
            public const int RetailHomeJournalNumberOfLines = 2131624195;
            
            public const int RetailHomeLogoff = 2131624196;
            
            public const int RetailHomeRecallTransaction = 2131624197;
            
            public const int RetailHomeRecoveringTransaction = 2131624198;
            
            public const int RetailHomeSale = 2131624199;
            
            public const int RetailHomeScanLookup = 2131624200;
            
            public const int RetailHomeXReportButtonClicked = 2131624201;
            
            public const int RetailItemDetailDiscount = 2131624202;
            
            public const int RetailItemDetailEnterDiscountAmount = 2131624203;
            
            public const int RetailItemDetailEnterDiscountPercentige = 2131624204;
            
            public const int RetailItemDetailEnterNewPrice = 2131624205;
            
            public const int RetailItemDetailEnterNewQty = 2131624206;
            
            public const int RetailItemDetailLineDiscountAmount = 2131624207;
            
            public const int RetailItemDetailLineDiscountPercentige = 2131624208;
            
            public const int RetailItemDetailOutOfStock = 2131624209;
            
            public const int RetailItemDetailOverridePrice = 2131624210;
            
            public const int RetailItemDetailOverrideQty = 2131624211;
            
            public const int RetailItemDetailPricePerUnit = 2131624212;
            
            public const int RetailItemDetailStock = 2131624213;
            
            public const int RetailItemDetailUnvoid = 2131624214;
            
            public const int RetailItemDetailVoid = 2131624215;
            
            public const int RetailItemLookupAddItemToTransaction = 2131624216;
            
            public const int RetailItemLookupTitle = 2131624217;
            
            public const int RetailItemSearchTitle = 2131624218;
            
            public const int RetailPosCalculating = 2131624219;
            
            public const int RetailPosClickToRefreshContact = 2131624220;
            
            public const int RetailPosClickToRefreshCustomer = 2131624221;
            
            public const int RetailPosCouponCount = 2131624222;
            
            public const int RetailPosCurrentDiscountAmount = 2131624223;
            
            public const int RetailPosCurrentDiscountPercent = 2131624224;
            
            public const int RetailPosDiscount = 2131624225;
            
            public const int RetailPosEnterDiscountAmount = 2131624226;
            
            public const int RetailPosEnterDiscountPercent = 2131624227;
            
            public const int RetailPosItemLookup = 2131624228;
            
            public const int RetailPosReturnItem = 2131624229;
            
            public const int RetailPosSuspendTransaction = 2131624230;
            
            public const int RetailPosTotalDiscountAmount = 2131624231;
            
            public const int RetailPosTotalDiscountPercent = 2131624232;
            
            /// <summary>
            /// RetailPosVoided holds 2131624234 but is listed before RetailPosVoidTransaction at
            /// 2131624233. After "RetailPosVoid", 'T' (84) sorts below 'e' (101).
            /// </summary>
            public const int RetailPosVoided = 2131624234;
            
            public const int RetailPosVoidTransaction = 2131624233;
            
            public const int RetailScanLookupFindLoyaltyContact = 2131624235;
            
            public const int RetailScanLookupItemLookup = 2131624236;
            
            public const int RetailScanLookupTitle = 2131624237;
            
            /// <summary>
            /// The 10 ReturnByReceipt constants hold 2131624238 to 2131624247, directly after
            /// RetailScanLookupTitle (2131624237). "Ret" then 'u' (117) ranks above 'a' (97).
            /// </summary>
            public const int ReturnByReceiptItemNotFound = 2131624238;
            
            public const int ReturnByReceiptLoadingTransaction = 2131624239;
            
            public const int ReturnByReceiptNoItemsToReturn = 2131624240;
            
            public const int ReturnByReceiptReturnDiscountOriginal = 2131624241;
            
            public const int ReturnByReceiptReturnItemLimit = 2131624242;
            
            public const int ReturnByReceiptReturnItemOriginalCost = 2131624243;
            
            public const int ReturnByReceiptScanOrEnterNumber = 2131624244;
            
            public const int ReturnByReceiptSearch = 2131624245;
            
            public const int ReturnByReceiptTitle = 2131624246;
            
            public const int ReturnByReceiptTransactionNotFound = 2131624247;
            
            public const int search_menu_title = 2131624561;
            
            /// <summary>
            /// The 73 Settings constants hold Settings (2131624248) through SettingsZq110
            /// (2131624320). Their order departs from the listing wherever an uppercase letter
            /// meets a lowercase one.
            /// </summary>
            public const int Settings = 2131624248;
            
            public const int SettingsAppDecimalFormat = 2131624249;
            
            public const int SettingsAppIsReplication = 2131624250;
            
            public const int SettingsAppLanguage = 2131624251;
            
            public const int SettingsBatchSize = 2131624252;
            
            public const int SettingsBixilonSppSeries = 2131624253;
            
            public const int SettingsBuild = 2131624254;
            
            public const int SettingsCheckChangeError = 2131624255;
            
            public const int SettingsClearDB = 2131624256;
            
            public const int SettingsClearingDB = 2131624257;
            
            public const int SettingsContinuousScanning = 2131624258;
            
            public const int SettingsDemo = 2131624259;
            
            public const int SettingsDevices = 2131624260;
            
            public const int SettingsEnterPin = 2131624261;
            
            public const int SettingsEpsonEposBluetooth = 2131624262;
            
            public const int SettingsEpsonEposNetwork = 2131624263;
            
            public const int SettingsFullReplication = 2131624264;
            
            public const int SettingsGeneralSettings = 2131624265;
            
            public const int SettingsInvalidInput = 2131624266;
            
            public const int SettingsLoadConfig = 2131624267;
            
            public const int SettingsLoadFollowingSettings = 2131624268;
            
            public const int SettingsLoadFromConfig = 2131624269;
            
            public const int SettingsLocaleSettings = 2131624270;
            
            public const int SettingsLogLevel = 2131624271;
            
            public const int SettingsLsKey = 2131624272;
            
            public const int SettingsNavPrintingStation = 2131624273;
            
            public const int SettingsNoConfigFileFound = 2131624274;
            
            public const int SettingsOtherSettings = 2131624275;
            
            public const int SettingsPedPrinter = 2131624276;
            
            public const int SettingsPedSettings = 2131624277;
            
            public const int SettingsPing = 2131624278;
            
            public const int SettingsPingingServer = 2131624279;
            
            /// <summary>
            /// SettingsPrinterIPAddress and the three SettingsPrinter names after it (2131624284 to
            /// 2131624287) are listed before SettingsPrintNetworkAddressInvalid, yet that one holds
            /// 2131624280. After "SettingsPrint", 'N', 'R' and 'W' (78, 82, 87) all sort below 'e'
            /// (101).
            /// </summary>
            public const int SettingsPrinterIPAddress = 2131624284;
            
            public const int SettingsPrinterLanguage = 2131624285;
            
            public const int SettingsPrinterModel = 2131624286;
            
            public const int SettingsPrinterSettings = 2131624287;
            
            public const int SettingsPrintNetworkAddressInvalid = 2131624280;
            
            public const int SettingsPrintReceiptsAfterPost = 2131624281;
            
            public const int SettingsPrintWidth = 2131624282;
            
            public const int SettingsPrintWidthMustBeANumber = 2131624283;
            
            public const int SettingsRegister = 2131624288;
            
            public const int SettingsRegisterSuccess = 2131624289;
            
            public const int SettingsRegisterUnsuccessful = 2131624290;
            
            public const int SettingsReplicationsSettings = 2131624291;
            
            public const int SettingsRestartAppForChanges = 2131624292;
            
            public const int SettingsScanning = 2131624293;
            
            public const int SettingsSelectPedDevice = 2131624294;
            
            public const int SettingsSelectPrinter = 2131624295;
            
            public const int SettingsSelectPrinterBluetooth = 2131624296;
            
            public const int SettingsSerializationError = 2131624297;
            
            public const int SettingsServerSettings = 2131624298;
            
            public const int SettingsStoreId = 2131624299;
            
            public const int SettingsTerminalId = 2131624300;
            
            public const int SettingsTestConnection = 2131624301;
            
            public const int SettingsTestConnectionFailure = 2131624302;
            
            public const int SettingsTestConnectionSuccessful = 2131624303;
            
            public const int SettingsTimeout = 2131624304;
            
            public const int SettingsTimeoutSeconds = 2131624305;
            
            public const int SettingsTraining = 2131624306;
            
            public const int SettingsTrainingMode = 2131624307;
            
            public const int SettingsUnintegrated = 2131624308;
            
            public const int SettingsUnregister = 2131624309;
            
            /// <summary>
            /// SettingsUnregisteringDevice holds 2131624312 but is listed before
            /// SettingsUnregisterSuccess (2131624310) and SettingsUnregisterUnsuccessful
            /// (2131624311). After "SettingsUnregister", 'S' (83) and 'U' (85) sort below 'i'
            /// (105).
            /// </summary>
            public const int SettingsUnregisteringDevice = 2131624312;
            
            public const int SettingsUnregisterSuccess = 2131624310;
            
            public const int SettingsUnregisterUnsuccessful = 2131624311;
            
            public const int SettingsUpdateFrequency = 2131624313;
            
            public const int SettingsUrl = 2131624314;
            
            public const int SettingsUrlChanged = 2131624315;
            
            public const int SettingsUseLandscape = 2131624316;
            
            public const int SettingsVersion = 2131624317;
            
            public const int SettingsZebraLinkOSBluetooth = 2131624318;
            
            public const int SettingsZebraLinkOSNetwork = 2131624319;
            
            public const int SettingsZq110 = 2131624320;
            
            public const int SignatureAccept = 2131624321;
            
            public const int SignatureAuthorizationSignature = 2131624322;
            
            /// <summary>
            /// The five softpay__ constants hold 2131624562 to 2131624566. The double underscore is
            /// part of each identifier and must be kept when referencing them.
            /// </summary>
            public const int softpay__action_config = 2131624562;
            
            public const int softpay__action_transaction = 2131624563;
            
            public const int softpay__uri_path_config = 2131624564;
            
            public const int softpay__uri_path_transaction = 2131624565;
            
            public const int softpay__uri_scheme = 2131624566;
            
            /// <summary>
            /// SplashAppCanotRunWithoutPermissions (2131624323), SplashPleaseEnablePermissions
            /// (2131624324), StartingBarcodeScanner (2131624325) and Status (2131624326) are
            /// consecutive. The lowercase status_bar_notification_info_overflow listed next holds
            /// 2131624567.
            /// </summary>
            public const int SplashAppCanotRunWithoutPermissions = 2131624323;
            
            public const int SplashPleaseEnablePermissions = 2131624324;
            
            public const int StartingBarcodeScanner = 2131624325;
            
            public const int Status = 2131624326;
            
            public const int status_bar_notification_info_overflow = 2131624567;
            
            public const int summary_collapsed_preference_list = 2131624568;
            
            public const int SuspendedTransactionsTitle = 2131624327;
            
            /// <summary>
            /// The six Tender constants hold 2131624328 to 2131624333. TenderLines (2131624329)
            /// precedes TenderLinesNoTenderLines (2131624330) because the shorter name is a prefix
            /// of the longer.
            /// </summary>
            public const int TenderCouldNotVoid = 2131624328;
            
            public const int TenderLines = 2131624329;
            
            public const int TenderLinesNoTenderLines = 2131624330;
            
            public const int TenderPrintReversalReceipt = 2131624331;
            
            public const int TenderPrintTenderLine = 2131624332;
            
            public const int TenderVoidTenderLine = 2131624333;
            
            /// <summary>
            /// The 36 constants from Transaction (2131624334) through
            /// TransactionModelVoidTransactionFailed hold 2131624334 to 2131624369.
            /// TransactionModel (2131624335) precedes every longer TransactionModel name because it
            /// is their common prefix.
            /// </summary>
            public const int Transaction = 2131624334;
            
            public const int TransactionModel = 2131624335;
            
            public const int TransactionModelCalculatingTransaction = 2131624336;
            
            public const int TransactionModelCouldNotCreateTransaction = 2131624337;
            
            public const int TransactionModelCouldNotPrintReport = 2131624338;
            
            public const int TransactionModelDiscountExceedsTransactionBalance = 2131624339;
            
            public const int TransactionModelEmailingReceipt = 2131624340;
            
            public const int TransactionModelEmptyIdentifier = 2131624341;
            
            public const int TransactionModelEnterIdentifier = 2131624342;
            
            public const int TransactionModelFloatEntry = 2131624343;
            
            public const int TransactionModelItemBlocked = 2131624344;
            
            public const int TransactionModelItemNotFound = 2131624345;
            
            /// <summary>
            /// TransactionModelItemsInQRCodeNotFound holds 2131624347 but is listed before
            /// TransactionModelItemWithBarcodeNotFound at 2131624346. After "TransactionModelItem",
            /// 'W' (87) sorts below 's' (115).
            /// </summary>
            public const int TransactionModelItemsInQRCodeNotFound = 2131624347;
            
            public const int TransactionModelItemWithBarcodeNotFound = 2131624346;
            
            public const int TransactionModelLineDiscountExceedsSaleLineAmount = 2131624348;
            
            public const int TransactionModelLineDiscountToHigh = 2131624349;
            
            public const int TransactionModelNoItemsToDiscount = 2131624350;
            
            public const int TransactionModelPostingTransaction = 2131624351;
            
            /// <summary>
            /// TransactionModelPrintingReceipt, PrintingXReport and PrintingZReport (2131624354 to
            /// 2131624356) are listed before TransactionModelPrintXReport (2131624352) and
            /// PrintZReport (2131624353). After "TransactionModelPrint", 'X' (88) and 'Z' (90) sort
            /// below 'i' (105).
            /// </summary>
            public const int TransactionModelPrintingReceipt = 2131624354;
            
            public const int TransactionModelPrintingXReport = 2131624355;
            
            public const int TransactionModelPrintingZReport = 2131624356;
            
            public const int TransactionModelPrintXReport = 2131624352;
            
            public const int TransactionModelPrintZReport = 2131624353;
            
            public const int TransactionModelRetrievingTransaction = 2131624357;
            
            public const int TransactionModelStartingTransaction = 2131624358;
            
            /// <summary>
            /// The four TransactionModelSuspend names are listed in the order 2131624361,
            /// 2131624359, 2131624362, 2131624360. By character code after
            /// "TransactionModelSuspend", 'E' (69) gives 2131624359, 'N' (78) gives 2131624360, 'e'
            /// (101) gives 2131624361 and 'i' (105) gives 2131624362.
            /// </summary>
            public const int TransactionModelSuspendedTransactionNotFound = 2131624361;
            
            public const int TransactionModelSuspendEmptyTransactionMessage = 2131624359;
            
            public const int TransactionModelSuspendingTransaction = 2131624362;
            
            public const int TransactionModelSuspendNullTransactionMessage = 2131624360;
            
            public const int TransactionModelTenderDeclaration = 2131624363;
            
            public const int TransactionModelTotalDiscountToHigh = 2131624364;
            
            public const int TransactionModelTransactionCannotBePosted = 2131624365;
            
            public const int TransactionModelVoidConfirmation = 2131624366;
            
            /// <summary>
            /// TransactionModelVoidingTransaction holds 2131624369 but is listed before the two
            /// TransactionModelVoidTransaction names at 2131624367 and 2131624368. After
            /// "TransactionModelVoid", 'T' (84) sorts below 'i' (105); VoidConfirmation takes
            /// 2131624366 because 'C' (67) is lower still.
            /// </summary>
            public const int TransactionModelVoidingTransaction = 2131624369;
            
            public const int TransactionModelVoidTransactionErrorActiveTenderlines = 2131624367;
            
            public const int TransactionModelVoidTransactionFailed = 2131624368;
            
            public const int TryAgain = 2131624370;
            
            /// <summary>
            /// The nine UserHint constants hold 2131624371 to 2131624379, and the two UserModel
            /// constants that follow hold 2131624380 and 2131624381. "UserH" precedes "UserM"
            /// because 'H' (72) is below 'M' (77).
            /// </summary>
            public const int UserHintCheckoutMessage = 2131624371;
            
            public const int UserHintCheckoutTitle = 2131624372;
            
            public const int UserHintClear = 2131624373;
            
            public const int UserHintGotIt = 2131624374;
            
            public const int UserHintOtherStoreStockMessage = 2131624375;
            
            public const int UserHintOtherStoreStockTitle = 2131624376;
            
            public const int UserHintQtyMessage = 2131624377;
            
            public const int UserHintQtyTitle = 2131624378;
            
            public const int UserHintReset = 2131624379;
            
            public const int UserModelUsernameNotManager = 2131624380;
            
            public const int UserModelUsernamePasswordInvalid = 2131624381;
            
            /// <summary>
            /// v7_preference_off (2131624569) and v7_preference_on (2131624570) are the two highest
            /// values in the file. 2131624570 stays below int.MaxValue (2147483647) by 15,859,077,
            /// so every value here fits the declared int type.
            /// </summary>
            public const int v7_preference_off = 2131624569;
            
            public const int v7_preference_on = 2131624570;
            
            /// <summary>
            /// Void (2131624382) and Voided (2131624383) are distinct identifiers whose values
            /// differ by one. The shorter name takes the lower value because it is a prefix of the
            /// longer.
            /// </summary>
            public const int Void = 2131624382;
            
            public const int Voided = 2131624383;
            
            /// <summary>
            /// WantToLogOut (2131624384) precedes Warning (2131624385) because, after "Wa", 'n'
            /// (110) is below 'r' (114). The five WebViewScreen constants then hold 2131624386 to
            /// 2131624390.
            /// </summary>
            public const int WantToLogOut = 2131624384;
            
            public const int Warning = 2131624385;
            
            public const int WebViewScreenDescriptionTitle = 2131624386;
            
            public const int WebViewScreenErrorCodeTitle = 2131624387;
            
            public const int WebViewScreenNotLoadingHeader = 2131624388;
            
            public const int WebViewScreenNotLoadingUrlTitle = 2131624389;
            
            public const int WebViewScreenRetry = 2131624390;
            
            /// <summary>
            /// Yes holds 2131624391, the top of the uppercase block. The next value, 2131624392,
            /// belongs to abc_action_bar_home_description, which is the first constant listed in
            /// this class.
            /// </summary>
            public const int Yes = 2131624391;
        }
    }
}
#pragma warning restore 1591
