/*
 * Fingerprint options: a service address, the fingers to use as finger and hand pairs, and whether
 * this station uses fingerprints at all. A new instance has a local address, no fingers and
 * fingerprints off.
 */
using System;
using System.Collections.Generic;
using System.Web;
using SignHelper.NET4;

namespace LocalServiceManager
{
    [Serializable]
    public class Fingers
    {
        public FingersEnum finger;
        public HandsEnum hand;

        public Fingers()
        {
        }

        /// <summary>
        /// Pairs one finger with its hand.
        /// </summary>
        public Fingers(FingersEnum finger, HandsEnum hand)
        {
            this.finger = finger;
            this.hand = hand;
        }
    }

    [Serializable]
    public class FingerprintSettings
    {
        public string serviceUrl { get; set; }
        public List<Fingers> fingers { get; set; }
        public bool enabledOnStation { get; set; }

        public FingerprintSettings()
        {
            serviceUrl = "http://localhost/BiometricService/FingerMatcher.asmx";
            fingers = new List<Fingers>();
            enabledOnStation = false;
        }
    }
}
