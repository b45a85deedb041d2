namespace Elvira.LorveRen.PresentationLayer.TopoService.Host {
    /// <summary>
    ///   Een sterk getypeerde resourceklasse voor het opzoeken van gelokaliseerde tekenreeksen, enz.
    /// </summary>
    // Deze klasse is automatisch gegenereerd door de klasse StronglyTypedResourceBuilder
    // door middel van een hulpprogramma zoals ResGen of Visual Studio.
    // Als u een lid wilt toevoegen of verwijderen, bewerk dan het .ResX-bestand en voer ResGen
    // opnieuw uit met de /str-optie, of u kunt uw VS-project opnieuw bouwen.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Retourneert de in de cache opgeslagen ResourceManager-instantie die wordt gebruikt door deze klasse.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Elvira.LorveRen.PresentationLayer.TopoService.Host.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overschrijft de CurrentUICulture-eigenschap van de huidige thread voor alle
        ///   resourcezoekopdrachten met behulp van deze sterk getypeerde resourceklasse.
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
        
        /// <summary>
        ///   Looks up a localized string similar to Toevoegen.
        /// </summary>
        public static string AddButtonLabel {
            get {
                return ResourceManager.GetString("AddButtonLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Annuleren.
        /// </summary>
        public static string CancelButtonLabel {
            get {
                return ResourceManager.GetString("CancelButtonLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kies import bestand....
        /// </summary>
        public static string ChooseMeasurementFileMenuItem {
            get {
                return ResourceManager.GetString("ChooseMeasurementFileMenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuratie paneel.
        /// </summary>
        public static string ControlPanelMenuLabel {
            get {
                return ResourceManager.GetString("ControlPanelMenuLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Host naam.
        /// </summary>
        public static string HostNameLabel {
            get {
                return ResourceManager.GetString("HostNameLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include sub directories.
        /// </summary>
        public static string IncludeSubDirectoriesLabel {
            get {
                return ResourceManager.GetString("IncludeSubDirectoriesLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inloggen.
        /// </summary>
        public static string LoginButton {
            get {
                return ResourceManager.GetString("LoginButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gebruikersnaam of wachtwoord onjuist. Probeer het opnieuw..
        /// </summary>
        public static string LoginFailedMessage {
            get {
                return ResourceManager.GetString("LoginFailedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Importeren van het bestand mislukt..
        /// </summary>
        public static string MeasurementImportFailedMessage {
            get {
                return ResourceManager.GetString("MeasurementImportFailedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Importeren mislukt.
        /// </summary>
        public static string MeasurementImportFailedTitle {
            get {
                return ResourceManager.GetString("MeasurementImportFailedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zojuist is er een nieuwe meting gemaakt. Do you want to sync it to this system..
        /// </summary>
        public static string NewMeasurementMessage {
            get {
                return ResourceManager.GetString("NewMeasurementMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nieuwe meting.
        /// </summary>
        public static string NewMeasurementTitle {
            get {
                return ResourceManager.GetString("NewMeasurementTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to De LorveRen Topoconnect host is al gestart.
        /// </summary>
        public static string ProgramAlreadyRunning {
            get {
                return ResourceManager.GetString("ProgramAlreadyRunning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Verwijderen.
        /// </summary>
        public static string RemoveButtonLabel {
            get {
                return ResourceManager.GetString("RemoveButtonLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Opslaan.
        /// </summary>
        public static string SaveButtonLabel {
            get {
                return ResourceManager.GetString("SaveButtonLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Haal een DNEye scanner meting op.
        /// </summary>
        public static string SelectMeasurementFromDNEyeScannerMenuItem {
            get {
                return ResourceManager.GetString("SelectMeasurementFromDNEyeScannerMenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Haal een DNEye iProfiler meting op.
        /// </summary>
        public static string SelectMeasurementFromIProfilerMenuItem {
            get {
                return ResourceManager.GetString("SelectMeasurementFromIProfilerMenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuratie opgeslagen..
        /// </summary>
        public static string SettingsSavedDialogMessage {
            get {
                return ResourceManager.GetString("SettingsSavedDialogMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuratie paneel.
        /// </summary>
        public static string SettingsSavedDialogTitle {
            get {
                return ResourceManager.GetString("SettingsSavedDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Afsluiten.
        /// </summary>
        public static string ShutdownButton {
            get {
                return ResourceManager.GetString("ShutdownButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Topograaf.
        /// </summary>
        public static string TopographerLabel {
            get {
                return ResourceManager.GetString("TopographerLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LorveRen topographers.
        /// </summary>
        public static string TrayTitle {
            get {
                return ResourceManager.GetString("TrayTitle", resourceCulture);
            }
        }
    }
}
