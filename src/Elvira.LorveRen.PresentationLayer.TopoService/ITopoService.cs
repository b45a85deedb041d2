/*
 * Contract of the measurement import service, with Initialize, Start and Stop for its lifetime and
 * IDisposable for cleanup. Callers list or import measurements for a chosen device model, manage
 * the login and device settings, and learn about imports, failures, needed confirmations, failed
 * logins and configuration changes through events.
 */
using System;
using System.Collections.Generic;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;

namespace Elvira.LorveRen.PresentationLayer.TopoService {
 /// <summary>
 /// Imports measurements from topographers and reports results and prompts through its events.
 /// </summary>
 public interface ITopoService : IDisposable {

     event EventHandler<MeasurementImportedEventArgs> MeasurementImported;
     event EventHandler<MeasurementImportFailedEventArgs> MeasurementImportFailed;
     event EventHandler<UserConfirmationRequiredEventArgs> UserConfirmationRequired;
     event EventHandler<LoginFailedEventArgs> LoginFailed;
     event EventHandler ConfigurationChanged;

     /// <summary>
     /// Initializes the TopoService.
     /// </summary>
     void Initialize();

     /// <summary>
     /// Starts the TopoService.
     /// </summary>
        void Start();

     /// <summary>
     /// Stops the TopoService.
     /// </summary>
     void Stop();

     /// <summary>
     /// The model chooses which device's reader handles the search.
     /// The model argument selects which device's measurements are listed, and searchCriteria is
     /// passed along as free text.
     /// </summary>
     ICollection<MeasurementInfo> GetAllMeasurements(TopographerModel model, string searchCriteria);
     /// <summary>
     /// The two overloads import either a measurement taken from a listing or one identified only
     /// by a string.
     /// </summary>
     void ImportMeasurement(TopographerModel model, MeasurementInfo selectedMeasurement);
     void ImportMeasurement(TopographerModel model, string selectedMeasurement);
     
     string GetUserName();
     /// <summary>
     /// Success is reported as a bool rather than through the return of new values.
     /// </summary>
     bool ChangeCredentials(string userName, string password);
     /// <summary>
     /// Takes the whole set of device elements to store, of the same element type that
     /// GetTopographers returns.
     /// </summary>
     void SaveConfiguration(IEnumerable<TopographerConfigurationElement> topographers);
     TopographerConfigurationElementCollection GetTopographers();
 }
}
