/*
 * Drives one player-side unit that walks along stacked floors, climbs a stair at each floor's edge
 * to reach the next floor, and trades damage with enemies it touches. setData prepares a reused,
 * inactive object. After that, Update runs walking, climbing, dying, sprite animation and a stuck
 * check on a throttled timer. FixedUpdate pulls the unit down onto its current floor and decays
 * the knockback vector VecD. Enemy contact in OnTriggerEnter2D leads to DamageOn or
 * DamageEnemyDead, which add knockback and may start death; deleteObj reports the unit to the
 * MainGame's unit manager and deactivates it.
 */
using UnityEngine;

public class My : MonoBehaviour {

     EnemyFloorManager enemyFloorMana ;
    public bool on;

     Sprite[] heroGra;
    private Camera gameCamera;
	public int myID;

	public float speed;
	float tempSpeed;
	public double hp;
	public double atk;
	public float nockBack;
    public bool dead ; // true死亡開始

    float deadTime;
    public bool kaidan;

     Effect effectC;
    MyManager myManaC;

    public int currentFloorNum;
     GameObject currentFloor;
     Vector3 currentFloorPos;
    GameObject nextFloor;
   /// <summary>
   /// Static, so every instance shares one MainGame found by the object name "Main"; the first
   /// Awake that runs does the lookup.
   /// </summary>
   private static  MainGame mainC = null;




    
     /// <summary>
     /// Viewport margins for isOutOfScreen: a unit counts as off screen once its viewport y is at
     /// or below -0.1 or at or above 1.1, that is 10% past the bottom or top edge.
     /// </summary>
     float negativeMargin = -0.1f;
     float positiveMargin = 1.1f;


       void   Awake()
    {
        if(mainC == null) mainC = GameObject.Find("Main").GetComponent<MainGame>();
       
       enemyFloorMana =  mainC.enemyFloorMana;
         effectC =  mainC.effectC;
        myManaC = mainC.myMana;
        gameCamera = mainC.gameCamera;

    }


    /// <summary>
    /// Resets every piece of per-life state so a deactivated object can be reused. dowahu forces
    /// the hero2 sprites and id -2, id -1 selects the hero sprites, and any other id picks soldier
    /// sprites. The sprite array is indexed up to 9 by animeUpd.
    /// </summary>
    public void setData(Vector3 pos, int currentFloorNum, dataMyPrame param, bool dowahu = false)
	{
	

		gameObject.SetActive (true);
        on = true;

		transform.position = pos;
		this.currentFloorNum = currentFloorNum;
       currentFloor =    enemyFloorMana.getFloor(currentFloorNum);
        currentFloorPos = currentFloor.transform.position;
        nextFloor = enemyFloorMana.getFloor(currentFloorNum + 1);

		int id = param.id;
        if (dowahu)
        {
            heroGra = mainC.heroGraMane.hero2;
            id = -2;
        }
        else if (id == -1)
        {
            heroGra = mainC.heroGraMane.hero;
        }
        else
        {
            heroGra = mainC.heroGraMane.getSoldier(id);
        }
        // 身体
       spriteRenderer.sprite = heroGra[0];


       


		muki = 1;
		// Odd floors walk toward +x and even floors toward -x; the x scale is always set to the
		// opposite sign of muki.
		if(currentFloorNum%2 == 0) muki =-1;

		// 反転
		Vector3 temp = transform.localScale;
		temp.x =   1 * -muki;
		temp.y =1;
		transform.localScale = temp;

		myID = id;

		// Example: param.speed 100 gives tempSpeed 140, and with dowahu 140 * 0.9 + 150 = 276.
		tempSpeed = param.speed*1.4f;

         if (dowahu)
         {
             tempSpeed *= 0.9f;
             tempSpeed += 150;
         }


		setSpeed ();

	    hp = param.hp;
		atk = param.atk;
		nockBack = 1;

		// Chained assignment clears the fall timer and both knockback components, so FixedUpdate
		// starts from rest.
		jmpTime =VecD.x = VecD.y = 0;

		deadColorUpdTime = 0;
		updateTime = 0;

		dead = false;
		spriteRenderer.color = Color.white;
        kaidan = false;

		deadTime = 0;



        spriteROn = spriteRenderer.enabled = true ;

      
        skillDopingSpeedBairitu = 1;
        skillDoping = false;

        animeTime = 0;
        animeMode = 0;
        

	}


    // スキル　狂戦士
   public  void berserker()
    {

        tempSpeed *= 1.5f;
        setSpeed();

        atk *= 5  * myManaC.item7BaersakaNouryoku;
        hp *= 3  * myManaC.item7BaersakaNouryoku;

        Vector3 temp = transform.localScale;
        temp.x *= 1.5f;
        temp.y *= 1.5f;
        transform.localScale = temp;

        Color color = spriteRenderer.color;
        color.b = color.g = 0.4f;

        spriteRenderer.color = color;

    }


  /// <summary>
  /// Units on floors below activeFloorMin move 2.8 times faster with no cap, while active floors
  /// cap speed at 600. Example: tempSpeed 140 with multiplier 1 gives 392 below the border or 140
  /// above it; tempSpeed 500 with multiplier 1.5 gives 750, capped to 600.
  /// </summary>
  private void setSpeed()
    {

        // border up
        if (currentFloorNum < enemyFloorMana.activeFloorMin)
        {
            notActiveFloor = true;
            speed = tempSpeed * 2.8f * skillDopingSpeedBairitu;
        }
        else
        {
           
            speed = tempSpeed * skillDopingSpeedBairitu;

            if (speed > 600) speed = 600;
            notActiveFloor = false;
        }
        
    }


	/// <summary>
	/// Mode 3 is death, set by animeDead.
	/// </summary>
	int animeMode = 0 ; // 0 left  1 up  2 kaitan back 
	float animeTime = 0;
    bool skillDoping = false;
    float skillDopingTime = 0;
    int skillDopingMode = 0;
    float skillDopingSpeedBairitu = 1;

    public SpriteRenderer spriteRenderer;

	void animeLeft()
	{
		animeMode = 0;
		
	}
	void animeUp()
	{
		animeMode = 1;
		
	}

	void animeBack()
	{
		animeMode = 2;
		
	}

void animeDead()
	{
		animeMode = 3;
		
	}


    float jmpTime = 0;
	float deadColorUpdTime = 0;
	float updateTime = 0;
    int nowAnime = -1;

	 
	/// <summary>
	/// Frame index is a mode base (0, 3, 6 or 9) plus the whole part of animeTime mod 3. Example:
	/// animeTime 4.2 in climb mode gives 3 + 4 % 3 = 4. animeTime grows 3.5 per second, so each
	/// walk frame lasts about 0.29 s.
	/// </summary>
	void animeUpd(float delate){


		int anime = 0;

		if(animeMode == 0) // 歩く
		{
			anime = (int)animeTime % 3;
			
		}
		else  if(animeMode  == 1) // 登る
		{
			anime = 3 + (int)animeTime % 3;
		}
		else  if(animeMode  == 2) // 戻る
		{
			anime = 6 + (int)animeTime % 3;
		}else  if(animeMode  == 3) // 死亡
		{
			anime = 9 ;
		}

         // The sprite is swapped only while visible and only when the frame index changes.
         if (spriteROn && nowAnime != anime) 
        {
            spriteRenderer.sprite = heroGra[anime];
            nowAnime = anime;
        }

        animeTime += delate * 3.5f;


    }

    public BoxCollider2D circleCollider2D ;

    // 階段登り
    void kaidanOn()
    {


        kaidan = true;
        circleCollider2D.enabled = false;
        animeUp();

        // 炎を出す
        enemyFloorMana.myKaidanOn(currentFloorNum);

        item6KaitanSpeed = myManaC.item6KaitanSpeed;
    }


    bool notActiveFloor;
    Vector3 VecD;

    float item6KaitanSpeed =1;
    /// <summary>
    /// Called after the unit passes the next floor's height. It moves the floor references up one
    /// and recomputes speed, since the active-floor border may now apply. It then reverses
    /// direction and mirrors the scale.
    /// </summary>
    void kaidanOff_nextKaidan()
    {


        currentFloorNum++;
        currentFloor = enemyFloorMana.getFloor(currentFloorNum);
        currentFloorPos = currentFloor.transform.position;
        nextFloor = enemyFloorMana.getFloor(currentFloorNum + 1);


        setSpeed();


        // 反転
        muki *= -1;


        Vector3 temp = transform.localScale;
        temp.x *= -1;
        transform.localScale = temp;

        animeLeft();

        kaidan = false;
        if (notActiveFloor)
        {

            // Below the border the unit gets a small hop: Random.Range with ints excludes the max,
            // so VecD.y is 50 to 99 and the lift is 8 to 17 units. FixedUpdate then drops it back
            // to the floor.
            VecD.y = 50 + Random.Range(0, 50);
            Vector3 pos = transform.position;
            pos.y += 8 + Random.Range(0, 10);
            transform.position = pos;
        }
        else
        {
            jmpTime = VecD.y = VecD.x = 0;

            // The collider comes back only for units faster than 160; slower ones stay
            // non-colliding until something else enables it.
            if (speed > 160)
            {
                circleCollider2D.enabled = true;
            }

        }

        


    }

	// hp 0 まずは 吹き飛ぶ
     public void DamageOn(double damage){

        Vector3 pos = transform.position;
		pos.y += 20;
        pos.x += -muki * 10;

        if (spriteROn)
        effectC.OnDamegeText (damage,pos,1);
		hp -= damage;
        
        pos = transform.position;

        if(hp <= 0) {
			dead = true;
            circleCollider2D.enabled = false;
            VecD.x += (45 + Random.Range(0f, 30)) * -muki;
            VecD.y += 160;
			animeDead();
		}else{
            circleCollider2D.enabled = false;
            VecD.x += (140 + Random.Range(0f, 100)) * -muki;
            VecD.y += 180 + Random.Range(0f, 10);
            animeBack();

        }
		

	}


    // 敵を殺した後
    public void DamageEnemyDead(double damage)
    {

        Vector3 pos = transform.position;
        pos.y += 40;
        pos.x += -muki * 20;

        if (spriteROn)
        effectC.OnDamegeText(damage, pos, 1);
        hp -= damage;

        pos = transform.position;

        if (hp <= 0)
        {
            dead = true;
            circleCollider2D.enabled = false;
            VecD.x += 50 * -muki;
            VecD.y += 160;
            animeDead();
        }
        else
        {
            circleCollider2D.enabled = false;
            // A lighter recoil against the facing direction than the knockback in DamageOn.
            VecD.x += 90 * -muki;
            VecD.y += 100;
        }


    }

    /// <summary>
    /// Reports the unit to the unit manager before deactivating it, so the object can be handed out
    /// again through setData.
    /// </summary>
    void deleteObj()
    {

        mainC.myMana.deadMy(myID, this);
        on = false;
        gameObject.SetActive(false);

    }

    float parentTiem = 0;
    Vector3 parentPos;
    bool spriteROn = true;
    /// <summary>
    /// Only the vertical viewport position is checked; a unit beyond the left or right screen edge
    /// still counts as on screen.
    /// </summary>
    bool isOutOfScreen()
    {
        Vector3 pos = gameCamera.WorldToViewportPoint(transform.position);
        if (pos.y <= negativeMargin || pos.y >= positiveMargin)
        {
            return true;
        }

        return false;
    }






    // colllider 切る
    public void colliderOff()
    {
        // Both toggles act only when the fall timer plus vertical knockback is zero, so they leave
        // an airborne or knocked-up unit's collider alone.
        if(jmpTime + VecD.y  == 0)
            circleCollider2D.enabled = false;
    }
    public void colliderOn()
    {
        if (jmpTime + VecD.y == 0)
            circleCollider2D.enabled = true;
    }
    /// <summary>
    /// Recomputes speed with the new multiplier and sets red to 0.7; Update then flickers red
    /// between 0.9 and 0.7 every 0.3 s while doping lasts.
    /// </summary>
    public void skillDopingOn(float skillDopingSpeedBairitu)
    {
        this.skillDopingSpeedBairitu = skillDopingSpeedBairitu;
        skillDoping = true;
        skillDopingTime = skillDopingMode = 0;
        setSpeed();
        Color temp = spriteRenderer.color;
        temp.r = 0.7f;

        spriteRenderer.color = temp;
    }
    public void skillDopingOff()
    {
        skillDopingSpeedBairitu = 1;
        skillDoping = false;
        setSpeed();
        Color temp = spriteRenderer.color;
        temp.r = 1f;

        spriteRenderer.color = temp;
    }
    // Update is called once per frame
    void Update () {


      
        updateTime += Time.deltaTime;


        // All logic runs only after more than 0.03 s (visible) or 0.13 s (off screen) have
        // accumulated. Movement uses that whole accumulated time as its step, and updateTime is
        // reset at the end of the block.
        if (updateTime > (spriteROn ? 0.03f : 0.13f))
        {



            #region dead
            // hpない死亡
            if (dead)
            {

                Vector3 pos = transform.position;

                // A dying unit sinks only once it is at or below floor level; while higher,
                // FixedUpdate keeps dropping it. Re-clamping each tick makes the sink an offset
                // from the floor rather than a running total.
                if (pos.y < currentFloorPos.y) pos.y = currentFloorPos.y;



                 if (pos.y == currentFloorPos.y)
                {


                    deadTime += updateTime;
                    pos.y -= deadTime * 10.5f;
                    transform.position = pos;
                    deadColorUpdTime += updateTime;
                    if (deadColorUpdTime > 0.08f)
                    {
                        deadColorUpdTime = 0;

                       SpriteRenderer sr = spriteRenderer;

                        Color temp = sr.color;

                        // Example: at deadTime 0.35 the unit is 3.675 below the floor, its colour
                        // is about 0.42 and its y scale is 0.75. At 0.7 it is removed with y scale
                        // 0.5.
                        temp.r = temp.g = temp.b = 1 - deadTime / 0.6f;


                        sr.color = temp;
                    }
                    Vector3 temp2 = transform.localScale;

                    temp2.y =  1-  deadTime / 1.4f;

                    transform.localScale = temp2;


                    if (deadTime >= 0.7f)
                        deleteObj();



                }



            }
            #endregion

            else if (kaidan)
            {

                Vector3 pos = transform.position;

                // On active floors climbing runs at 0.6 times speed times the item factor; below
                // the border it uses full speed.
                if (!notActiveFloor)
                {
                    pos.y += speed * updateTime * 0.6f * item6KaitanSpeed;

                }
                else
                {
                    pos.y += speed * updateTime;
                }

                transform.position = pos;

              


                if (nextFloor.transform.position.y < pos.y)
                {

                    // Placing the unit 2 above the new floor leaves FixedUpdate to drop it onto
                    // that floor, where landing can re-enable the collider.
                    pos.y = nextFloor.transform.position.y + 2  ;
                    transform.position = pos;
                    kaidanOff_nextKaidan();
                }




            }

            else
            {
                if (jmpTime == 0)
                {
                    Vector3 pos = transform.position;

                     // Walking pauses while any sideways knockback remains.
                     if (VecD.x == 0)
                     pos.x += muki * speed * updateTime;




                    if ((129 < pos.x && muki == 1) || (-129 > pos.x && muki == -1))
                    {
                        // Crossing x 129 toward the facing side starts a climb at x 128 * muki,
                        // for example 128 or -128.
                        pos.x = 129 * muki  - muki * 1;
                        kaidanOn();

                    }


                    transform.position = pos;

                }

                // dmageでとんだ i
                else if (notActiveFloor)
                {

                    Vector3 pos = transform.position;
                    pos.x += muki  * speed * updateTime;




                    if ( (129  < pos.x && muki == 1) || (-129  > pos.x && muki == -1))
                    {
                        pos.x = 129 * muki - muki * 1;
                        kaidanOn();

                    }


                    transform.position = pos;

                }

            }


            // skill doping 
            if (spriteROn)
            {
                if (skillDoping)
                {
                    skillDopingTime += updateTime;
                    if (skillDopingTime > 0.3f)
                    {

                        skillDopingTime = 0;

                        if (skillDopingMode == 0)
                        {
                            Color temp = spriteRenderer.color;

                            temp.r = 0.9f;

                            spriteRenderer.color = temp;
                            skillDopingMode = 1;
                        }
                        else
                        {
                            Color temp = spriteRenderer.color;

                            temp.r = 0.7f;

                            spriteRenderer.color = temp;
                            skillDopingMode = 0;
                        }

                    }

                }
            }
            // 表示off 
            bool isout = isOutOfScreen();
           
            // Renderer and flag change together only when visibility actually changes.
            if (spriteROn && isout || !spriteROn && !isout)
            {
                spriteROn = spriteRenderer.enabled = !isout;
            }

            animeUpd(updateTime);


            // Roughly every 2 s the position is compared with the last sample. A unit that has not
            // moved at all is marked dead and removed at once, without the sinking sequence.
            parentTiem += updateTime;
            if (parentTiem > 2)
            {

                if (transform.position != parentPos)
                {
                    parentPos = transform.position;
                }
                else
                {
                    dead = true;
                    circleCollider2D.enabled = false;
                    deleteObj();
                }
                parentTiem = 0;

            }



            updateTime = 0;

           

        }// update timer


    }

    /// <summary>
    /// Skipped during climbs so gravity and knockback cannot pull a climbing unit off the stair.
    /// </summary>
    void FixedUpdate()
    {

        // 階段登るとき　計算切り
        if (kaidan) return;

        Vector3 pos = transform.position;
        // jmp
        if (currentFloorPos.y < pos.y)
        {
            jmpTime += 0.1f; // どんどん落ちる

            // The drop grows each fixed step. Example: on the third step jmpTime is 0.3, so the
            // unit falls 1.15 * 0.3 * 9.81 + 0.001, about 3.39.
            pos.y -= 1.15f * jmpTime * 9.81f + 0.001f;


            if (currentFloorPos.y > pos.y)
            {
                // dead時　下にsetするときにanimaが変わってしまうので

                if (!dead) animeLeft();

                pos.y = currentFloorPos.y;
                VecD.y = VecD.x = jmpTime = 0;

                if (speed > 160)
                {
                    circleCollider2D.enabled = true;
                }
            }
            transform.position = pos;

        }


        // nokor d a =0 なら 減らさない
        if (VecD.x == 0 & VecD.y == 0) return;

        pos.x += VecD.x * 0.043f;
        pos.y += VecD.y * 0.043f;

        // Knockback may carry the unit to x ±132, just beyond the ±129 stair edges.
        if (pos.x < -132)
        {
            pos.x = -132;
        }
        else if (pos.x > 132)
        {
            pos.x = 132;
        }

        transform.position = pos;


        if (VecD.x > 0)
        {

            // Each component shrinks by 3.5% and then 0.01 toward zero, snapping to zero once it
            // would cross. Example: 100 becomes 96.49.
            VecD.x *= 0.965f;
            VecD.x -= 0.01f;
            if (VecD.x <= 0)
            {
                VecD.x = 0;

            }

        }
        else if (VecD.x < 0)
        {

            VecD.x *= 0.965f;
            VecD.x += 0.01f;
            if (VecD.x >= 0)
            {
                VecD.x = 0;

            }
        }

        if (VecD.y > 0)
        {

            VecD.y *= 0.965f;
            VecD.y -= 0.01f;
            if (VecD.y <= 0)
            {
                VecD.y = 0;

            }

        }
        else if (VecD.y < 0)
        {

            VecD.y *= 0.965f;
            VecD.y += 0.01f;
            if (VecD.y >= 0)
            {
                VecD.y = 0;

            }
        }
    }
    GameObject currentEnemey;
    Enemy currentEnemeyC;
    private int muki = 1;
    /// <summary>
    /// Enemies are recognised only by the object name "enemy", and the Enemy component is cached
    /// per object. The unit passes its atk, its direction and whether the enemy's atk would finish
    /// it. A true result sends the enemy's atk to DamageEnemyDead, the branch marked as the enemy
    /// being killed; otherwise it goes to DamageOn.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {

        if (kaidan || dead) return;

        GameObject other = col.gameObject;
    

        if (other.name == "enemy")
        {

            if (other != currentEnemey)
            {
                currentEnemey = other;

                currentEnemeyC = currentEnemey.GetComponent<Enemy>();
            }


            double damage = currentEnemeyC.atk;
            bool dokan = currentEnemeyC.DamageOn(atk, muki, (hp - damage <= 0));
          
            if (!dokan)
            {
            DamageOn(damage);
                

            }
            else// 敵を殺した
            {
                DamageEnemyDead(damage);
            }

        }

    }



   
}
