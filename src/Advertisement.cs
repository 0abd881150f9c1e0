/*
 * Wraps interstitial ads behind one lazily created instance. Each call goes to the GDT instance
 * only while useGDT is set, which the constructor does. Results are handed back through the
 * caller's optional callback.
 */
using System;
using UnityEngine;

public class Advertisement {
	public Advertisement() {
		useGDT = true;
	}

    private Action<bool> requestInterstitialDelegate;

    private Action closeInterstitialDelegate;

	private bool useAdMob;

	private bool useGDT;

	private static Advertisement s_instance;

	/// <summary>
	/// Created on first access and reused afterwards, so every caller sees the same flag settings.
	/// </summary>
	public static Advertisement instance {
		get {
			if (s_instance == null) {
				s_instance = new Advertisement ();
			}
			return s_instance;
		}
	}

    public bool isAdPlayable()
    {
		if (useGDT)
		{
			return GDT.instance.IsInterstialShowable();
		}
		return false;
    }

    public void RequestAd(Action<int> requestAdDelegate = null)
    {
		if (useGDT) {
			// The request's error code is logged, then passed unchanged to the caller's callback
			// if one was given.
			GDT.instance.RequestInterstitial((int errorcode) => {
				Debug.Log("request gdt " + errorcode);
				if (requestAdDelegate != null) {
					requestAdDelegate(errorcode);
				}
			});
		}
    }

    public void ShowAd(Action closeAdDelegate = null)
    {
		// Showability is checked again here, so with no ready interstitial ShowAd does nothing and
		// the close callback is never called.
		if (useGDT && GDT.instance.IsInterstialShowable())
		{
			Debug.Log ("show gdt");
			Umeng.Analytics.Event (GameConsts.UMengEvents.Show_GDT);
			GDT.instance.ShowInterstital(() => {
				if (closeAdDelegate != null) {
					closeAdDelegate();
				}
			}); 
		}
    }

    public void RequestVideo()
    {
    }

    public void ShowVideo()
    {
    }
}
