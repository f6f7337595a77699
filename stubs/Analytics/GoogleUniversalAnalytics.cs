// Stand-in for the analytics plug-in's tracker (not the real service, which can't be had): each
// hit's Measurement Protocol payload is built and kept in sent, and logged; nothing goes out.
using System.Collections.Generic;
using UnityEngine;

public class GoogleUniversalAnalytics
{
    public enum HitType
    {
        Screenview,
        Event,
        Social
    }

    public bool analyticsDisabled;

    /// <summary>
    /// The payloads that would have been sent, oldest first.
    /// </summary>
    public List<string> sent = new List<string>();

    private string _hit;

    public void sendEventHit(string category, string action, string label, int value)
    {
        beginHit(HitType.Event);
        Add("ec", category);
        Add("ea", action);
        if (label != null) Add("el", label);
        Add("ev", value);
        sendHit();
    }

    public void sendAppScreenHit(string screen)
    {
        beginHit(HitType.Screenview);
        addScreenName(screen);
        sendHit();
    }

    public void sendSocialHit(string network, string action, string target)
    {
        beginHit(HitType.Social);
        Add("sn", network);
        Add("sa", action);
        Add("st", target);
        sendHit();
    }

    public void beginHit(HitType type)
    {
        _hit = "v=1&t=" + type.ToString().ToLower();
    }

    public void addCustomDimension(int index, string value)
    {
        Add("cd" + index, value);
    }

    public void addCustomMetric(int index, int value)
    {
        Add("cm" + index, value);
    }

    public void addScreenName(string name)
    {
        Add("cd", name);
    }

    /// <summary>
    /// A disabled tracker sends nothing.
    /// </summary>
    public void sendHit()
    {
        if (analyticsDisabled) return;
        sent.Add(_hit);
        Debug.Log("Analytics hit: " + _hit);
    }

    private void Add(string key, object value)
    {
        _hit += "&" + key + "=" + System.Uri.EscapeDataString(value.ToString());
    }
}
