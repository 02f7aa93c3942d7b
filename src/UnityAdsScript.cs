/*
 * Initializes Unity Ads when the platform supports it and shows an ad on request. showFunc only
 * raises a flag, and Update polls each frame until an ad is ready, then shows it once and calls
 * adsMana.dougaHousyu when it ends.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsScript : MonoBehaviour
{
    public AdsMana adsMana;

    private bool show = false;

    void Start()
    {
        if (Advertisement.isSupported)
        {
            // Initialize Unity Ads
            Advertisement.allowPrecache = true;  // 全プラットフォームで有効

            string gameId = "YOUR_UNITY_ADS_GAME_ID";
            Advertisement.Initialize(gameId, false);    // テスト広告も含める場合はtrue
        }
        else
        {
            Debug.Log("Platform not supported");
        }
    }

    public void showFunc()
    {
        show = true;

        Debug.Log("Unity Ads showFunc");

    }

    void Update()
    {
        if (show)
        {
            if (Advertisement.isReady())
            {
                show = false;
                Debug.Log("Unity Ads Start");

                //　呼び出し側は必ずpause=trueしてから
                ShowOptions options = new ShowOptions();
                options.pause = true;
                // The result is ignored, so dougaHousyu runs for finished, skipped and failed
                // shows alike.
                options.resultCallback = (ShowResult result) =>
                {
                    adsMana.dougaHousyu();
                };
                Advertisement.Show(null, options);
            }
        }
    }
}
