// Stand-in for the prescription-notification client library (PrescriptionHelper): the request is
// POSTed as XML to Setting.EndpointAddress and the XML reply read as the response.
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Xml.Serialization;
using Newtonsoft.Json;
using PrescriptionHelper.Models;

namespace PrescriptionHelper.Models
{
    public class PrescriptionModuleSetting
    {
        public string EndpointAddress { get; set; }
        public int TimeoutInSeconds { get; set; }
    }

    public class PrescriptionModuleRequest
    {
        public PrescriptionModuleSetting Setting { get; set; }
    }

    public class PrescriptionModuleResponse
    {
        public bool Result { get; set; }
        public string ErrorMessage { get; set; }
    }
}

namespace PrescriptionHelper.Models.Extensions
{
    public static class PrescriptionModuleResponseExtensions
    {
        public static string SerializeJson(this PrescriptionModuleResponse response) => JsonConvert.SerializeObject(response);
    }
}

namespace PrescriptionHelper
{
    public class PrescriptionHelperSissWay
    {
        public PrescriptionModuleResponse NotifyPrescription(PrescriptionModuleRequest request)
        {
            try
            {
                var xml = new MemoryStream();
                new XmlSerializer(typeof(PrescriptionModuleRequest)).Serialize(xml, request);
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(request.Setting.TimeoutInSeconds) })
                {
                    HttpResponseMessage reply = client.PostAsync(request.Setting.EndpointAddress,
                        new ByteArrayContent(xml.ToArray()) { Headers = { ContentType = new MediaTypeHeaderValue("text/xml") } }).Result.EnsureSuccessStatusCode();
                    using (var reader = new StringReader(reply.Content.ReadAsStringAsync().Result))
                        return (PrescriptionModuleResponse)new XmlSerializer(typeof(PrescriptionModuleResponse)).Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                return new PrescriptionModuleResponse { Result = false, ErrorMessage = ex.GetBaseException().Message };
            }
        }
    }
}
