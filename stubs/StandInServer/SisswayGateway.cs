using System.Net;
using System.Text;

namespace StandInServer
{
    /// <summary>Not written yet: answers 501.</summary>
    public class SisswayGateway : IService
    {

        public void Handle(HttpListenerContext context) => Soap.Reply(context, 501, "Not implemented", Encoding.UTF8);
    }
}
