// Stand-in for the in-app ad system's manager (no network): one sits in each scene.
using System;
using UnityEngine;

public class IAS_Manager : MonoBehaviour {
    public static IAS_Manager Instance;

    void Awake() {
        Instance = this;
    }

    public void ResetMainBanners() { Console.WriteLine("banners: reset"); }
}
