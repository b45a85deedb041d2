using System;
using System.Collections.Generic;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
namespace Elvira.LorveRen.PresentationLayer.TopoService
{
    /// <summary>
    /// Imports measurements from topographers and reports results and prompts through its events.
    /// </summary>
    public interface ITopoService : IDisposable
    {
        event EventHandler<MeasurementImportedEventArgs> MeasurementImported;
        event EventHandler<MeasurementImportFailedEventArgs> MeasurementImportFailed;
        event EventHandler<UserConfirmationRequiredEventArgs> UserConfirmationRequired;
        event EventHandler<LoginFailedEventArgs> LoginFailed;
        event EventHandler ConfigurationChanged;
        void Initialize();
        void Start();
        void Stop();
        /// <summary>
        /// The model chooses which device's reader handles the search.
        /// </summary>
        ICollection<MeasurementInfo> GetAllMeasurements(TopographerModel model, string searchCriteria);
        void ImportMeasurement(TopographerModel model, MeasurementInfo selectedMeasurement);
        void ImportMeasurement(TopographerModel model, string selectedMeasurement);
        string GetUserName();
        bool ChangeCredentials(string userName, string password);
        void SaveConfiguration(IEnumerable<TopographerConfigurationElement> topographers);
        TopographerConfigurationElementCollection GetTopographers();
    }
    /// <summary>
    /// Names are matched without regard to case when read from config.
    /// </summary>
    public enum TopographerModel
    {
        CsoPhoenix,
        DnEyeScanner,
        Iprofiler,
        KeratronScout,
        MedmontV3,
        MedmontV4,
        Nidek,
        NidekOpdScan3,
        OculusEasyGraph,
        OculusHaagStreit,
        OculusKeratograph,
        OculusPentacam,
        OculusPentacamCSP,
        TomeyRt6000,
        TomeyRt7000,
        TomeyTms4,
        Topcon8100Krp32,
        TopconCa100,
        Visionix,
        ShinNippon,
        TopconImap,
        Ret700,
        Sw6000,
        NidekMagellan,
        MyopiaExpert700
    }
}
