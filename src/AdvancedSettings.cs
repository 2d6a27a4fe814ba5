/*
 * Holds the TLS protocol choice saved within LocalSettings; left unset, the field is Auto, the
 * enum's zero value.
 */
using System;

namespace LocalServiceManager
{
    [System.Serializable]
    public class AdvancedSettings
    {
        public enum TlsProtocolTypeEnum
        {
            Auto = 0,
            Ssl3 = 0x30,
            Tls = 0xC0,
            Tls11 = 0x300,
            Tls12 = 0xC00,
            Tls13 = 0x3000
        }
        public TlsProtocolTypeEnum TlsProtocolType;

    }
}
