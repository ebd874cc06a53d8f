namespace QUALERIO {
    using System;
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QUALERIO.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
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
        
        public static string Abort {
            get {
                return ResourceManager.GetString("Abort", resourceCulture);
            }
        }
        
        public static string About {
            get {
                return ResourceManager.GetString("About", resourceCulture);
            }
        }
        
        public static string AboutFailed {
            get {
                return ResourceManager.GetString("AboutFailed", resourceCulture);
            }
        }
        
        public static string ActivateLogging_Message {
            get {
                return ResourceManager.GetString("ActivateLogging_Message", resourceCulture);
            }
        }
        
        public static string Analyse {
            get {
                return ResourceManager.GetString("Analyse", resourceCulture);
            }
        }
        
        public static string AnalyseHaveFoundFiles {
            get {
                return ResourceManager.GetString("AnalyseHaveFoundFiles", resourceCulture);
            }
        }
        
        public static string AnalyseHaveNoFoundFiles {
            get {
                return ResourceManager.GetString("AnalyseHaveNoFoundFiles", resourceCulture);
            }
        }
        
        public static string AnalyseInProgress {
            get {
                return ResourceManager.GetString("AnalyseInProgress", resourceCulture);
            }
        }
        
        public static string AnalyseOptionsHasChanged {
            get {
                return ResourceManager.GetString("AnalyseOptionsHasChanged", resourceCulture);
            }
        }
        
        public static string AnalyseReportNotFound {
            get {
                return ResourceManager.GetString("AnalyseReportNotFound", resourceCulture);
            }
        }
        
        public static string AnalyseReportNotFoundCaption {
            get {
                return ResourceManager.GetString("AnalyseReportNotFoundCaption", resourceCulture);
            }
        }
        
        public static string AnalyseWasAborted {
            get {
                return ResourceManager.GetString("AnalyseWasAborted", resourceCulture);
            }
        }
        
        public static string AnalysisDescription {
            get {
                return ResourceManager.GetString("AnalysisDescription", resourceCulture);
            }
        }
        
        public static string AnalysisWasAborted {
            get {
                return ResourceManager.GetString("AnalysisWasAborted", resourceCulture);
            }
        }
        
        public static string ApplyChangesQuestion {
            get {
                return ResourceManager.GetString("ApplyChangesQuestion", resourceCulture);
            }
        }
        
        public static string ApplyChangesQuestionCaption {
            get {
                return ResourceManager.GetString("ApplyChangesQuestionCaption", resourceCulture);
            }
        }
        
        public static string ApplyChangesWithoutDeletionListQuestion {
            get {
                return ResourceManager.GetString("ApplyChangesWithoutDeletionListQuestion", resourceCulture);
            }
        }
        
        public static string ApplyChangesWithoutDeletionListQuestionCaption {
            get {
                return ResourceManager.GetString("ApplyChangesWithoutDeletionListQuestionCaption", resourceCulture);
            }
        }
        
        public static string AreYouSureQuestion {
            get {
                return ResourceManager.GetString("AreYouSureQuestion", resourceCulture);
            }
        }
        
        public static string AreYouSureQuestionCaption {
            get {
                return ResourceManager.GetString("AreYouSureQuestionCaption", resourceCulture);
            }
        }
        
        public static string AtLeastOneOptionHasToBeSet {
            get {
                return ResourceManager.GetString("AtLeastOneOptionHasToBeSet", resourceCulture);
            }
        }
        
        public static string AutomaticCloseToolTipChecked {
            get {
                return ResourceManager.GetString("AutomaticCloseToolTipChecked", resourceCulture);
            }
        }
        
        public static string BootDriveForEraseSelectedWarning {
            get {
                return ResourceManager.GetString("BootDriveForEraseSelectedWarning", resourceCulture);
            }
        }
        
        public static string BootDriveForEraseSelectedWarningCaption {
            get {
                return ResourceManager.GetString("BootDriveForEraseSelectedWarningCaption", resourceCulture);
            }
        }
        
        public static string BuyNowLink {
            get {
                return ResourceManager.GetString("BuyNowLink", resourceCulture);
            }
        }
        
        public static string CancelledByUser {
            get {
                return ResourceManager.GetString("CancelledByUser", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string ConvertSE4Reports {
            get {
                return ResourceManager.GetString("ConvertSE4Reports", resourceCulture);
            }
        }
        
        public static string ConvertSE4ReportsCaption {
            get {
                return ResourceManager.GetString("ConvertSE4ReportsCaption", resourceCulture);
            }
        }
        
        public static string DateFormatForFileName {
            get {
                return ResourceManager.GetString("DateFormatForFileName", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static string DeleteExternalDrives {
            get {
                return ResourceManager.GetString("DeleteExternalDrives", resourceCulture);
            }
        }
        
        public static string DeleteNow {
            get {
                return ResourceManager.GetString("DeleteNow", resourceCulture);
            }
        }
        
        public static string DeleteNowWithArrow {
            get {
                return ResourceManager.GetString("DeleteNowWithArrow", resourceCulture);
            }
        }
        
        public static string DeSelectAllLink {
            get {
                return ResourceManager.GetString("DeSelectAllLink", resourceCulture);
            }
        }
        
        public static string DisabledBecauseAutoSaveReportsDisabled {
            get {
                return ResourceManager.GetString("DisabledBecauseAutoSaveReportsDisabled", resourceCulture);
            }
        }
        
        public static string DiskRecoveryBuyNowLink {
            get {
                return ResourceManager.GetString("DiskRecoveryBuyNowLink", resourceCulture);
            }
        }
        
        public static string DriveSize {
            get {
                return ResourceManager.GetString("DriveSize", resourceCulture);
            }
        }
        
        public static string EndsWithErrors {
            get {
                return ResourceManager.GetString("EndsWithErrors", resourceCulture);
            }
        }
        
        public static string ExecutionAbortQuestion {
            get {
                return ResourceManager.GetString("ExecutionAbortQuestion", resourceCulture);
            }
        }
        
        public static string ExecutionAbortQuestionCaption {
            get {
                return ResourceManager.GetString("ExecutionAbortQuestionCaption", resourceCulture);
            }
        }
        
        public static string File {
            get {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }
        
        public static string FileExtensionMustBeHTML {
            get {
                return ResourceManager.GetString("FileExtensionMustBeHTML", resourceCulture);
            }
        }
        
        public static string FileExtensionMustBeTXT {
            get {
                return ResourceManager.GetString("FileExtensionMustBeTXT", resourceCulture);
            }
        }
        
        public static string FileSystem {
            get {
                return ResourceManager.GetString("FileSystem", resourceCulture);
            }
        }
        
        public static string Finished {
            get {
                return ResourceManager.GetString("Finished", resourceCulture);
            }
        }
        
        public static string Folder {
            get {
                return ResourceManager.GetString("Folder", resourceCulture);
            }
        }
        
        public static string FontIsMissingCaption {
            get {
                return ResourceManager.GetString("FontIsMissingCaption", resourceCulture);
            }
        }
        
        public static string FontIsMissingMessage {
            get {
                return ResourceManager.GetString("FontIsMissingMessage", resourceCulture);
            }
        }
        
        public static string FreeSpaceWipingWarningVista {
            get {
                return ResourceManager.GetString("FreeSpaceWipingWarningVista", resourceCulture);
            }
        }
        
        public static string FreeSpaceWipingWarningVistaCaption {
            get {
                return ResourceManager.GetString("FreeSpaceWipingWarningVistaCaption", resourceCulture);
            }
        }
        
        public static string HTMLFile {
            get {
                return ResourceManager.GetString("HTMLFile", resourceCulture);
            }
        }
        
        public static string Initializing {
            get {
                return ResourceManager.GetString("Initializing", resourceCulture);
            }
        }
        
        public static string LastAnalyseDateTime {
            get {
                return ResourceManager.GetString("LastAnalyseDateTime", resourceCulture);
            }
        }
        
        public static string LastAnalyzeItsMoreThanXDaysLeft {
            get {
                return ResourceManager.GetString("LastAnalyzeItsMoreThanXDaysLeft", resourceCulture);
            }
        }
        
        public static string lblSSDText {
            get {
                return ResourceManager.GetString("lblSSDText", resourceCulture);
            }
        }
        
        public static string ListToDeletedObjects {
            get {
                return ResourceManager.GetString("ListToDeletedObjects", resourceCulture);
            }
        }
        
        public static string LogTabName {
            get {
                return ResourceManager.GetString("LogTabName", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string NoAnalysisHasTakenPlace {
            get {
                return ResourceManager.GetString("NoAnalysisHasTakenPlace", resourceCulture);
            }
        }
        
        public static string NoRegionsWithFileSystemWarning {
            get {
                return ResourceManager.GetString("NoRegionsWithFileSystemWarning", resourceCulture);
            }
        }
        
        public static string Object {
            get {
                return ResourceManager.GetString("Object", resourceCulture);
            }
        }
        
        public static string Objects {
            get {
                return ResourceManager.GetString("Objects", resourceCulture);
            }
        }
        
        public static string ObjectSelected {
            get {
                return ResourceManager.GetString("ObjectSelected", resourceCulture);
            }
        }
        
        public static string ObjectsSelected {
            get {
                return ResourceManager.GetString("ObjectsSelected", resourceCulture);
            }
        }
        
        public static string Of {
            get {
                return ResourceManager.GetString("Of", resourceCulture);
            }
        }
        
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        public static string OnlyAnalyseAdvice {
            get {
                return ResourceManager.GetString("OnlyAnalyseAdvice", resourceCulture);
            }
        }
        
        public static string OnlyAvailibleInRegistreredVersion {
            get {
                return ResourceManager.GetString("OnlyAvailibleInRegistreredVersion", resourceCulture);
            }
        }
        
        public static string PasswordExcluded {
            get {
                return ResourceManager.GetString("PasswordExcluded", resourceCulture);
            }
        }
        
        public static string PasswordExcludedTooltip {
            get {
                return ResourceManager.GetString("PasswordExcludedTooltip", resourceCulture);
            }
        }
        
        public static string PasswordIncluded {
            get {
                return ResourceManager.GetString("PasswordIncluded", resourceCulture);
            }
        }
        
        public static string PasswordIncludedTooltip {
            get {
                return ResourceManager.GetString("PasswordIncludedTooltip", resourceCulture);
            }
        }
        
        public static string PleaseChooseOneOption {
            get {
                return ResourceManager.GetString("PleaseChooseOneOption", resourceCulture);
            }
        }
        
        public static string PleaseDoStartAnalyse {
            get {
                return ResourceManager.GetString("PleaseDoStartAnalyse", resourceCulture);
            }
        }
        
        public static string PleaseEnterAValidFolder {
            get {
                return ResourceManager.GetString("PleaseEnterAValidFolder", resourceCulture);
            }
        }
        
        public static string PleaseProvideAValidPath {
            get {
                return ResourceManager.GetString("PleaseProvideAValidPath", resourceCulture);
            }
        }
        
        public static string ProcessIsRunningWarning {
            get {
                return ResourceManager.GetString("ProcessIsRunningWarning", resourceCulture);
            }
        }
        
        public static string ProcessIsRunningWarningCaption {
            get {
                return ResourceManager.GetString("ProcessIsRunningWarningCaption", resourceCulture);
            }
        }
        
        public static string ProgrammRegistrationOnlyWithAdminRights {
            get {
                return ResourceManager.GetString("ProgrammRegistrationOnlyWithAdminRights", resourceCulture);
            }
        }
        
        public static string ProgrammWillBeExited {
            get {
                return ResourceManager.GetString("ProgrammWillBeExited", resourceCulture);
            }
        }
        
        public static string RegionsWithBootOrSystemExistWarning {
            get {
                return ResourceManager.GetString("RegionsWithBootOrSystemExistWarning", resourceCulture);
            }
        }
        
        public static string ReportCouldnotBeDeleted {
            get {
                return ResourceManager.GetString("ReportCouldnotBeDeleted", resourceCulture);
            }
        }
        
        public static string ReportCouldnotBeSaved {
            get {
                return ResourceManager.GetString("ReportCouldnotBeSaved", resourceCulture);
            }
        }
        
        public static string ReportNotAvailible {
            get {
                return ResourceManager.GetString("ReportNotAvailible", resourceCulture);
            }
        }
        
        public static string ReportWasSaved {
            get {
                return ResourceManager.GetString("ReportWasSaved", resourceCulture);
            }
        }
        
        public static string ReportWithDate {
            get {
                return ResourceManager.GetString("ReportWithDate", resourceCulture);
            }
        }
        
        public static string SafeEraseSinceLastAnalysis {
            get {
                return ResourceManager.GetString("SafeEraseSinceLastAnalysis", resourceCulture);
            }
        }
        
        public static string SaveReport {
            get {
                return ResourceManager.GetString("SaveReport", resourceCulture);
            }
        }
        
        public static string SecureMove {
            get {
                return ResourceManager.GetString("SecureMove", resourceCulture);
            }
        }
        
        public static string SecureMoveWithArrow {
            get {
                return ResourceManager.GetString("SecureMoveWithArrow", resourceCulture);
            }
        }
        
        public static string SelectAllLink {
            get {
                return ResourceManager.GetString("SelectAllLink", resourceCulture);
            }
        }
        
        public static string SelectedPrograms {
            get {
                return ResourceManager.GetString("SelectedPrograms", resourceCulture);
            }
        }
        
        public static string SettingOnlyEnabledForAdmins {
            get {
                return ResourceManager.GetString("SettingOnlyEnabledForAdmins", resourceCulture);
            }
        }
        
        public static string ShowReport {
            get {
                return ResourceManager.GetString("ShowReport", resourceCulture);
            }
        }
        
        public static string ShutdownRequestedByVelmeLio {
            get {
                return ResourceManager.GetString("ShutdownRequestedByVelmeLio", resourceCulture);
            }
        }
        
        public static string SolidEraseSupported {
            get {
                return ResourceManager.GetString("SolidEraseSupported", resourceCulture);
            }
        }
        
        public static string SSDPartitionsCannotBeDeletedWarning {
            get {
                return ResourceManager.GetString("SSDPartitionsCannotBeDeletedWarning", resourceCulture);
            }
        }
        
        public static string StdTotalEraseReportName {
            get {
                return ResourceManager.GetString("StdTotalEraseReportName", resourceCulture);
            }
        }
        
        public static string Successful {
            get {
                return ResourceManager.GetString("Successful", resourceCulture);
            }
        }
        
        public static string SystemRegion {
            get {
                return ResourceManager.GetString("SystemRegion", resourceCulture);
            }
        }
        
        public static string TargetForFileMove {
            get {
                return ResourceManager.GetString("TargetForFileMove", resourceCulture);
            }
        }
        
        public static string Task {
            get {
                return ResourceManager.GetString("Task", resourceCulture);
            }
        }
        
        public static string TextFile {
            get {
                return ResourceManager.GetString("TextFile", resourceCulture);
            }
        }
        
        public static string TheCurrentHardwareAllowXActionsParallel {
            get {
                return ResourceManager.GetString("TheCurrentHardwareAllowXActionsParallel", resourceCulture);
            }
        }
        
        public static string TooManyErrors {
            get {
                return ResourceManager.GetString("TooManyErrors", resourceCulture);
            }
        }
        
        public static string TotalEraseReportWithDate {
            get {
                return ResourceManager.GetString("TotalEraseReportWithDate", resourceCulture);
            }
        }
        
        public static string TotalEraseWarning {
            get {
                return ResourceManager.GetString("TotalEraseWarning", resourceCulture);
            }
        }
        
        public static string TotalEraseWarningCaption {
            get {
                return ResourceManager.GetString("TotalEraseWarningCaption", resourceCulture);
            }
        }
        
        public static string TrailEndProgrammWillBeExited {
            get {
                return ResourceManager.GetString("TrailEndProgrammWillBeExited", resourceCulture);
            }
        }
        
        public static string TrimIsNotSupported {
            get {
                return ResourceManager.GetString("TrimIsNotSupported", resourceCulture);
            }
        }
        
        public static string UIChangeWarning {
            get {
                return ResourceManager.GetString("UIChangeWarning", resourceCulture);
            }
        }
        
        public static string UnerasablePartitionWarning {
            get {
                return ResourceManager.GetString("UnerasablePartitionWarning", resourceCulture);
            }
        }
        
        public static string UpdateFailed {
            get {
                return ResourceManager.GetString("UpdateFailed", resourceCulture);
            }
        }
        
        public static string WarningDriveWillBeDeleted {
            get {
                return ResourceManager.GetString("WarningDriveWillBeDeleted", resourceCulture);
            }
        }
        
        public static string WarningDriveWillBeDeletedCaption {
            get {
                return ResourceManager.GetString("WarningDriveWillBeDeletedCaption", resourceCulture);
            }
        }
        
        public static string WillBeIgnoredOnClean {
            get {
                return ResourceManager.GetString("WillBeIgnoredOnClean", resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
