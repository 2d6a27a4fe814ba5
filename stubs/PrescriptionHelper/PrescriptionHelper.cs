// Stand-in for the prescription-notification client library (PrescriptionHelper).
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
        public PrescriptionModuleResponse NotifyPrescription(PrescriptionModuleRequest request) =>
            new PrescriptionModuleResponse { Result = false, ErrorMessage = "Not available" };
    }
}
