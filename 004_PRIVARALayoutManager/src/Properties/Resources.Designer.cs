namespace PRIVARA.LayoutManager.Properties {
    /// <summary>
    ///   指定された言語のローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラス。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PRIVARA.LayoutManager.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべてのリソース ルックアップの現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Str_Admin_Exit {
            get {
                return ResourceManager.GetString("Str_Admin_Exit", resourceCulture);
            }
        }
        
        public static string Str_Admin_Setup {
            get {
                return ResourceManager.GetString("Str_Admin_Setup", resourceCulture);
            }
        }
        
        public static string Str_App_Name {
            get {
                return ResourceManager.GetString("Str_App_Name", resourceCulture);
            }
        }
        
        public static string Str_AutoPhotoFine {
            get {
                return ResourceManager.GetString("Str_AutoPhotoFine", resourceCulture);
            }
        }
        
        public static string Str_AutoPhotoFine_APF {
            get {
                return ResourceManager.GetString("Str_AutoPhotoFine_APF", resourceCulture);
            }
        }
        
        public static string Str_AutoPhotoFine_Correct {
            get {
                return ResourceManager.GetString("Str_AutoPhotoFine_Correct", resourceCulture);
            }
        }
        
        public static string Str_AutoPhotoFine1 {
            get {
                return ResourceManager.GetString("Str_AutoPhotoFine1", resourceCulture);
            }
        }
        
        public static string Str_Btn_Add {
            get {
                return ResourceManager.GetString("Str_Btn_Add", resourceCulture);
            }
        }
        
        public static string Str_Btn_Regist {
            get {
                return ResourceManager.GetString("Str_Btn_Regist", resourceCulture);
            }
        }
        
        public static string Str_Btn_Remove {
            get {
                return ResourceManager.GetString("Str_Btn_Remove", resourceCulture);
            }
        }
        
        public static string Str_Btn_SelectPhotoPage {
            get {
                return ResourceManager.GetString("Str_Btn_SelectPhotoPage", resourceCulture);
            }
        }
        
        public static string Str_Btn_UnRegist {
            get {
                return ResourceManager.GetString("Str_Btn_UnRegist", resourceCulture);
            }
        }
        
        public static string Str_Com_All {
            get {
                return ResourceManager.GetString("Str_Com_All", resourceCulture);
            }
        }
        
        public static string Str_Com_AllCopy {
            get {
                return ResourceManager.GetString("Str_Com_AllCopy", resourceCulture);
            }
        }
        
        public static string Str_Com_AllDeselect {
            get {
                return ResourceManager.GetString("Str_Com_AllDeselect", resourceCulture);
            }
        }
        
        public static string Str_Com_AllSelect {
            get {
                return ResourceManager.GetString("Str_Com_AllSelect", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Brightness {
            get {
                return ResourceManager.GetString("Str_Com_APF_Brightness", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Color {
            get {
                return ResourceManager.GetString("Str_Com_APF_Color", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Color_Color {
            get {
                return ResourceManager.GetString("Str_Com_APF_Color_Color", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Color_Coolmono {
            get {
                return ResourceManager.GetString("Str_Com_APF_Color_Coolmono", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Color_Mono {
            get {
                return ResourceManager.GetString("Str_Com_APF_Color_Mono", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Color_Sepia1 {
            get {
                return ResourceManager.GetString("Str_Com_APF_Color_Sepia1", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Color_Sepia2 {
            get {
                return ResourceManager.GetString("Str_Com_APF_Color_Sepia2", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Color_Warmmono {
            get {
                return ResourceManager.GetString("Str_Com_APF_Color_Warmmono", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Contrast {
            get {
                return ResourceManager.GetString("Str_Com_APF_Contrast", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Denoising {
            get {
                return ResourceManager.GetString("Str_Com_APF_Denoising", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_DenoisingValue {
            get {
                return ResourceManager.GetString("Str_Com_APF_DenoisingValue", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Saturation {
            get {
                return ResourceManager.GetString("Str_Com_APF_Saturation", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Scene {
            get {
                return ResourceManager.GetString("Str_Com_APF_Scene", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Scene_Backlight {
            get {
                return ResourceManager.GetString("Str_Com_APF_Scene_Backlight", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Scene_Filmphoto {
            get {
                return ResourceManager.GetString("Str_Com_APF_Scene_Filmphoto", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Scene_Flower {
            get {
                return ResourceManager.GetString("Str_Com_APF_Scene_Flower", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Scene_Macro {
            get {
                return ResourceManager.GetString("Str_Com_APF_Scene_Macro", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Scene_Night {
            get {
                return ResourceManager.GetString("Str_Com_APF_Scene_Night", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Scene_None {
            get {
                return ResourceManager.GetString("Str_Com_APF_Scene_None", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Scene_Portrait {
            get {
                return ResourceManager.GetString("Str_Com_APF_Scene_Portrait", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Scene_Redleaves {
            get {
                return ResourceManager.GetString("Str_Com_APF_Scene_Redleaves", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Scene_Scenery {
            get {
                return ResourceManager.GetString("Str_Com_APF_Scene_Scenery", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Scene_Souvenirpicture {
            get {
                return ResourceManager.GetString("Str_Com_APF_Scene_Souvenirpicture", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Scene_Sport {
            get {
                return ResourceManager.GetString("Str_Com_APF_Scene_Sport", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Scene_Standard {
            get {
                return ResourceManager.GetString("Str_Com_APF_Scene_Standard", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Scene_Sunset {
            get {
                return ResourceManager.GetString("Str_Com_APF_Scene_Sunset", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_SceneValue {
            get {
                return ResourceManager.GetString("Str_Com_APF_SceneValue", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Sharpness {
            get {
                return ResourceManager.GetString("Str_Com_APF_Sharpness", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Skin {
            get {
                return ResourceManager.GetString("Str_Com_APF_Skin", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_SkinTreatmentValue {
            get {
                return ResourceManager.GetString("Str_Com_APF_SkinTreatmentValue", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_Slim {
            get {
                return ResourceManager.GetString("Str_Com_APF_Slim", resourceCulture);
            }
        }
        
        public static string Str_Com_APF_SmallFace {
            get {
                return ResourceManager.GetString("Str_Com_APF_SmallFace", resourceCulture);
            }
        }
        
        public static string Str_Com_AutoAttachImages {
            get {
                return ResourceManager.GetString("Str_Com_AutoAttachImages", resourceCulture);
            }
        }
        
        public static string Str_Com_Cancel {
            get {
                return ResourceManager.GetString("Str_Com_Cancel", resourceCulture);
            }
        }
        
        public static string Str_Com_Commit {
            get {
                return ResourceManager.GetString("Str_Com_Commit", resourceCulture);
            }
        }
        
        public static string Str_Com_Commit2 {
            get {
                return ResourceManager.GetString("Str_Com_Commit2", resourceCulture);
            }
        }
        
        public static string Str_Com_Copies {
            get {
                return ResourceManager.GetString("Str_Com_Copies", resourceCulture);
            }
        }
        
        public static string Str_Com_CorrectImage {
            get {
                return ResourceManager.GetString("Str_Com_CorrectImage", resourceCulture);
            }
        }
        
        public static string Str_Com_ExortImage {
            get {
                return ResourceManager.GetString("Str_Com_ExortImage", resourceCulture);
            }
        }
        
        public static string Str_Com_Export {
            get {
                return ResourceManager.GetString("Str_Com_Export", resourceCulture);
            }
        }
        
        public static string Str_Com_Finish {
            get {
                return ResourceManager.GetString("Str_Com_Finish", resourceCulture);
            }
        }
        
        public static string Str_Com_FrameName {
            get {
                return ResourceManager.GetString("Str_Com_FrameName", resourceCulture);
            }
        }
        
        public static string Str_Com_InsertText {
            get {
                return ResourceManager.GetString("Str_Com_InsertText", resourceCulture);
            }
        }
        
        public static string Str_Com_InsertTextWindow {
            get {
                return ResourceManager.GetString("Str_Com_InsertTextWindow", resourceCulture);
            }
        }
        
        public static string Str_Com_NG {
            get {
                return ResourceManager.GetString("Str_Com_NG", resourceCulture);
            }
        }
        
        public static string Str_Com_OK {
            get {
                return ResourceManager.GetString("Str_Com_OK", resourceCulture);
            }
        }
        
        public static string Str_Com_OriginalImage {
            get {
                return ResourceManager.GetString("Str_Com_OriginalImage", resourceCulture);
            }
        }
        
        public static string Str_Com_PaperName {
            get {
                return ResourceManager.GetString("Str_Com_PaperName", resourceCulture);
            }
        }
        
        public static string Str_Com_PaperSize {
            get {
                return ResourceManager.GetString("Str_Com_PaperSize", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_Border {
            get {
                return ResourceManager.GetString("Str_Com_Preset_Border", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_ColorCorrect {
            get {
                return ResourceManager.GetString("Str_Com_Preset_ColorCorrect", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_CorrectName {
            get {
                return ResourceManager.GetString("Str_Com_Preset_CorrectName", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_Index {
            get {
                return ResourceManager.GetString("Str_Com_Preset_Index", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_IndexType {
            get {
                return ResourceManager.GetString("Str_Com_Preset_IndexType", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_Judge {
            get {
                return ResourceManager.GetString("Str_Com_Preset_Judge", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_Media {
            get {
                return ResourceManager.GetString("Str_Com_Preset_Media", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_Name {
            get {
                return ResourceManager.GetString("Str_Com_Preset_Name", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_OrderSheet {
            get {
                return ResourceManager.GetString("Str_Com_Preset_OrderSheet", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_PaperLength {
            get {
                return ResourceManager.GetString("Str_Com_Preset_PaperLength", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_PaperSize {
            get {
                return ResourceManager.GetString("Str_Com_Preset_PaperSize", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_PaperType {
            get {
                return ResourceManager.GetString("Str_Com_Preset_PaperType", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_PaperWidth {
            get {
                return ResourceManager.GetString("Str_Com_Preset_PaperWidth", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_Price_Index {
            get {
                return ResourceManager.GetString("Str_Com_Preset_Price_Index", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_Price_Media {
            get {
                return ResourceManager.GetString("Str_Com_Preset_Price_Media", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_Price_Print {
            get {
                return ResourceManager.GetString("Str_Com_Preset_Price_Print", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_Print {
            get {
                return ResourceManager.GetString("Str_Com_Preset_Print", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_PrintType {
            get {
                return ResourceManager.GetString("Str_Com_Preset_PrintType", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_PrintType_Fast {
            get {
                return ResourceManager.GetString("Str_Com_Preset_PrintType_Fast", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_PrintType_Fine {
            get {
                return ResourceManager.GetString("Str_Com_Preset_PrintType_Fine", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_PrintType_Std {
            get {
                return ResourceManager.GetString("Str_Com_Preset_PrintType_Std", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_PrintWidth {
            get {
                return ResourceManager.GetString("Str_Com_Preset_PrintWidth", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_Priority {
            get {
                return ResourceManager.GetString("Str_Com_Preset_Priority", resourceCulture);
            }
        }
        
        public static string Str_Com_Preset_Trimming {
            get {
                return ResourceManager.GetString("Str_Com_Preset_Trimming", resourceCulture);
            }
        }
        
        public static string Str_Com_ShowRulerGrid {
            get {
                return ResourceManager.GetString("Str_Com_ShowRulerGrid", resourceCulture);
            }
        }
        
        public static string Str_Com_Subtotal {
            get {
                return ResourceManager.GetString("Str_Com_Subtotal", resourceCulture);
            }
        }
        
        public static string Str_Com_TotalPrice {
            get {
                return ResourceManager.GetString("Str_Com_TotalPrice", resourceCulture);
            }
        }
        
        public static string Str_Com_Unit_Num {
            get {
                return ResourceManager.GetString("Str_Com_Unit_Num", resourceCulture);
            }
        }
        
        public static string Str_Com_UnitPrice {
            get {
                return ResourceManager.GetString("Str_Com_UnitPrice", resourceCulture);
            }
        }
        
        public static string Str_Com_Version {
            get {
                return ResourceManager.GetString("Str_Com_Version", resourceCulture);
            }
        }
        
        public static string Str_Edit_Apf {
            get {
                return ResourceManager.GetString("Str_Edit_Apf", resourceCulture);
            }
        }
        
        public static string Str_Edit_Brightness {
            get {
                return ResourceManager.GetString("Str_Edit_Brightness", resourceCulture);
            }
        }
        
        public static string Str_Edit_ChangeFrame {
            get {
                return ResourceManager.GetString("Str_Edit_ChangeFrame", resourceCulture);
            }
        }
        
        public static string Str_Edit_Copy {
            get {
                return ResourceManager.GetString("Str_Edit_Copy", resourceCulture);
            }
        }
        
        public static string Str_Edit_Date {
            get {
                return ResourceManager.GetString("Str_Edit_Date", resourceCulture);
            }
        }
        
        public static string Str_Edit_Edit {
            get {
                return ResourceManager.GetString("Str_Edit_Edit", resourceCulture);
            }
        }
        
        public static string Str_Edit_Monochrome {
            get {
                return ResourceManager.GetString("Str_Edit_Monochrome", resourceCulture);
            }
        }
        
        public static string Str_Env_AddCategory {
            get {
                return ResourceManager.GetString("Str_Env_AddCategory", resourceCulture);
            }
        }
        
        public static string Str_Env_AddFormat {
            get {
                return ResourceManager.GetString("Str_Env_AddFormat", resourceCulture);
            }
        }
        
        public static string Str_Env_AddFrame {
            get {
                return ResourceManager.GetString("Str_Env_AddFrame", resourceCulture);
            }
        }
        
        public static string Str_Env_AddLayout {
            get {
                return ResourceManager.GetString("Str_Env_AddLayout", resourceCulture);
            }
        }
        
        public static string Str_Env_AddMedia {
            get {
                return ResourceManager.GetString("Str_Env_AddMedia", resourceCulture);
            }
        }
        
        public static string Str_Env_AddPaper {
            get {
                return ResourceManager.GetString("Str_Env_AddPaper", resourceCulture);
            }
        }
        
        public static string Str_Env_AdminMode {
            get {
                return ResourceManager.GetString("Str_Env_AdminMode", resourceCulture);
            }
        }
        
        public static string Str_Env_AdminSettings {
            get {
                return ResourceManager.GetString("Str_Env_AdminSettings", resourceCulture);
            }
        }
        
        public static string Str_Env_AssignFrame {
            get {
                return ResourceManager.GetString("Str_Env_AssignFrame", resourceCulture);
            }
        }
        
        public static string Str_Env_AttachPreset {
            get {
                return ResourceManager.GetString("Str_Env_AttachPreset", resourceCulture);
            }
        }
        
        public static string Str_Env_Bottom {
            get {
                return ResourceManager.GetString("Str_Env_Bottom", resourceCulture);
            }
        }
        
        public static string Str_Env_BrowseFolder {
            get {
                return ResourceManager.GetString("Str_Env_BrowseFolder", resourceCulture);
            }
        }
        
        public static string Str_Env_Category {
            get {
                return ResourceManager.GetString("Str_Env_Category", resourceCulture);
            }
        }
        
        public static string Str_Env_CategoryName {
            get {
                return ResourceManager.GetString("Str_Env_CategoryName", resourceCulture);
            }
        }
        
        public static string Str_Env_ClearFrame {
            get {
                return ResourceManager.GetString("Str_Env_ClearFrame", resourceCulture);
            }
        }
        
        public static string Str_Env_DesignFullScreen {
            get {
                return ResourceManager.GetString("Str_Env_DesignFullScreen", resourceCulture);
            }
        }
        
        public static string Str_Env_DesignSettings {
            get {
                return ResourceManager.GetString("Str_Env_DesignSettings", resourceCulture);
            }
        }
        
        public static string Str_Env_DesignSkin {
            get {
                return ResourceManager.GetString("Str_Env_DesignSkin", resourceCulture);
            }
        }
        
        public static string Str_Env_DetachPreset {
            get {
                return ResourceManager.GetString("Str_Env_DetachPreset", resourceCulture);
            }
        }
        
        public static string Str_Env_EyePos {
            get {
                return ResourceManager.GetString("Str_Env_EyePos", resourceCulture);
            }
        }
        
        public static string Str_Env_FacePos {
            get {
                return ResourceManager.GetString("Str_Env_FacePos", resourceCulture);
            }
        }
        
        public static string Str_Env_FaceSize {
            get {
                return ResourceManager.GetString("Str_Env_FaceSize", resourceCulture);
            }
        }
        
        public static string Str_Env_Filter {
            get {
                return ResourceManager.GetString("Str_Env_Filter", resourceCulture);
            }
        }
        
        public static string Str_Env_FontSettings {
            get {
                return ResourceManager.GetString("Str_Env_FontSettings", resourceCulture);
            }
        }
        
        public static string Str_Env_FrameList {
            get {
                return ResourceManager.GetString("Str_Env_FrameList", resourceCulture);
            }
        }
        
        public static string Str_Env_FrameName {
            get {
                return ResourceManager.GetString("Str_Env_FrameName", resourceCulture);
            }
        }
        
        public static string Str_Env_FrameSettings {
            get {
                return ResourceManager.GetString("Str_Env_FrameSettings", resourceCulture);
            }
        }
        
        public static string Str_Env_FrameSize {
            get {
                return ResourceManager.GetString("Str_Env_FrameSize", resourceCulture);
            }
        }
        
        public static string Str_Env_Icon {
            get {
                return ResourceManager.GetString("Str_Env_Icon", resourceCulture);
            }
        }
        
        public static string Str_Env_ImageSettings {
            get {
                return ResourceManager.GetString("Str_Env_ImageSettings", resourceCulture);
            }
        }
        
        public static string Str_Env_IsEnableMedia {
            get {
                return ResourceManager.GetString("Str_Env_IsEnableMedia", resourceCulture);
            }
        }
        
        public static string Str_Env_IsEnablePaper {
            get {
                return ResourceManager.GetString("Str_Env_IsEnablePaper", resourceCulture);
            }
        }
        
        public static string Str_Env_IsEnableService {
            get {
                return ResourceManager.GetString("Str_Env_IsEnableService", resourceCulture);
            }
        }
        
        public static string Str_Env_LayoutJustification {
            get {
                return ResourceManager.GetString("Str_Env_LayoutJustification", resourceCulture);
            }
        }
        
        public static string Str_Env_LayoutName {
            get {
                return ResourceManager.GetString("Str_Env_LayoutName", resourceCulture);
            }
        }
        
        public static string Str_Env_LayoutPieceName {
            get {
                return ResourceManager.GetString("Str_Env_LayoutPieceName", resourceCulture);
            }
        }
        
        public static string Str_Env_Length {
            get {
                return ResourceManager.GetString("Str_Env_Length", resourceCulture);
            }
        }
        
        public static string Str_Env_Load {
            get {
                return ResourceManager.GetString("Str_Env_Load", resourceCulture);
            }
        }
        
        public static string Str_Env_Max {
            get {
                return ResourceManager.GetString("Str_Env_Max", resourceCulture);
            }
        }
        
        public static string Str_Env_Name {
            get {
                return ResourceManager.GetString("Str_Env_Name", resourceCulture);
            }
        }
        
        public static string Str_Env_OrderOutputFolder {
            get {
                return ResourceManager.GetString("Str_Env_OrderOutputFolder", resourceCulture);
            }
        }
        
        public static string Str_Env_OrderSavePeriod {
            get {
                return ResourceManager.GetString("Str_Env_OrderSavePeriod", resourceCulture);
            }
        }
        
        public static string Str_Env_OrderSettings {
            get {
                return ResourceManager.GetString("Str_Env_OrderSettings", resourceCulture);
            }
        }
        
        public static string Str_Env_OutputResolution {
            get {
                return ResourceManager.GetString("Str_Env_OutputResolution", resourceCulture);
            }
        }
        
        public static string Str_Env_PaperLength {
            get {
                return ResourceManager.GetString("Str_Env_PaperLength", resourceCulture);
            }
        }
        
        public static string Str_Env_PaperList {
            get {
                return ResourceManager.GetString("Str_Env_PaperList", resourceCulture);
            }
        }
        
        public static string Str_Env_PaperName {
            get {
                return ResourceManager.GetString("Str_Env_PaperName", resourceCulture);
            }
        }
        
        public static string Str_Env_PaperWidth {
            get {
                return ResourceManager.GetString("Str_Env_PaperWidth", resourceCulture);
            }
        }
        
        public static string Str_Env_Path {
            get {
                return ResourceManager.GetString("Str_Env_Path", resourceCulture);
            }
        }
        
        public static string Str_Env_PieceNum {
            get {
                return ResourceManager.GetString("Str_Env_PieceNum", resourceCulture);
            }
        }
        
        public static string Str_Env_PieceSize {
            get {
                return ResourceManager.GetString("Str_Env_PieceSize", resourceCulture);
            }
        }
        
        public static string Str_Env_PresetName {
            get {
                return ResourceManager.GetString("Str_Env_PresetName", resourceCulture);
            }
        }
        
        public static string Str_Env_PresetSettings {
            get {
                return ResourceManager.GetString("Str_Env_PresetSettings", resourceCulture);
            }
        }
        
        public static string Str_Env_Preview {
            get {
                return ResourceManager.GetString("Str_Env_Preview", resourceCulture);
            }
        }
        
        public static string Str_Env_Price {
            get {
                return ResourceManager.GetString("Str_Env_Price", resourceCulture);
            }
        }
        
        public static string Str_Env_RegistedFontList {
            get {
                return ResourceManager.GetString("Str_Env_RegistedFontList", resourceCulture);
            }
        }
        
        public static string Str_Env_RegisteFont {
            get {
                return ResourceManager.GetString("Str_Env_RegisteFont", resourceCulture);
            }
        }
        
        public static string Str_Env_RemoveCategory {
            get {
                return ResourceManager.GetString("Str_Env_RemoveCategory", resourceCulture);
            }
        }
        
        public static string Str_Env_RemoveFormat {
            get {
                return ResourceManager.GetString("Str_Env_RemoveFormat", resourceCulture);
            }
        }
        
        public static string Str_Env_RemoveFrame {
            get {
                return ResourceManager.GetString("Str_Env_RemoveFrame", resourceCulture);
            }
        }
        
        public static string Str_Env_RemoveLayout {
            get {
                return ResourceManager.GetString("Str_Env_RemoveLayout", resourceCulture);
            }
        }
        
        public static string Str_Env_RemoveMedia {
            get {
                return ResourceManager.GetString("Str_Env_RemoveMedia", resourceCulture);
            }
        }
        
        public static string Str_Env_RemovePaper {
            get {
                return ResourceManager.GetString("Str_Env_RemovePaper", resourceCulture);
            }
        }
        
        public static string Str_Env_SelectedCategory {
            get {
                return ResourceManager.GetString("Str_Env_SelectedCategory", resourceCulture);
            }
        }
        
        public static string Str_Env_ServiceDescript {
            get {
                return ResourceManager.GetString("Str_Env_ServiceDescript", resourceCulture);
            }
        }
        
        public static string Str_Env_ServiceName {
            get {
                return ResourceManager.GetString("Str_Env_ServiceName", resourceCulture);
            }
        }
        
        public static string Str_Env_ShowAdminBtn {
            get {
                return ResourceManager.GetString("Str_Env_ShowAdminBtn", resourceCulture);
            }
        }
        
        public static string Str_Env_ShowAgreement {
            get {
                return ResourceManager.GetString("Str_Env_ShowAgreement", resourceCulture);
            }
        }
        
        public static string Str_Env_ShowConfirmExitDialog {
            get {
                return ResourceManager.GetString("Str_Env_ShowConfirmExitDialog", resourceCulture);
            }
        }
        
        public static string Str_Env_ShowHDDWarn {
            get {
                return ResourceManager.GetString("Str_Env_ShowHDDWarn", resourceCulture);
            }
        }
        
        public static string Str_Env_ShowLowResoWarn {
            get {
                return ResourceManager.GetString("Str_Env_ShowLowResoWarn", resourceCulture);
            }
        }
        
        public static string Str_Env_ShowStartBtn {
            get {
                return ResourceManager.GetString("Str_Env_ShowStartBtn", resourceCulture);
            }
        }
        
        public static string Str_Env_SkinDark {
            get {
                return ResourceManager.GetString("Str_Env_SkinDark", resourceCulture);
            }
        }
        
        public static string Str_Env_SkinLight {
            get {
                return ResourceManager.GetString("Str_Env_SkinLight", resourceCulture);
            }
        }
        
        public static string Str_Env_Sort_FileAscending {
            get {
                return ResourceManager.GetString("Str_Env_Sort_FileAscending", resourceCulture);
            }
        }
        
        public static string Str_Env_Sort_FileDescending {
            get {
                return ResourceManager.GetString("Str_Env_Sort_FileDescending", resourceCulture);
            }
        }
        
        public static string Str_Env_Sort_PhotoDateAscending {
            get {
                return ResourceManager.GetString("Str_Env_Sort_PhotoDateAscending", resourceCulture);
            }
        }
        
        public static string Str_Env_Sort_PhotoDateDescending {
            get {
                return ResourceManager.GetString("Str_Env_Sort_PhotoDateDescending", resourceCulture);
            }
        }
        
        public static string Str_Env_SortMethod {
            get {
                return ResourceManager.GetString("Str_Env_SortMethod", resourceCulture);
            }
        }
        
        public static string Str_Env_SupportLength {
            get {
                return ResourceManager.GetString("Str_Env_SupportLength", resourceCulture);
            }
        }
        
        public static string Str_Env_SupportWidth {
            get {
                return ResourceManager.GetString("Str_Env_SupportWidth", resourceCulture);
            }
        }
        
        public static string Str_Env_Top {
            get {
                return ResourceManager.GetString("Str_Env_Top", resourceCulture);
            }
        }
        
        public static string Str_Env_UnknownCategory {
            get {
                return ResourceManager.GetString("Str_Env_UnknownCategory", resourceCulture);
            }
        }
        
        public static string Str_Env_Update {
            get {
                return ResourceManager.GetString("Str_Env_Update", resourceCulture);
            }
        }
        
        public static string Str_Env_UserFrameString {
            get {
                return ResourceManager.GetString("Str_Env_UserFrameString", resourceCulture);
            }
        }
        
        public static string Str_Env_Width {
            get {
                return ResourceManager.GetString("Str_Env_Width", resourceCulture);
            }
        }
        
        public static string Str_Frame_Borderless {
            get {
                return ResourceManager.GetString("Str_Frame_Borderless", resourceCulture);
            }
        }
        
        public static string Str_Guide_Closing {
            get {
                return ResourceManager.GetString("Str_Guide_Closing", resourceCulture);
            }
        }
        
        public static string Str_Guide_Confirm {
            get {
                return ResourceManager.GetString("Str_Guide_Confirm", resourceCulture);
            }
        }
        
        public static string Str_Guide_EditPhoto {
            get {
                return ResourceManager.GetString("Str_Guide_EditPhoto", resourceCulture);
            }
        }
        
        public static string Str_Guide_EditText {
            get {
                return ResourceManager.GetString("Str_Guide_EditText", resourceCulture);
            }
        }
        
        public static string Str_Guide_Error {
            get {
                return ResourceManager.GetString("Str_Guide_Error", resourceCulture);
            }
        }
        
        public static string Str_Guide_PaperSetting {
            get {
                return ResourceManager.GetString("Str_Guide_PaperSetting", resourceCulture);
            }
        }
        
        public static string Str_Guide_PhotoList {
            get {
                return ResourceManager.GetString("Str_Guide_PhotoList", resourceCulture);
            }
        }
        
        public static string Str_Guide_RegistPhoto {
            get {
                return ResourceManager.GetString("Str_Guide_RegistPhoto", resourceCulture);
            }
        }
        
        public static string Str_Guide_SelectMedia {
            get {
                return ResourceManager.GetString("Str_Guide_SelectMedia", resourceCulture);
            }
        }
        
        public static string Str_Guide_SelectPhoto {
            get {
                return ResourceManager.GetString("Str_Guide_SelectPhoto", resourceCulture);
            }
        }
        
        public static string Str_Guide_SelectService {
            get {
                return ResourceManager.GetString("Str_Guide_SelectService", resourceCulture);
            }
        }
        
        public static string Str_JudgeDialog_Redeye_AutoDetection {
            get {
                return ResourceManager.GetString("Str_JudgeDialog_Redeye_AutoDetection", resourceCulture);
            }
        }
        
        public static string Str_JudgeDialog_Redeye_CorrectionMode {
            get {
                return ResourceManager.GetString("Str_JudgeDialog_Redeye_CorrectionMode", resourceCulture);
            }
        }
        
        public static string Str_JudgeDialog_Redeye_Tooltip {
            get {
                return ResourceManager.GetString("Str_JudgeDialog_Redeye_Tooltip", resourceCulture);
            }
        }
        
        public static string Str_Label_PhotoList {
            get {
                return ResourceManager.GetString("Str_Label_PhotoList", resourceCulture);
            }
        }
        
        public static string Str_Label_SelectCategory {
            get {
                return ResourceManager.GetString("Str_Label_SelectCategory", resourceCulture);
            }
        }
        
        public static string Str_Label_SelectFrame {
            get {
                return ResourceManager.GetString("Str_Label_SelectFrame", resourceCulture);
            }
        }
        
        public static string Str_Label_SelectLayout {
            get {
                return ResourceManager.GetString("Str_Label_SelectLayout", resourceCulture);
            }
        }
        
        public static string Str_Label_SelectPaper {
            get {
                return ResourceManager.GetString("Str_Label_SelectPaper", resourceCulture);
            }
        }
        
        public static string Str_Label_SelectPaperSize {
            get {
                return ResourceManager.GetString("Str_Label_SelectPaperSize", resourceCulture);
            }
        }
        
        public static string Str_Label_SelectPhoto {
            get {
                return ResourceManager.GetString("Str_Label_SelectPhoto", resourceCulture);
            }
        }
        
        public static string Str_Layout_Layoutless {
            get {
                return ResourceManager.GetString("Str_Layout_Layoutless", resourceCulture);
            }
        }
        
        public static string Str_Main_Start {
            get {
                return ResourceManager.GetString("Str_Main_Start", resourceCulture);
            }
        }
        
        public static string Str_Msg_Agreement {
            get {
                return ResourceManager.GetString("Str_Msg_Agreement", resourceCulture);
            }
        }
        
        public static string Str_Msg_AppClose {
            get {
                return ResourceManager.GetString("Str_Msg_AppClose", resourceCulture);
            }
        }
        
        public static string Str_Msg_Confirm {
            get {
                return ResourceManager.GetString("Str_Msg_Confirm", resourceCulture);
            }
        }
        
        public static string Str_Msg_ConfirmApply {
            get {
                return ResourceManager.GetString("Str_Msg_ConfirmApply", resourceCulture);
            }
        }
        
        public static string Str_Msg_Delete {
            get {
                return ResourceManager.GetString("Str_Msg_Delete", resourceCulture);
            }
        }
        
        public static string Str_Msg_DeleteCategory {
            get {
                return ResourceManager.GetString("Str_Msg_DeleteCategory", resourceCulture);
            }
        }
        
        public static string Str_Msg_DeleteFrame {
            get {
                return ResourceManager.GetString("Str_Msg_DeleteFrame", resourceCulture);
            }
        }
        
        public static string Str_Msg_DestroyLayout {
            get {
                return ResourceManager.GetString("Str_Msg_DestroyLayout", resourceCulture);
            }
        }
        
        public static string Str_Msg_GenerateLayout {
            get {
                return ResourceManager.GetString("Str_Msg_GenerateLayout", resourceCulture);
            }
        }
        
        public static string Str_Msg_GenerateLayoutWarn {
            get {
                return ResourceManager.GetString("Str_Msg_GenerateLayoutWarn", resourceCulture);
            }
        }
        
        public static string Str_Msg_HDDWarn {
            get {
                return ResourceManager.GetString("Str_Msg_HDDWarn", resourceCulture);
            }
        }
        
        public static string Str_Msg_InitCorrection {
            get {
                return ResourceManager.GetString("Str_Msg_InitCorrection", resourceCulture);
            }
        }
        
        public static string Str_Msg_InitService {
            get {
                return ResourceManager.GetString("Str_Msg_InitService", resourceCulture);
            }
        }
        
        public static string Str_Msg_Loading {
            get {
                return ResourceManager.GetString("Str_Msg_Loading", resourceCulture);
            }
        }
        
        public static string Str_Msg_LoadPreset {
            get {
                return ResourceManager.GetString("Str_Msg_LoadPreset", resourceCulture);
            }
        }
        
        public static string Str_Msg_MediaEjectWarning {
            get {
                return ResourceManager.GetString("Str_Msg_MediaEjectWarning", resourceCulture);
            }
        }
        
        public static string Str_Msg_PaperChangeWarning {
            get {
                return ResourceManager.GetString("Str_Msg_PaperChangeWarning", resourceCulture);
            }
        }
        
        public static string Str_Msg_RegenerateLayout {
            get {
                return ResourceManager.GetString("Str_Msg_RegenerateLayout", resourceCulture);
            }
        }
        
        public static string Str_Msg_RemoveRegistedFrame {
            get {
                return ResourceManager.GetString("Str_Msg_RemoveRegistedFrame", resourceCulture);
            }
        }
        
        public static string Str_Msg_SaveCorrection {
            get {
                return ResourceManager.GetString("Str_Msg_SaveCorrection", resourceCulture);
            }
        }
        
        public static string Str_Msg_StopService {
            get {
                return ResourceManager.GetString("Str_Msg_StopService", resourceCulture);
            }
        }
        
        public static string Str_Navi_Back {
            get {
                return ResourceManager.GetString("Str_Navi_Back", resourceCulture);
            }
        }
        
        public static string Str_Navi_Confirm {
            get {
                return ResourceManager.GetString("Str_Navi_Confirm", resourceCulture);
            }
        }
        
        public static string Str_Navi_Exit {
            get {
                return ResourceManager.GetString("Str_Navi_Exit", resourceCulture);
            }
        }
        
        public static string Str_Navi_Next {
            get {
                return ResourceManager.GetString("Str_Navi_Next", resourceCulture);
            }
        }
        
        public static string Str_Navi_NextPhoto {
            get {
                return ResourceManager.GetString("Str_Navi_NextPhoto", resourceCulture);
            }
        }
        
        public static string Str_Navi_Order {
            get {
                return ResourceManager.GetString("Str_Navi_Order", resourceCulture);
            }
        }
        
        public static string Str_Navi_PrevPhoto {
            get {
                return ResourceManager.GetString("Str_Navi_PrevPhoto", resourceCulture);
            }
        }
        
        public static string Str_Navi_Reset {
            get {
                return ResourceManager.GetString("Str_Navi_Reset", resourceCulture);
            }
        }
        
        public static string Str_Navi_Top {
            get {
                return ResourceManager.GetString("Str_Navi_Top", resourceCulture);
            }
        }
        
        public static string Str_Preview {
            get {
                return ResourceManager.GetString("Str_Preview", resourceCulture);
            }
        }
        
        public static string Str_Service_Calendar {
            get {
                return ResourceManager.GetString("Str_Service_Calendar", resourceCulture);
            }
        }
        
        public static string Str_Service_CDDVD {
            get {
                return ResourceManager.GetString("Str_Service_CDDVD", resourceCulture);
            }
        }
        
        public static string Str_Service_IDPhoto {
            get {
                return ResourceManager.GetString("Str_Service_IDPhoto", resourceCulture);
            }
        }
        
        public static string Str_Service_IndexPrint {
            get {
                return ResourceManager.GetString("Str_Service_IndexPrint", resourceCulture);
            }
        }
        
        public static string Str_Service_MultiPrint {
            get {
                return ResourceManager.GetString("Str_Service_MultiPrint", resourceCulture);
            }
        }
        
        public static string Str_Service_Photobook {
            get {
                return ResourceManager.GetString("Str_Service_Photobook", resourceCulture);
            }
        }
        
        public static string Str_Service_PhotoPrint {
            get {
                return ResourceManager.GetString("Str_Service_PhotoPrint", resourceCulture);
            }
        }
        
        public static string Str_Tab_CorrAuto {
            get {
                return ResourceManager.GetString("Str_Tab_CorrAuto", resourceCulture);
            }
        }
        
        public static string Str_Tab_CorrEasy {
            get {
                return ResourceManager.GetString("Str_Tab_CorrEasy", resourceCulture);
            }
        }
        
        public static string Str_Tab_CorrPro {
            get {
                return ResourceManager.GetString("Str_Tab_CorrPro", resourceCulture);
            }
        }
        
        public static string Str_Tab_Frame {
            get {
                return ResourceManager.GetString("Str_Tab_Frame", resourceCulture);
            }
        }
        
        public static string Str_Tab_Layout {
            get {
                return ResourceManager.GetString("Str_Tab_Layout", resourceCulture);
            }
        }
        
        public static string Str_Tab_Media {
            get {
                return ResourceManager.GetString("Str_Tab_Media", resourceCulture);
            }
        }
        
        public static string Str_Tab_Paper {
            get {
                return ResourceManager.GetString("Str_Tab_Paper", resourceCulture);
            }
        }
        
        public static string Str_Tab_Service {
            get {
                return ResourceManager.GetString("Str_Tab_Service", resourceCulture);
            }
        }
        
        public static string Str_Tab_System {
            get {
                return ResourceManager.GetString("Str_Tab_System", resourceCulture);
            }
        }
    }
}
