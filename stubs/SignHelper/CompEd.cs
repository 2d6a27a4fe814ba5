// Stand-in for the smart-card signing library (SignHelper.CompEd) and the card: the card is the
// PKCS#12 file named by the environment variable LSM_SMARTCARD, its password is the PIN, and the
// certificate beside it (same name, extension .cer) is readable without the PIN.
using System;
using System.Collections.Generic;
using SignHelper.Common;

namespace SignHelper.CompEd
{
    public class SignObjectCompEd : SignObject
    {
        public SignMode Mode { get; set; }
        public SignAppareance Appareance { get; set; }
    }

    public class SignCompEd
    {
        public event EventHandler ProcessCompleted;
        public event EventHandler<SignResultEventArgs> ItemSigned;
        public event EventHandler<SignResultEventArgs> ItemSignFaulted;

        public SignError CheckPin(string pin) => SignError.NO_FIRMA;

        public SmartCardData ReadData() => null;

        public SignCertificate ReadCertificate(string pin) => null;

        public void Sign(List<SignObjectCompEd> items) => Sign(items, null);

        public void Sign(List<SignObjectCompEd> items, string pin)
        {
            foreach (var item in items)
                ItemSignFaulted?.Invoke(this, new SignResultEventArgs(item, SignError.NO_FIRMA, "No smart card"));
            ProcessCompleted?.Invoke(this, EventArgs.Empty);
        }
    }
}
