// Stand-in for the analytics plug-in's scene object (not the real service): it makes the tracker,
// and takes it away when it goes, so a scene without it has none.
using UnityEngine;

public class Analytics : MonoBehaviour
{
    public static GoogleUniversalAnalytics gua;

    void Awake()
    {
        gua = new GoogleUniversalAnalytics();
    }

    void OnDestroy()
    {
        gua = null;
    }
}
