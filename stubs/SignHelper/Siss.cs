// Stand-in for the SISS/SISSWAY signing client library (SignHelper.Siss, SignHelper.NET4).
using System;
using System.Collections.Generic;
using SignHelper.Common;

namespace SignHelper.Siss
{
    public class SignObjectSiss : SignObject { }

    public abstract class SignSissCommonBase
    {
        public string URL { get; set; }
        public string Appl { get; set; }
        public int TimeoutInSeconds { get; set; }

        public event EventHandler ProcessCompleted;
        public event EventHandler<SignResultEventArgs> ItemSigned;
        public event EventHandler<SignResultEventArgs> ItemSignFaulted;

        public void Sign(List<SignObjectSiss> items)
        {
            foreach (var item in items)
                ItemSignFaulted?.Invoke(this, new SignResultEventArgs(item, SignError.SIGN_ERROR, "Not available"));
            ProcessCompleted?.Invoke(this, EventArgs.Empty);
        }

        protected void OnItemSigned(SignObject item) => ItemSigned?.Invoke(this, new SignResultEventArgs(item));
    }
}

namespace SignHelper.NET4
{
    public class SignGenSiss : SignHelper.Siss.SignSissCommonBase { }

    public class SignSiss : SignHelper.Siss.SignSissCommonBase { }
}
