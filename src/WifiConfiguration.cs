/*
 * Wraps an AndroidJavaObject and exposes five of its fields (SSID, BSSID, networkId, priority,
 * FQDN) through properties and matching Get/Set methods. Nothing is cached on the C# side: every
 * read calls Get and every write calls Set, so each access crosses into Java and sees the object's
 * current value. JavaObject must be assigned before any member is used.
 */
using JetBrains.Annotations;
using UnityEngine;

internal class WifiConfiguration
{
    /// <summary>
    /// Public and writable, so the wrapped object can be swapped at any time; every member reads or
    /// writes whichever object is assigned at that moment.
    /// </summary>
    public AndroidJavaObject JavaObject;

    public string SSID
    {
        // The string keys are Java field names and must match exactly, including case: networkId
        // and priority are lower camel case, while SSID, BSSID and FQDN are upper case.
        set { JavaObject.Set("SSID", value); }
        get { return JavaObject.Get<string>("SSID"); }
    }

    public string BSSID
    {
        set { JavaObject.Set("BSSID", value); }
        get { return JavaObject.Get<string>("BSSID"); }
    }

    public int NetworkId
    {
        set { JavaObject.Set("networkId", value); }
        get { return JavaObject.Get<int>("networkId"); }
    }

    public int Priority
    {
        set { JavaObject.Set("priority", value); }
        get { return JavaObject.Get<int>("priority"); }
    }

    public string FQDN
    {
        set { JavaObject.Set("FQDN", value); }
        get { return JavaObject.Get<string>("FQDN"); }
    }

    /// <summary>
    /// Has the same effect as assigning Priority, since both write the same Java field.
    /// </summary>
    public void SetPriority(int value)
    {
        JavaObject.Set("priority", value);
    }

    public void SetFqdn(string value)
    {
        JavaObject.Set("FQDN", value);
    }

    public string GetSsid()
    {
        return JavaObject.Get<string>("SSID");
    }

    public void SetNetworkId(int value)
    {
        JavaObject.Set("networkId", value);
    }

    public void SetBssid(string value)
    {
        JavaObject.Set("BSSID", value);
    }

    public int GetPriority()
    {
        return JavaObject.Get<int>("priority");
    }

    public string GetFqdn()
    {
        return JavaObject.Get<string>("FQDN");
    }

    public void SetSsid(string value)
    {
        JavaObject.Set("SSID", value);
    }

    public int GetNetworkId()
    {
        return JavaObject.Get<int>("networkId");
    }

    public string GetBssid()
    {
        return JavaObject.Get<string>("BSSID");
    }

    [PublicAPI]
    public override string ToString()
    {
        // Each placeholder reads a property, so formatting makes four separate calls into Java;
        // priority is not included.
        return
            $"Network ID: {NetworkId}, SSID: {SSID}, FQDN: {FQDN}, BSSID: {BSSID}.\n";
    }
}
