/*
 * Stores Wi-Fi connection details as plain C# auto-properties, adds Java-style Get/Set methods
 * that forward to them, and formats all seven values into one line. Unlike WifiConfiguration,
 * nothing here touches a Java object. Values stay exactly as last assigned, and whoever creates
 * the instance must copy them in.
 */
using JetBrains.Annotations;
using UnityEngine;

/// <summary>
/// Plain holder with no validation. Each Set/Get alias below reads or writes the same
/// auto-property, so pairs like SetLinkSpeed and LinkSpeed are interchangeable.
/// </summary>
internal class WifiInfo
{
    public string BSSID { get; set; }
    public string SSID { get; set; }
    public string MacAddress { get; set; }
    public int LinkSpeed { get; set; }
    /// <summary>
    /// Kept as a raw int with no conversion, so ToString prints it as a plain decimal number rather
    /// than in dotted form.
    /// </summary>
    public int IpAddress { get; set; }
    public int NetworkId { get; set; }
    public int Rssi { get; set; }

    public void SetMacAddress(string value)
    {
        MacAddress = value;
    }

    public void SetLinkSpeed(int value)
    {
        LinkSpeed = value;
    }

    public void SetSsid(string value)
    {
        SSID = value;
    }

    public int GetIpAddress()
    {
        return IpAddress;
    }

    public string GetMacAddress()
    {
        return MacAddress;
    }

    public void SetBssid(string value)
    {
        BSSID = value;
    }

    public string GetSsid()
    {
        return SSID;
    }

    public void SetRssi(int value)
    {
        Rssi = value;
    }

    public void SetNetworkId(int value)
    {
        NetworkId = value;
    }

    public string GetBssid()
    {
        return BSSID;
    }

    public void SetIpAddress(int value)
    {
        IpAddress = value;
    }

    public int GetRssi()
    {
        return Rssi;
    }

    public int GetNetworkId()
    {
        return NetworkId;
    }

    public int GetLinkSpeed()
    {
        return LinkSpeed;
    }

    public override string ToString()
    {
        // "Mbps" is only label text, and LinkSpeed is printed as stored. String.Format writes any
        // null string property as empty text.
        return string.Format(
            "[WifiInfo: BSSID={0}, SSID={1}, MacAddress={2}, LinkSpeed={3} Mbps, IpAddress={4}, NetworkId={5}, Rssi={6}]",
            BSSID, SSID, MacAddress,
            LinkSpeed, IpAddress, NetworkId, Rssi);
    }
}
