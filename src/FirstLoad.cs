/*
 * Runs the startup sequence. Awake locks portrait orientation, hides the game root and shows the
 * loading canvas. Update waits until L.getContry() is no longer -1, then sends the server info
 * request once. After that it steps through the heavy initialization with 0.2 seconds between
 * steps: firstInit, then firstInit2, then showing the game, destroying the loading canvas and
 * enabling the camera. After 1.5 more seconds it shows ads and destroys its own object.
 */
using UnityEngine;

public class FirstLoad : MonoBehaviour {

    public GameObject game;
    public Effect effect;
    public ParameMane parameMane;
    public MainParameMana mainParaMana;
    public EnemyFloorManager enemyFloorMane;
    public GameCamera gameCamera;
    
    public GameObject ads;
    public SarberInfo sarverInfo;
    public GameObject loadCanmpas;
    
	// Use this for initialization
	void Awake () {
        Screen.orientation = ScreenOrientation.Portrait;
		game.SetActive(false);
        loadCanmpas.SetActive(true);
	}


    /// <summary>
    /// The managers' firstInit calls go in this order, and each step runs in a separate frame from
    /// firstInit2.
    /// </summary>
    void firstInit()
    {
        //重いとこだから分ける
        enemyFloorMane.firstInit();
        parameMane.firstInit();
        mainParaMana.firstInit();
    }
    void firstInit2()
    {
        //重いとこだから分ける
        enemyFloorMane.firstInit2();
        effect.firstInit2();
    }
    /// <summary>
    /// 0 means no request has been sent and 2 means it has been sent. The value 1 leads to no
    /// action.
    /// </summary>
    int infoLoaded = 0;
    /// <summary>
    /// The step goes 0 to 1 to 5 to 7, and time is reset to zero at each change.
    /// </summary>
    int mode = 0;
    float time = 0;
    // Update is called once per frame
    void Update()
    {
        if (L.getContry() != -1)
        {
            if (infoLoaded == 0)
            {
                //言語取得クリアクエストをする
                sarverInfo.startFunc(L.getContry(), mainParaMana.getID(), 109);
                // The value jumps straight to 2, so initialization starts on the next frames
                // whatever the request's result.
                infoLoaded = 2;
            }
            else if (infoLoaded == 1)
            {
            }
            else if (infoLoaded == 2)
            {
                time += Time.deltaTime;
                if (mode == 0)
                {
                    if (time >= 0.2f)
                    {
                        firstInit();
                        time = 0;
                        mode = 1;
                    }
                }
                else if (mode == 1)
                {
                    if (time >= 0.2f)
                    {
                        firstInit2();
                        time = 0;
                        mode = 5;
                    }
                }
                else if (mode == 5)
                {
                    if (time >= 0.2f)
                    {
                        game.SetActive(true);
                        time = 0;
                        Destroy(loadCanmpas);
                        mode = 7;
                        gameCamera.enabled = true;
                    }
                }
                else if (mode == 7)
                {
                    if (time >= 1.5f)
                    {
                        time = 0;
                        ads.SetActive(true);
                        // Destroying its own object ends this Update loop for good.
                        Destroy(gameObject);
                    }
                }
            }
		}
	}
}
