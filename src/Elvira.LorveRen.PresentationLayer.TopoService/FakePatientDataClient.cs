/*
 * Gives PatientData callers a list of five generated measurements instead of data from a service.
 * It does this by hiding the base methods with `new` rather than overriding them, so the
 * replacement bodies run only when the call is made through a FakePatientDataClient reference; a
 * call through a PatientData reference reaches the base methods. The two wrapper overloads put the
 * bare request into a request message, call the message overload and return just the payload.
 */
using Elvira.LorveRen.PresentationLayer.TopoService.iProfiler;
using System;
using System.Collections.Generic;

namespace Elvira.LorveRen.PresentationLayer.TopoService
{
    public class FakePatientDataClient : PatientData
    {
        /// <summary>
        /// Ignores the request. It fills the list with five entries numbered 1 to 5.
        /// </summary>
        public new MeasurementListResponseMessage GetMeasurementsList(MeasurementListRequestMessage requestMessage)
        {
            var response = new MeasurementListResponseMessage
            {
                measurements = new MeasurementListResponse()
            };

            var val = new List<Measurement>();
            // For i = 3 the entry gets Firstname "User 3", Surname "Lastname 3", PatientName "User
            // 3 Lastname 3" and MeasurementId 3. The date is the current time and the GUID is new
            // on every call.
            for (int i = 1; i <= 5; i++)
            {
                var meas = new Measurement
                {
                    Firstname = "User " + i,
                    Surname = "Lastname " + i,
                    DataType = "ToPo",
                    MeasurementDate = DateTime.Now,
                    MeasurementGUID = Guid.NewGuid().ToString(),
                    MeasurementId = i,
                    PatientName = "User " + i + " Lastname " + i,
                    measurementNumber = i,
                    valuesLeft = true,
                    valuesRight = true,
                };
                val.Add(meas);
            }
            // Items is filled only here, so the response carries no measurements until the loop
            // above has finished.
            response.measurements.Items = val.ToArray();
            return response;
        }

        public new MeasurementDataResponseMessage GetPatientMeasurement(MeasurementDataRequestMessage request)
        {
            // Returns a new message with no properties set by this method.
            var responseMessage = new MeasurementDataResponseMessage();
            return responseMessage;
        }

        public new MeasurementDataResponseMessage GetLatestMeasurementData(MeasurementLastestDataMessage request)
        {
            throw new NotImplementedException();
        }

        public new MeasurementListResponseMessage GetLatestMeasurement(MeasurementLastestPatientMessage request)
        {
            throw new NotImplementedException();
        }

        public new string GetErrorMessage(string errorNumber, string languageCode)
        {
            throw new NotImplementedException();
        }

        public new string GetDeviceID()
        {
            throw new NotImplementedException();
        }

        public new string GetSoftwareVersion()
        {
            throw new NotImplementedException();
        }

        public new string GetProtocolVersion()
        {
            throw new NotImplementedException();
        }

        #region Wrapper Service Methods

        /// <summary>
        /// Calls the message overload above because the argument type differs, and returns only its
        /// measurements member.
        /// </summary>
        public new MeasurementListResponse GetMeasurementsList(MeasurementListRequest getMeasurementList)
        {
            var measurementListRequestMessage = new MeasurementListRequestMessage
            {
                GetMeasurementList = getMeasurementList
            };
            return GetMeasurementsList(measurementListRequestMessage).measurements;
        }

        /// <summary>
        /// Takes the same wrap-call-unwrap path as the list wrapper, using the message overload of
        /// GetPatientMeasurement.
        /// </summary>
        public new iProfiler.iProfiler GetPatientMeasurement(MeasurementDataRequest getPatientMeasurement)
        {
            var measurementDataRequestMessage = new MeasurementDataRequestMessage
            {
                GetPatientMeasurement = getPatientMeasurement
            };
            return GetPatientMeasurement(measurementDataRequestMessage).iProfiler;
        }

        #endregion
    }
}
