// Stand-in for the graphometric signing library (SignHelper.Graphometric) and the signature tablet.
using System;
using System.Collections.Generic;
using SignHelper.Common;

namespace SignHelper.Graphometric
{
    public class SignObjectGraphometric : SignObject { }

    public class SignLayoutInfo
    {
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int Page { get; set; }
    }

    public class SignGraphometric
    {
        public SignGraphometric(bool isTabletPC, int model)
        {
            IsTabletPC = isTabletPC;
            Model = model;
        }

        public bool IsTabletPC { get; }
        public int Model { get; }
        public SignLayoutInfo SignLayout { get; } = new SignLayoutInfo();
        public string SelectedReader { get; set; }

        public event EventHandler ProcessCompleted;
        public event EventHandler<SignResultEventArgs> ItemSigned;
        public event EventHandler<SignResultEventArgs> ItemSignFaulted;

        public List<string> GetManagedCertificates() => new List<string>();

        public void Sign(SignObjectGraphometric signObject)
        {
            ItemSignFaulted?.Invoke(this, new SignResultEventArgs(signObject, SignError.SIGN_ERROR, "No signature tablet"));
            ProcessCompleted?.Invoke(this, EventArgs.Empty);
        }
    }
}
