// Resource ids of the Android head, written by hand in place of the Resource.designer.cs that aapt
// generates (there is no Android SDK here). One constant per resource under Resources/; the file of
// a field is its name in lower case (Layout.Base_RecyclerView_Layout is layout/base_recyclerview_layout.xml,
// Drawable.Home is drawable/home.xml). Each type has its own 0x7F block and all values are distinct;
// the five ids the code writes as numbers keep those numbers (trash among them, outside its block).
namespace MelvaDex.Droid
{
    public partial class Resource
    {
        public partial class Attribute
        {
            public const int allowSwipe = 2130968577;
        }

        public partial class Color
        {
            public const int black = 2131099649;
            // btn_text_color, drop_down_button_text_color: colour state lists in color/.
            public const int btn_text_color = 2131099650;
            public const int drop_down_button_text_color = 2131099651;
        }

        public partial class Drawable
        {
            public const int back = 2131230721;
            public const int background_button = 2131230722;
            public const int background_button_disabled = 2131230723;
            public const int background_drop_down_button = 2131230724;
            public const int checkmark = 2131230725;
            // Home, Paragraph, Questionmark, Settings: files drawable/home.xml, paragraph.xml,
            // questionmark.xml, settings.xml. Resource file names are lower case, but the code finds these
            // fields by name through reflection ("Home", and the menu's icon ids), so they keep the capital.
            public const int Home = 2131230726;
            public const int ic_close = 2131230727;
            public const int ic_dorrerio_launcher = 2131230728;
            public const int ic_dorrerio_launcher_round = 2131230729;
            public const int icon_qa_arrow_down = 2131230730;
            // lock, lock_open: the two images BoolToLockImageValueConverter names for "DrawableName".
            public const int @lock = 2131230731;
            public const int lock_open = 2131230732;
            public const int Paragraph = 2131230733;
            public const int Questionmark = 2131230734;
            public const int scan = 2131230735;
            public const int Settings = 2131230736;
            // The value the app's code gives the swipe drawable of NotesActivity.cs and FavoritesActivity.cs.
            public const int trash = 2131296856;
        }

        public partial class Id
        {
            public const int agreementCheckBox = 2131296257;
            public const int agreementTv = 2131296258;
            public const int animationView = 2131296259;
            public const int animView = 2131296260;
            public const int appBarLayout = 2131296261;
            public const int appBarLayout1 = 2131296262;
            public const int badge = 2131296263;
            public const int button_continue = 2131296264;
            public const int calibrateBtn = 2131296265;
            public const int capture_button = 2131296266;
            public const int categoryButton = 2131296267;
            public const int content = 2131296268;
            public const int content_frame = 2131296269;
            public const int continue_intro_btn = 2131296270;
            public const int degreeXTv = 2131296271;
            public const int degreeYTv = 2131296272;
            public const int deleteTitle = 2131296273;
            public const int deleteTv = 2131296274;
            // The value the app's code gives the description TextView of SecondPageFragment.cs and ThirdPageFragment.cs.
            public const int descriptionTv = 2131296422;
            public const int drawer_layout = 2131296275;
            public const int edittext_dialog_et = 2131296276;
            public const int edittext_dialog_il = 2131296277;
            public const int empty_view_icon = 2131296278;
            public const int empty_view_text = 2131296279;
            public const int et_notes = 2131296280;
            public const int etSearch = 2131296281;
            public const int expand_page_tv = 2131296282;
            public const int fab = 2131296283;
            public const int fab_favorite = 2131296284;
            public const int favoriteView = 2131296285;
            public const int first_page_description_tv = 2131296286;
            public const int first_page_indicator = 2131296287;
            public const int first_page_lottie_view = 2131296288;
            public const int first_page_title_tv = 2131296289;
            public const int fragment_legend_recyclerview = 2131296290;
            public const int icon = 2131296291;
            public const int iconImageView = 2131296292;
            public const int icons = 2131296293;
            public const int imgClearText = 2131296294;
            public const int imgIcon = 2131296295;
            public const int inputEt = 2131296296;
            public const int inputTextView = 2131296297;
            public const int iv_calibration = 2131296298;
            public const int iv_list_empty_icon = 2131296299;
            public const int iv_lock = 2131296300;
            public const int iv_spirit_level = 2131296301;
            public const int ivSearchIcon = 2131296302;
            public const int layout_content = 2131296303;
            public const int layout_feedback = 2131296304;
            public const int layout_header = 2131296305;
            public const int llOnlySettings = 2131296306;
            public const int llSelectCountry = 2131296307;
            public const int llSelectLanguage = 2131296308;
            public const int lockBtn = 2131296309;
            public const int logoImageView = 2131296310;
            public const int lottie_layout_match = 2131296311;
            public const int lottie_layout_no_match = 2131296312;
            public const int lottie_match = 2131296313;
            public const int lottie_no_match = 2131296314;
            public const int main_view_pager = 2131296315;
            public const int menu_recycler = 2131296316;
            public const int nav_host_fragment = 2131296317;
            public const int navigation_drawer_container = 2131296318;
            public const int navigation_side_menu = 2131296319;
            // The value the app's code gives the TextView of item_operation (CalculatorCell.cs).
            public const int operationTv = 2131296670;
            public const int pb_progress = 2131296320;
            public const int progressBar = 2131296321;
            public const int recyclerView = 2131296322;
            public const int resultTextView = 2131296323;
            public const int resultTv = 2131296324;
            public const int rv = 2131296325;
            public const int rvInstructions = 2131296326;
            public const int rvOperations = 2131296327;
            public const int scan_progress = 2131296328;
            public const int scan_result_feedback_anim_layout = 2131296329;
            public const int scan_result_header_bg = 2131296330;
            public const int scan_result_iv = 2131296331;
            public const int scan_result_legend_layout = 2131296332;
            public const int scan_result_legend_tv = 2131296333;
            public const int scan_result_main = 2131296334;
            public const int scan_result_match_layout = 2131296335;
            public const int scan_result_match_thumb = 2131296336;
            public const int scan_result_nested_scrollview = 2131296337;
            public const int scan_result_no_match_layout = 2131296338;
            public const int scan_result_no_match_thumb = 2131296339;
            public const int scan_result_rating_tv = 2131296340;
            public const int scan_result_recyclerview = 2131296341;
            public const int scanner_container = 2131296342;
            public const int scanner_flash = 2131296343;
            public const int scanner_main_layout = 2131296344;
            public const int scanner_no_network_tv = 2131296345;
            public const int second_page_indicator = 2131296346;
            public const int showMoreTv = 2131296347;
            public const int sourceUnitButton = 2131296348;
            public const int spiritLevel = 2131296349;
            public const int spiritLevelLayout = 2131296350;
            public const int startTourButton = 2131296351;
            // The value the app's code gives the TextView bound to Subtitle (FavoriteCell.cs).
            public const int subtitle = 2131296787;
            public const int switchOnlySettingsUse = 2131296352;
            public const int targetUnitButton = 2131296353;
            public const int texture = 2131296354;
            public const int third_page_indicator = 2131296355;
            public const int timestamp = 2131296356;
            // The value the app's code gives the title of ConfiguratorCell.cs and LanguageCell.cs.
            public const int title = 2131296828;
            public const int titleTv = 2131296357;
            public const int toggle_qr_button = 2131296358;
            public const int toolbar = 2131296359;
            public const int tutorial_check1 = 2131296360;
            public const int tutorial_check2 = 2131296361;
            public const int tutorial_check3 = 2131296362;
            public const int tv_BuildNumber = 2131296363;
            public const int tv_degree = 2131296364;
            public const int tv_description = 2131296365;
            public const int tv_list_empty_title = 2131296366;
            public const int tv_rating = 2131296367;
            public const int tv_title = 2131296368;
            public const int tv_VersionNumber = 2131296369;
            public const int tvCountry = 2131296370;
            public const int tvInstructionDesc = 2131296371;
            public const int tvLanguage = 2131296372;
            public const int tvOnlySettingsTitle = 2131296373;
            public const int tvSelectCountryTitle = 2131296374;
            public const int tvSelectLanguageTitle = 2131296375;
            public const int tvShared = 2131296376;
            public const int unitcell_mainText = 2131296377;
            public const int value = 2131296378;
            public const int viewCellDescription = 2131296379;
            public const int viewCellImage = 2131296380;
            public const int viewCellText = 2131296381;
            public const int viewCellTitle = 2131296382;
            public const int viewpager = 2131296383;
            public const int webView = 2131296384;
            public const int webview_faq = 2131296385;
            public const int welcomeText = 2131296386;
        }

        public partial class Layout
        {
            public const int activity_calculator = 2131492865;
            // ScanActivity (the Camera2 screen); activity_scan is QRScanActivity's.
            public const int activity_camera_scan = 2131492866;
            public const int activity_empty = 2131492867;
            public const int activity_flat_spirit_level = 2131492868;
            // MainActivity (the drawer shell).
            public const int activity_main = 2131492869;
            public const int activity_note = 2131492870;
            public const int activity_notes = 2131492871;
            public const int activity_scan = 2131492872;
            public const int activity_scan_result = 2131492873;
            public const int activity_unit_converter = 2131492874;
            public const int activity_welcome = 2131492875;
            public const int adapter_menu = 2131492876;
            public const int adapter_settings = 2131492877;
            public const int Base_RecyclerView_Layout = 2131492878;
            public const int cell_legend = 2131492879;
            public const int cell_scan_result = 2131492880;
            public const int empty_view = 2131492881;
            public const int fragment_faq = 2131492882;
            public const int fragment_intro_first = 2131492883;
            public const int fragment_menu = 2131492884;
            public const int fragment_scan_llegend = 2131492885;
            public const int fragment_second_intro = 2131492886;
            public const int fragment_settings = 2131492887;
            public const int fragment_third_intro = 2131492888;
            public const int Instruction_Activity = 2131492889;
            public const int Instruction_Cell = 2131492890;
            public const int Instruction_Header_View = 2131492891;
            public const int item_note = 2131492892;
            public const int item_operation = 2131492893;
            public const int item_scan_icon = 2131492894;
            public const int layout_activity_product_detail = 2131492895;
            public const int layout_activity_spirit_level = 2131492896;
            public const int layout_edittext_dialog = 2131492897;
            public const int legal_item = 2131492898;
            public const int obvoDex_WebView_Layout = 2131492899;
            public const int page_intro = 2131492900;
            public const int recyclerview = 2131492901;
            public const int row_tool = 2131492902;
            public const int row_unit_converter = 2131492903;
            public const int screen_splash = 2131492904;
            public const int tutorial_pager_view = 2131492905;
            public const int tutorial_view = 2131492906;
            public const int view_configuratorview = 2131492907;
            public const int view_empty = 2131492908;
            public const int view_favoritesview = 2131492909;
            public const int view_homeview = 2131492910;
            public const int view_viegawebview = 2131492911;
        }

        public partial class Raw
        {
            public const int fr_notenscan_nachher = 2131820545;
            public const int fr_notenscan_voher = 2131820546;
            // The Lottie animation ProductDetailActivity plays (droid-gaps S2).
            public const int green_check = 2131820547;
            public const int intro_1 = 2131820548;
            public const int intro_second = 2131820549;
            public const int intro_third = 2131820550;
            public const int lottie_thumb = 2131820551;
        }

        public partial class Style
        {
            public const int DorrerioTheme = 2131951617;
            public const int DorrerioTheme_Splash = 2131951618;
        }

        public partial class Styleable
        {
            public static int[] DorrerioViewPager = new int[] { 2130968577 };
            public const int DorrerioViewPager_allowSwipe = 0;
        }
    }
}
