using UnityEngine;
using Heyzap;

/// <summary>
/// Watches the ad flags that the menus and levels raise: each raised flag shows one ad and is lowered.
/// </summary>
public class WatchDog : MonoBehaviour {
    public static bool _isback, _ispause, _iswin, _isLevelOver, _islose, _isrewardedVid;

	void Update () {
        if (_isback)
        {
            _isback = false;
            HZInterstitialAd.Show();
        }
        if (_ispause)
        {
            _ispause = false;
            HZInterstitialAd.Show();
        }
        if (_iswin)
        {
            _iswin = false;
            HZInterstitialAd.Show();
        }
        if (_isLevelOver)
        {
            _isLevelOver = false;
            HZInterstitialAd.Show();
        }
        if (_islose)
        {
            _islose = false;
            HZInterstitialAd.Show();
        }
        // The rewarded video is the only one that pays out; MiscHandler adds the health.
        if (_isrewardedVid)
        {
            _isrewardedVid = false;
            HZIncentivizedAd.Show();
        }
	}
}
