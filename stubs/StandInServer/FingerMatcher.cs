using System.Net;
using System.Text;

namespace StandInServer
{
    /// <summary>Not written yet: answers 501.</summary>
    public class FingerMatcher : IService
    {
        public FingerMatcher(string ownersFolder) { }
        public void Handle(HttpListenerContext context) => Soap.Reply(context, 501, "Not implemented", Encoding.UTF8);
    }
}
