/*
 * Client of the web service's measurement import: posts the measurements as JSON with the security
 * token the login answered, and reads back the ids the service gave them.
 */
using System;
using System.Net.Http;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;
using Newtonsoft.Json;

namespace Elvira.LorveRen.Shared.MyElvira.Gateway
{
    public class MyElviraGateway
    {
        private readonly string _serviceUrl;
        private readonly string _userName;
        private readonly string _password;

        public MyElviraGateway(string serviceUrl, string userName, string password)
        {
            _serviceUrl = serviceUrl;
            _userName = userName;
            _password = password;
        }

        /// <summary>
        /// Returns null after passing the reason to onError when the service cannot be reached or
        /// refuses the measurements.
        /// </summary>
        public ImportedTopographicMeasurentsInfoModel ImportTopographicMeasurements(string securityToken, string measurementsJson, Action<string> onError)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    client.BaseAddress = new Uri(_serviceUrl);
                    client.DefaultRequestHeaders.Add("security-token", securityToken);

                    var content = new StringContent(measurementsJson);
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    var response = client.PostAsync("api/topographicmeasurement/import", content).Result;
                    var body = response.Content.ReadAsStringAsync().Result;
                    if (!response.IsSuccessStatusCode)
                    {
                        onError(body);
                        return null;
                    }

                    return JsonConvert.DeserializeObject<ImportedTopographicMeasurentsInfoModel>(body);
                }
            }
            catch (Exception ex)
            {
                onError(ex.ToString());
                return null;
            }
        }
    }
}
