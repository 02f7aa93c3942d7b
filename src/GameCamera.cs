/*
 * Scrolls the camera vertically by drag from touch finger 0 or the mouse, with momentum, clamped
 * between cameraYMin and bestFloor × 128. Start restores the saved y and randomizes the clouds.
 * Update fades the start animation, applies input, then moves the sky, fog, parallax layers and
 * clouds relative to the new camera y. prevCamY carries the camera y between frames for cloud
 * parallax, and save() writes the y that Start reads back.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCamera : MonoBehaviour {


    /// <summary>
    /// This is the lowest camera y, and the parallax offset dy is measured from it.
    /// </summary>
    private const float cameraYMin = 70;
    /// <summary>
    /// These are viewport points just above the top edge, turned into world points while the camera
    /// sits at y = orthographicSize.
    /// </summary>
    public Vector3 lt, ltd;
    Vector3 topLeftV;


    public GameObject backSora;
    public SpriteRenderer backSoraSR;
    public GameObject fog;
    public GameObject fog2;


    public Transform haikeiYama1;
    public Transform haikeiYama2;
    public Transform haikeiYama3;
    public Transform haikeiMori;



    /// <summary>
    /// These are the layers' starting y values, and Update sets each layer to its start plus a
    /// fraction of dy.
    /// </summary>
    float haikeiYama1FirstY;
    float haikeiYama2FirstY;
    float haikeiYama3FirstY;
    float haikeiMoriFirstY;


    /// <summary>
    /// Clouds are recycled. kumoFirxtX is each cloud's centre x, kumoXtime its sway phase and
    /// kumoMaxX its sway amplitude, and Start overwrites all three.
    /// </summary>
    public Transform[] kumo;
    private SpriteRenderer[] kumoSR;
    public Sprite[] kumoSP;
    public float[] kumoXtime;
    public float[] kumoFirxtX;
    public float[] kumoMaxX;


    public GameObject startAnime;
    public SpriteRenderer startAnimeSP;
    public MyManager myManaC;
    public RectTransform mainUIRT;
    public MainGameUI mainUIC;
    public GameObject optionWindow;
    public Camera gameCamera;

    float fogTimeX;
    float fogTimeY;

    // Use this for initialization
    void Start()
    {
        // Placing the camera at y = orthographicSize puts the view's bottom at world y 0. This
        // makes topLeftV.y equal that size, so adding the camera y later puts the fog at the
        // view's top edge.
        base.transform.position = new Vector3(base.transform.position.x, gameCamera.orthographicSize, base.transform.position.z);
        lt = gameCamera.ViewportToWorldPoint(new Vector3(0, 1.2f));
        ltd = gameCamera.ViewportToWorldPoint(new Vector3(-0.02f, 1.25f));


        topLeftV = gameCamera.ViewportToWorldPoint(new Vector3(0, 0.5f));

        //最後に保存するカメラの位置
        Vector3 pos = base.transform.position;
        // This restores the y written by save(), and the first Update clamps it into range.
        pos.y = ES2Load.LoadFloat(0, "gameCameraPosY");
        base.transform.position = pos;

        //ゲーム開始アニメ
        Vector3 sPos = startAnime.transform.position;
        sPos.x = pos.x - 400;
        sPos.y = pos.y + 800;
        startAnime.transform.position = sPos;


        //霧の位置
        Vector3 fogScale = fog.transform.localScale;
        fog.transform.localScale = fogScale;



        //背景位置
        haikeiYama1FirstY = haikeiYama1.position.y;
        haikeiYama2FirstY = haikeiYama2.position.y;
        haikeiYama3FirstY = haikeiYama3.position.y;
        haikeiMoriFirstY = haikeiMori.position.y;


        // Seeding prevCamY with the restored y makes the first frame's cloud shift zero.
        prevCamY = pos.y;

        int kumoNum = kumo.Length;
        kumoSR = new SpriteRenderer[kumoNum];
        for (int i = 0; i < kumoNum; i++)
        {
            kumoSR[i] = kumo[i].gameObject.GetComponent<SpriteRenderer>();
        }



        kumoXtime = new float[kumoNum];
        kumoFirxtX = new float[kumoNum];
        kumoMaxX = new float[kumoNum];
        for (int i = 0; i < kumoNum; i++)
        {


            int xSign = (Random.Range(0, 1f) < 0.5) ? 1 : -1;
            // Random.Range with ints excludes its upper bound, so clouds start 80 to 259 units
            // left or right of 0.
            kumoFirxtX[i] = Random.Range(80, 260) * xSign;
            kumoXtime[i] = Random.Range(0, 100f);
            kumoMaxX[i] = Random.Range(18f, 34f);
            // Each cloud shows a random one of the cloud sprites.
            kumoSR[i].sprite = kumoSP[Random.Range(0, kumoSP.Length)];

            Vector3 scale = kumo[i].localScale;
            // Both axes get 0.95 to 1.6, then y is reduced by up to 0.3, which makes the cloud
            // flatter.
            scale.x = scale.y = Random.Range(0.95f, 1.6f);
            scale.y -= Random.Range(0.0f, 0.3f);
            kumo[i].localScale = scale;
        }
    }

    //カメラの位置を保存
    public void save()
    {
        ES2.Save(base.transform.position.y, "gameCameraPosY");
    }


    /// <summary>
    /// Unlike Start, this places the animation at absolute y 800. It also makes the sprite opaque
    /// white and starts the reset fade.
    /// </summary>
    public void resetAnime()
    {
        startAnime.gameObject.SetActive(true);
        Vector3 sPos = startAnime.transform.position;
        sPos.x = base.transform.position.x - 400;
        sPos.y = 800;
        startAnime.transform.position = sPos;
        resetAnimeOn = true;
        resetAnimeTime = 0;
        Color tempC = startAnimeSP.color;
        tempC.r = 1;
        tempC.g = 1;
        tempC.b = 1;
        tempC.a = 1;
        startAnimeSP.color = tempC;
    }

    private float backSoraTime = 4;
    float startAnimeTime = 0;
    private bool resetAnimeOn;//こっちは絶対でなく、ゲーム時のみ使用。
    float resetAnimeTime;
    bool startAnimeEnd;
    // Update is called once per frame
    void Update()
    {


        //始まりのアニメ
        if (!startAnimeEnd)
        {
            float deltaTime = Time.deltaTime;
            // deltaTime is capped at 0.04 so a long frame cannot skip most of the fade.
            if (deltaTime > 0.04f)
            {
                deltaTime = 0.04f;
            }


            startAnimeTime += deltaTime;
            if (startAnimeTime > 0.15f)
            {
                Color tempC = startAnimeSP.color;
                // The alpha falls 0.8 per second after 0.15 seconds, so it goes from 1 to 0.05 in
                // about 1.2 seconds.
                tempC.a -= deltaTime * 0.8f;
                startAnimeSP.color = tempC;
                if (tempC.a <= 0.05f)
                {
                    startAnime.gameObject.SetActive(false);
                    startAnimeEnd = true;
                }
            }
        }
        //リセット時のアニメ
        if (resetAnimeOn)
        {

            float deltaTime = Time.deltaTime;
            if (deltaTime > 0.04f)
            {
                deltaTime = 0.04f;
            }


            resetAnimeTime += deltaTime;
            if (resetAnimeTime > 0.6f)
            {
                Color tempC = startAnimeSP.color;
                // The fade speeds up over time. For example, at resetAnimeTime 1.0 and deltaTime
                // 0.016, alpha drops 0.00032 + 0.002 in that frame.
                tempC.a -= Time.deltaTime * 0.02f + resetAnimeTime * 0.002f;
                startAnimeSP.color = tempC;
                if (tempC.a <= 0.05f)
                {
                    startAnime.gameObject.SetActive(false);
                }
            }
        }




        //マウスかスワイプ
        float movePos = 0;
        // This is true only on frames inside a drag that has passed 16 pixels from its start
        // point. After that, firstMousePos.y sits far away, so every later frame of the same drag
        // counts.
        bool bMoveOne = false;
        //ｵﾌﾟｼｮﾝ開いてたら下がタッチした時に判定ないように
        if (!optionWindow.activeInHierarchy)
        {
            foreach (Touch t in Input.touches)
            {
                // Only finger 0 is read, and the loop stops at the first touch with another id.
                if (t.fingerId != 0)
                {
                    break;
                }
                if (t.phase == TouchPhase.Began)
                {
                    Vector3 temp = t.position;
                    // A drag can only start inside the view's height and above the bottom UI
                    // boundary.
                    if (cameraInY(temp) && bottomUIKyoukai(temp))
                    {
                        tTouchOn = true;
                        firstMousePos = tMousePos = temp;
                    }
                }
                else if (tTouchOn)
                {
                    if (t.phase == TouchPhase.Canceled || t.phase == TouchPhase.Ended)
                    {
                        tTouchOn = false;
                    }
                    else
                    {
                        Vector3 curMousePos = t.position;
                        Vector3 v = curMousePos - tMousePos;
                        movePos = v.y;
                        tMousePos = curMousePos;
                        //これ以下カーソルが動いたら一指絶対バグがないように
                        float dragY = firstMousePos.y - curMousePos.y;

                        // Movement within 16 pixels of the start point does not scroll, so a tap
                        // does not move the camera.
                        if (dragY < -16 || dragY > 16)
                        {
                            firstMousePos.y = -1000000000000;
                            bMoveOne = true;
                        }
                    }

                }
            }
            // The mouse is read only when no touches are present, so the two inputs never both
            // feed one frame.
            if (Input.touchCount == 0)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Vector3 temp = Input.mousePosition;
                    if (cameraInY(temp) && bottomUIKyoukai(temp))
                    {
                        tTouchOn = true;
                        firstMousePos = tMousePos = temp;
                    }
                }
                else if (tTouchOn)
                {
                    if (Input.GetMouseButtonUp(0))
                    {
                        tTouchOn = false;
                    }
                    else
                    {
                        Vector3 curMousePos = Input.mousePosition;
                        Vector3 v = curMousePos - tMousePos;
                        movePos = v.y;
                        tMousePos = curMousePos;
                        //これ以下カーソルが動いたら一指絶対バグがないように
                        float dragY = firstMousePos.y - curMousePos.y;
                        if (dragY < -16 || dragY > 16)
                        {
                            firstMousePos.y = -1000000000000;
                            bMoveOne = true;
                        }

                    }
                }

            }
        }

        //移動後にカメラを動かす
        if (bMoveOne)
        {
            Vector3 temp = base.transform.position;
            // The camera moves against the finger, so a 10 pixel drag up lowers y by 10. mPosD
            // keeps that delta for momentum.
            temp.y -= movePos;
            base.transform.position = temp;
            mPosD.y = movePos;
        }
        else
        {
            base.transform.position -= mPosD;
            // Without a drag, the last delta keeps moving the camera and shrinks by 4 × deltaTime
            // of itself each frame, about 6.7% per frame at 60 fps.
            mPosD.y = mPosD.y - (mPosD.y * 4 * Time.deltaTime);
        }
        //一定行数までしかスクロールできないように
        float topY = myManaC.bestFloor * 128;
        if (base.transform.position.y < cameraYMin)
        {
            Vector3 temp = base.transform.position;
            temp.y = cameraYMin;
            base.transform.position = temp;
        }
        else if (base.transform.position.y > topY)
        {
            Vector3 temp = base.transform.position;
            temp.y = topY;
            base.transform.position = temp;
        }

        //背景の位置をカメラに合わせる
        Vector3 temp2 = base.transform.position;
        temp2.z = 0;
        //背景空の追従
        backSora.transform.position = temp2;


        Vector3 temp22 = topLeftV;
        temp22.y += temp2.y;
        temp22.z = 0;
        //背景霧
        fog.transform.position = fog2.transform.position = temp22;

        //背景アニメーション
        Vector3 fScale = fog.transform.localScale;
        fogTimeX += Time.deltaTime * 1.5f;
        fogTimeY += Time.deltaTime * 1.0f;
        // Scale x swings between 1.4 and 1.8 over about 42 seconds, and scale y over about 63
        // seconds.
        fScale.x = 1.7f + Mathf.Cos(fogTimeX * 0.1f) * 0.2f - 0.1f;
        fScale.y = 1.7f + Mathf.Sin(fogTimeY * 0.1f) * 0.2f - 0.1f;
        fog.transform.localScale = fScale;

        Vector3 f2Scale = fScale;
        // fog2 averages both axes and subtracts 0.44. For example, 1.6 and 1.6 give 1.16.
        f2Scale.x = fScale.y * 0.5f + fScale.x * 0.5f - 0.44f;
        f2Scale.y = fScale.x * 0.5f + fScale.y * 0.5f - 0.44f;
        fog2.transform.localScale = f2Scale;

        //背景山の追従
        temp22 = base.transform.position;
        // dy is the height above the lowest camera position. Below 900, each layer follows a
        // different fraction of it: at dy 500, yama1 rises 190 and the forest 45. At 900 or more,
        // the layers stay where they last were.
        float dy = temp22.y - cameraYMin;
        if (dy < 900)
        {

            Vector3 yama1Pos = haikeiYama1.position;
            yama1Pos.y = haikeiYama1FirstY + dy * 0.38f;
            haikeiYama1.position = yama1Pos;
            Vector3 yama2Pos = haikeiYama2.position;
            yama2Pos.y = haikeiYama2FirstY + dy * 0.30f;
            haikeiYama2.position = yama2Pos;
            Vector3 yama3Pos = haikeiYama3.position;
            yama3Pos.y = haikeiYama3FirstY + dy * 0.24f;
            haikeiYama3.position = yama3Pos;

            Vector3 moriPos = haikeiMori.position;
            moriPos.y = haikeiMoriFirstY + dy * 0.09f;
            haikeiMori.position = moriPos;
        }


        //背景空の色
        backSoraTime += Time.deltaTime;
        // The sky colour updates once per second. s is 1 - dy/100000 with a floor of 0.3, so dy
        // 50000 gives red 0.5 and green 0.75, with blue and alpha kept.
        if (backSoraTime > 1.0f)
        {
            backSoraTime = 0;
            Color temp = backSoraSR.color;
            float s = 1 - dy / 100000;
            if (s < 0.3f)
            {
                s = 0.3f;
            }
            temp.r = s;
            temp.g = s * 0.5f + 0.5f;

            backSoraSR.color = temp;
        }


        //雲の幅
        float camY = base.transform.position.y;
        int kumoNum = kumo.Length;
        for (int i = 0; i < kumoNum; i++)
        {
            Vector3 temp = kumo[i].position;
            // A cloud more than 920 units from the camera y respawns 700 to 899 units above or
            // below it, at an x of 100 to 299 on either side.
            if (temp.y < camY - 920 || temp.y > camY + 920)
            {
                int ySign = (Random.Range(0, 1f) < 0.5) ? 1 : -1;
                int xSign = (Random.Range(0, 1f) < 0.5) ? 1 : -1;

                kumoFirxtX[i] = temp.x = Random.Range(100, 300) * xSign;
                kumoXtime[i] = Random.Range(0, 100f);
                kumoMaxX[i] = Random.Range(18f, 34f);
                temp.y = camY + Random.Range(700, 900) * ySign;
                kumoSR[i].sprite = kumoSP[Random.Range(0, kumoSP.Length)];

                Vector3 scale = kumo[i].localScale;
                scale.x = scale.y = Random.Range(0.95f, 1.6f);
                scale.y -= Random.Range(0.0f, 0.3f);
                kumo[i].localScale = scale;
            }

            //高いほど小さく
            float heightScale = 1.5f - temp.y / 5000;
            if (heightScale < 1)
            {
                heightScale = 1;
            }

            float cameraDY = prevCamY - camY;

            // x sways on a sine around the cloud's centre, and the phase advances 0.3 per second,
            // which gives a period of about 21 seconds.
            temp.x = kumoFirxtX[i] + Mathf.Sin(kumoXtime[i]) * kumoMaxX[i];

            // Each cloud shifts against the camera move by a share that drops 0.02 per index,
            // starting at 0.5 for cloud 0, so clouds scroll at different speeds.
            temp.y -= cameraDY * (0.5f - i * 0.02f) * heightScale;
            kumo[i].position = temp;
            kumoXtime[i] += Time.deltaTime * 0.3f;
        }

        prevCamY = camY;//カメラのY座標
    }

    /// <summary>
    /// Returns true when the point is above the bottom UI boundary or mainList is inactive. z = 10
    /// gives ScreenToWorldPoint its depth. With sizeDelta.y 1200, the scale is 1 and the boundary
    /// is 384 units above the view's bottom. With 2400, the scale is 0.43 and the boundary is about
    /// 165 units up.
    /// </summary>
    private bool bottomUIKyoukai(Vector3 mPos)
    {
        mPos.z = 10;
        mPos = gameCamera.ScreenToWorldPoint(mPos);
        float scale = 1200.0f / mainUIRT.sizeDelta.y;
        scale = (scale * 1.14f) - 0.14f;     //解像度が大きいほど小さくなる
        float kyoukaiY = 384.0f * scale + gameCamera.ViewportToWorldPoint(Vector3.zero).y;
        if (kyoukaiY < mPos.y || !mainUIC.mainList.activeInHierarchy)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// The point goes from screen to world and back to viewport, and it passes when its viewport y
    /// is between 0 and 1.
    /// </summary>
    private bool cameraInY(Vector3 mPos)
    {
        mPos = gameCamera.ScreenToWorldPoint(mPos);
        mPos = gameCamera.WorldToViewportPoint(mPos);
        if (mPos.y < 0 || mPos.y > 1)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Drag state: tTouchOn marks an active drag, tMousePos holds the last frame's point,
    /// firstMousePos the start point, mPosD the momentum, and prevCamY the last frame's camera y.
    /// </summary>
    bool tTouchOn = false;
    Vector3 tMousePos;
    Vector3 firstMousePos;
    Vector3 mPosD = new Vector3();
    float prevCamY;
}
