/*
 * Lists the supported device models that select a device in the service calls and that are parsed
 * case-insensitively from each device's configuration entry.
 */
namespace Elvira.LorveRen.PresentationLayer.TopoService {
    /// <summary>
    /// Names are matched without regard to case when read from config.
    /// </summary>
    public enum TopographerModel {
        /// <summary>
        /// Values count up from zero in declaration order, so inserting a member renumbers every
        /// later one.
        /// </summary>
        CsoPhoenix = 0,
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
        MyopiaExpert700,
        ZeissPms,
        MediWorksDea520
    }
}
