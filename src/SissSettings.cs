/*
 * Addresses and timeout for two local services, defaulting to loopback addresses and 300 seconds.
 */
using System;

namespace LocalServiceManager
{
  [Serializable]
  public class SissSettings
  {
    public string Url { get; set; }
    public int TimeoutInSeconds { get; set; }
    public string SisswayUrl { get; set; }

    public SissSettings()
    {
      Url = "http://127.0.0.1:8000";
      TimeoutInSeconds = 300;
      SisswayUrl = "http://localhost:8047";
    }
  }
}
