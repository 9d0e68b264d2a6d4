/*
 * Controls one shooting target through its whole life. It stays hidden until the wave clock
 * reaches its appearance time, then rises, moves along its waypoints, and falls back once it is
 * killed or its lifetime runs out. settar and setCycleandOnce fill in the id, timing and path
 * mode, and Start uses these to read score factors, speed and hp from the GlobeScript tables. Hits
 * arrive through addblood, which adds damage, awards score, updates combos and task counters, and
 * calls dead when blood reaches hp. dead updates the shared kill counts and, in level types 1 and
 * 2, sets finalShot once tarnow reaches tarall - 1.
 */
using UnityEngine;

public class Target : MonoBehaviour {
    public int idnum;
    public PatrolRoute road;
    public Vector3[] way;
    /// <summary>
    /// Path mode set by setCycleandOnce: cycle loops through the waypoints, once walks to the end
    /// and removes the target, and neither means back and forth with pauses.
    /// </summary>
    private bool cycle, once;
    /// <summary>
    /// blood is the damage taken so far; the target dies once it reaches hp.
    /// </summary>
    private int blood;
    private bool deadflag, upFlag;
    private int targetid, wave;
    /// <summary>
    /// atime is the wave time at which the target appears. ktime is how long it stays after that
    /// before timing out, and -1 means it never times out.
    /// </summary>
    private int atime, ktime;
    private float hpRatio;
    private int type;
    private float h_score, b_score,speed;
    /// <summary>
    /// nownum is the index in way of the waypoint the target is heading to.
    /// </summary>
    private int nownum;
    private float lastTime;
    private int atk;
    private int hp;
    private int bloodsp;
    private float h_scoresp, b_scoresp;
    private int hpsp;
	private bool isLevel6;
    /// <summary>
    /// moveFlag is true while a back-and-forth target walks backward through the waypoints.
    /// </summary>
    private bool moveFlag;
    private float waitTime;
    private bool waitFlag;
	private bool startFlag;
    // Use this for initialization
    void Start()
    {
        nownum = 0;
        blood = 0;
        upFlag = true;
		startFlag=true;
        h_score = GlobeScript.instance.h_score[targetid];
        b_score = GlobeScript.instance.b_score[targetid];
        speed = GlobeScript.instance.targetspeed[targetid];
        // On screens shorter than 480 px, targets that are not type 2 never time out. Type 2
        // targets always get a lifetime of at most 10: -1 becomes 10 and anything larger is cut to
        // 10.
        if (Screen.height < 480 && type != 2)
        {
            ktime = -1;
        }
        if (type == 2)
        {
            if (ktime == -1)
            {
                ktime = 10;
            }
            else if (ktime > 10)
            {
                ktime = 10;
            }
        }
        if (type == 4)
        {
            hpRatio = 1;
        }
        else
        {
            // This replaces the hpRatio given to settar. For example, a table hp of 100 with a
            // ratio of 1.5 gives hp 150.
            hpRatio = Globedata.hpRatio[Globedata.levelNum];
        }
        hp = (int)(GlobeScript.instance.targetHp[targetid] * hpRatio);
        float ax = this.transform.eulerAngles.x;
        float ay = this.transform.eulerAngles.y;
        float az = this.transform.eulerAngles.z;
        // Targets start lying flat at x = 90 and are raised by targetup from Update. Type 6 keeps
        // its rotation and floats upward instead.
        if (type != 6)
        {
            transform.eulerAngles = new Vector3(90, ay, az);
        }
        lastTime = Time.realtimeSinceStartup;
        waitTime = 0;
        // If Globedata.atk is null, the scene default is used; otherwise the stored attack of the
        // current gun.
        if (Globedata.atk == null)
        {
            atk = GlobeScript.instance.atk;
        }
        else
        {
            atk = GameData.GetGunAtk(GlobeScript.instance.gunnum);
        }
        initSp();
        judgeIsFinalShot();
    }
    /// <summary>
    /// Fills the sp score and hp fields from table entry 7; getHscoresp and getBscoresp use these
    /// scores.
    /// </summary>
    void initSp()
    {
        bloodsp = 0;
        int sptargetid = 7;
        h_scoresp = GlobeScript.instance.h_score[sptargetid];
        b_scoresp = GlobeScript.instance.b_score[sptargetid];
        hpsp = GlobeScript.instance.targetHp[sptargetid];
        hpsp *= 1;
    }
    /// <summary>
    /// Moves toward lying flat (x = 90) by deltaTime * 5 of the gap each frame, ten times slower
    /// while the energy item is on. Update stops calling it once x passes 89.
    /// </summary>
    void targetdown()
    {
        float ax = this.transform.eulerAngles.x;
        float ay = this.transform.eulerAngles.y;
        float az = this.transform.eulerAngles.z;
        float speedRatio;
        if (GlobeScript.instance.payProps.isEnergy)
        {
            speedRatio = 0.1f;
        }
        else
        {
            speedRatio = 1;
        }
        transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, new Vector3(90, ay, az), Time.deltaTime * 5 * speedRatio);
    }
    /// <summary>
    /// Moves toward upright (x = 0) at twice the base rate of targetdown. Update stops calling it
    /// once x is 1 or less.
    /// </summary>
    void targetup()
    {
        float ax = this.transform.eulerAngles.x;
        float ay = this.transform.eulerAngles.y;
        float az = this.transform.eulerAngles.z;
        transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, new Vector3(0, ay, az), Time.deltaTime * 10);
    }
    /// <summary>
    /// Walks toward way[nownum] and picks the next waypoint once within 0.5 units of it. In
    /// back-and-forth mode with 4 points, the order is 0,1,2,3,2,1,0,1,… with a pause of about one
    /// second at each point.
    /// </summary>
    void move()
    {
        //画面上的移動
        if (way == null)
        {
            return;//ここを外すとエラー吐き出しまくる
        }
        if (way.Length == 0)
        {
            return;
        }
        if (way != null)
        {
            int length = way.Length;
            if (!waitFlag)
            {
                float speedRatio;
                if (GlobeScript.instance.payProps.isEnergy)
                {
                    speedRatio = 0.1f;
                }
                else
                {
                    speedRatio = 1;
                }
                // Each frame moves speed * deltaTime units, times 0.1 under energy. For example,
                // speed 2 at 50 fps gives 0.04 units per frame.
                Vector3 waypos = (way[nownum] - this.transform.position).normalized;
                waypos = this.transform.position + waypos * speed * Time.deltaTime * speedRatio;
                this.transform.position = waypos;
            }
            if (Vector3.Distance(this.transform.position, way[nownum]) < 0.5f)
            {
                if (cycle)
                {
                    // The modulo sends the target from the last waypoint back to 0.
                    nownum = (nownum + 1) % length;
                }
                else if (once)
                {
                    nownum++;
                    // After the last waypoint the target is killed if still alive, so it is
                    // counted, and then deactivated.
                    if (nownum == length)
                    {
						if(!deadflag){
							dead ();
						}
                        gameObject.SetActiveRecursively(false);
                        return;
                    }
                }
                else
                {
                    // While waitFlag is set, the movement step above is skipped. This branch
                    // returns each frame until about one second has built up.
                    if (waitTime < 1)
                    {
                        waitFlag = true;
                        waitTime += Time.deltaTime;
                        return;
                    }
                    if (moveFlag)
                    {
                        nownum--;
                        // At index 0, the reverse walk turns around to index 1. At the end, the
                        // forward walk turns back to length - 2.
                        if (nownum == -1)
                        {
                            nownum = 1;
                            moveFlag = false;
                        }
                    }
                    else
                    {
                        nownum++;
                        if (nownum == length)
                        {
                            nownum = length - 2;
                            moveFlag = true;
                        }
                    }
                    waitTime = 0;
                    waitFlag = false;
                }
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
		if (!GlobeScript.instance.isShow) 
        {
			return;                                          //画面が止まる
		}
		// Targets with idnum 0 do nothing. The search in dead also stops at index 1.
		if (idnum == 0) 
        {
			return;
		}
        if(startFlag)
        {
            if(GlobeScript.instance.wavetime>=atime  )
            {
            	gameObject.SetActiveRecursively(true);                               //ターゲットを出現させる
                if(type!=6)
                {
                    MonoInstance<AudioManager>.instance.play(Sounds.targetUpAndDown);                         //ターゲットの出現音	
                }
            	startFlag=false;
            }
            else
            {
                return;                                     //まだ出現時間に達しない場合、androidでキーを押した場合attackを引き続き実行してしまい、
                                                            //GlobeScript.instance.wavetime>=atime+ktime,小さく見たらkilledされてしまう
            }
			
		}
		// Timeout check. For example, with atime 5 and ktime 3 the target dies once wavetime
		// exceeds 8. Types 1 and 5 add to extra[4] and type 2 adds to extra[2] before dead runs.
		if (!deadflag && ktime != -1 && GlobeScript.instance.wavetime > atime + ktime) 
        {
            if (type == 1 || type == 5)
            {
                GlobeScript.instance.extra[4]++;
                GlobeScript.instance.UIplay.initTaskExtra();
            }
            else if (type == 2)
            {
                GlobeScript.instance.extra[2]++;
                GlobeScript.instance.UIplay.initTaskExtra();
            }
			dead ();                                      //出現で非表示になる音
		}
		if (deadflag) 
        {
			// Type 6 vanishes at once; other types fall flat until x reaches 89.
			if(type==6)
            {
				gameObject.SetActiveRecursively(false);
			}
            else if (transform.eulerAngles.x < 89)
            {          //ターゲットが下へ開く
				targetdown ();
			}
		} 
        else      //deadflagがない場合、デフォルト状態
        {        
			if(type == 6){
				targetflow();
			}else{
				if (transform.eulerAngles.x > 1){
					targetup ();     //開いているターゲット						
				}else{
					// Only in level 6, the first time target 1 stands fully up, the guide is shown
					// and the game is nearly frozen. isLevel6 makes this happen once.
					if(Globedata.levelNum==6 && idnum==1 && !isLevel6){
						isLevel6 = true;
						GlobeScript.instance.UIplay.uiGetter.guideLevel6.SetActiveRecursively(true);
						Time.timeScale = 0.00001f;
						
					}
					// upFlag goes false once the target is fully raised; isUp reports it.
					upFlag=false;
					if (!GlobeScript.instance.isButime) {   //ターゲットの移動
						move();
					}
						
				}
			}

		}
			
        lastTime = Time.realtimeSinceStartup;
    }
    void targetflow()
    {//流れてくる100ターゲット  
     
        // Type 6 targets rise one unit per second.
        transform.position += Time.deltaTime * Vector3.up;
    }
    /// <summary>
    /// Clears isAutoAim so Payprops searches for a new target, and adds to the wave and total kill
    /// counters. Setting h_score and b_score to zero makes later hits deal zero damage.
    /// </summary>
    void dead()
    {
        if(type!=6)
        {
            MonoInstance<AudioManager>.instance.play(Sounds.targetUpAndDown);
        }
        GlobeScript.instance.payProps.isAutoAim = false;
        GlobeScript.instance.wavenow[wave]++;
        GlobeScript.instance.tarnow++;
        h_score = 0;
        b_score = 0;
        deadflag = true;
        if (GlobeScript.instance.levelType == 1 || GlobeScript.instance.levelType == 2)
        {
            if (GlobeScript.instance.tarnow == GlobeScript.instance.tarall - 1)
            {
                // Searches from tarall down to 1 for a target still alive. Because tarnow already
                // equals tarall - 1, its judgeIsFinalShot sets finalShot.
                for (int i = GlobeScript.instance.tarall; i >= 1; i--)
                {
                    Target tar = (Target)GlobeScript.instance.targetarry[i].transform.GetComponent("Target");
                    if (!tar.isDead())
                    {
                        tar.judgeIsFinalShot();
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Updates the hit combo. A headshot adds to the headshot chain and to extra[1] and shows the
    /// headshot effect, while a body hit resets the headshot chain. If combNumTime is still inside
    /// the window combTime[combNum], the combo grows; otherwise it restarts at 1. For example,
    /// combNum 2, window 1.5 and combNumTime 0.8 gives combNum 3. combNumTime is reset to 0 on
    /// every hit.
    /// </summary>
    void comb(bool isHead)
    {
        if (isHead)
        {
            GlobeScript.instance.combHeadNum++;
            GlobeScript.instance.extra[1]++;
            GlobeScript.instance.UIplay.initTaskExtra();
            GlobeScript.instance.UIplay.showHeadshot(GlobeScript.instance.combHeadNum);
        }
        if (GlobeScript.instance.combNumTime < Globedata.combTime[GlobeScript.instance.combNum])
        {
            GlobeScript.instance.combNum++;
            GlobeScript.instance.combNumTime = 0;
            if (!isHead)
            {
                GlobeScript.instance.combHeadNum = 0;
            }
        }
        else
        {
            GlobeScript.instance.combNum = 1;
            GlobeScript.instance.combNumTime = 0;
            if (!isHead)
            {
                GlobeScript.instance.combHeadNum = 0;
            }
        }
        GlobeScript.instance.UIplay.showCombNum(GlobeScript.instance.combNum);
    }
    /// <summary>
    /// Damage is atk times the head or body score, truncated; atk 10 and h_score 2.5 give 25. A
    /// killing hit is cut to the hp left: hp 30 with blood 20 gives 10.
    /// </summary>
    public void addblood(bool isHead)
    {
        int ans;
        if (isHead)
        {
            ans = (int)(atk * h_score);
        }
        else
        {
            ans = (int)(atk * b_score);
        }
        if (blood + ans >= hp)
        {
            // A target already dead cannot be scored again, and no hit sound plays.
            if (deadflag)
            {
                return;
            }
            else
            {
                ans = hp - blood;                                                    //加算分を減らす
                if (GlobeScript.instance.levelType == 4)
                {
                    // In level type 4 a kill awards h_score itself instead of the damage.
                    GlobeScript.instance.UIplay.addScore((int)h_score);                //m4375
                    playAtk((int)h_score);
                }
                else if (type == 2)
                {
                    // Killing a type 2 target costs 200 points and resets all combo counters.
                    GlobeScript.instance.UIplay.addScore(-200);
                    playAtk(-200);
                    GlobeScript.instance.combNum = 0;
                    GlobeScript.instance.combNumTime = 0;
                    GlobeScript.instance.combHeadNum = 0;
                }
                else
                {
                    GlobeScript.instance.UIplay.addScore(ans);
                    playAtk(ans);
                    comb(isHead);
                }
                if (type == 2)
                {
                    GlobeScript.instance.extra[3]++;
                    GlobeScript.instance.UIplay.initTaskExtra();
                }
                else if (type == 5)
                {
                    GlobeScript.instance.extra[2]++;
                    GlobeScript.instance.UIplay.initTaskExtra();
                }
                dead();
            }

        }
        else
        {
            // In level type 4, hits that do not kill add neither damage nor score.
            if (GlobeScript.instance.levelType != 4)
            {
                judgeIsFinalShot();//m4375
                blood += ans;
                GlobeScript.instance.UIplay.addScore(ans);
                playAtk(ans);
            }
        }

        MonoInstance<AudioManager>.instance.play(Sounds.target);//打中ターゲットの音
    }
    /// <summary>
    /// Kills the target at once on the first call and adds to extra[3]; later calls do nothing.
    /// </summary>
    public void addbloodsp(bool isHead)
    {
        if (deadflag)
        {
            return;
        }
        else
        {
            GlobeScript.instance.extra[3]++;
            GlobeScript.instance.UIplay.initTaskExtra();
            dead();
        }
    }

    /// <summary>
    /// Sets finalShot only in level types 1 and 2, and only when tarnow equals tarall - 1. It never
    /// clears finalShot.
    /// </summary>
    public void judgeIsFinalShot()
    {
        if (GlobeScript.instance.levelType == 3 || GlobeScript.instance.levelType == 4)
        {
            return;
        }
        if (GlobeScript.instance.levelType == 1 || GlobeScript.instance.levelType == 2)
        {
            if (GlobeScript.instance.tarnow == GlobeScript.instance.tarall - 1)
            {
                GlobeScript.instance.finalShot = true;
            }
        }
    }

    /// <summary>
    /// Shows the floating points label. Both tweens are reset before playing so repeated hits
    /// replay the animation.
    /// </summary>
    private void playAtk(int ans)
    {
        GlobeScript.instance.UIplay.uiGetter.labelAtk.active = true;                                                          //加算ポイント
        GlobeScript.instance.UIplay.uiGetter.labelAtk.GetComponent<UILabel>().text = ans.ToString();
        
        GlobeScript.instance.UIplay.uiGetter.labelAtk.GetComponent<TweenPosition>().ResetToBeginning();
        GlobeScript.instance.UIplay.uiGetter.labelAtk.GetComponent<TweenPosition>().PlayForward();
        GlobeScript.instance.UIplay.uiGetter.labelAtk.GetComponent<TweenAlpha>().ResetToBeginning();
        GlobeScript.instance.UIplay.uiGetter.labelAtk.GetComponent<TweenAlpha>().PlayForward();
    }

    /// <summary>
    /// Returns the negative of the sp head score times num and also prints it. For example,
    /// h_scoresp 1.5 and num 10 give -15.
    /// </summary>
    private int getHscoresp(int num)
    {
        print(-(int)(h_scoresp * num));
        return -(int)(h_scoresp * num);
    }
    private int getBscoresp(int num)
    {
        return -(int)(b_scoresp * num);
    }
    public int getType()
    {
        return type;
    }
    public int getWave()
    {
        return wave;
    }
    public int getAtime()
    {
        return atime;
    }
    /// <summary>
    /// Must run before Start, which uses targetid, type and ktime. targetid is read from the
    /// GameObject name, and type is read from targettype using it.
    /// </summary>
    public void settar(int id, int wave, int atime,int ktime,float hpRatio)
    {
        idnum = id;
        this.wave = wave;
        this.atime = atime;                                                           //出現タイミング
        this.ktime = ktime;
        this.hpRatio = hpRatio;
        targetid = Utils.getnum(7, gameObject.name);                                  //設定したターゲットは、targetid=0;
        type = GlobeScript.instance.targettype[targetid];                             //targettype[targetid]=1;
    }
    public void setCycleandOnce(bool cycle, bool once)
    {
        this.cycle = cycle;
        this.once = once;
    }
    public bool isDead()
    {
        return deadflag;
    }

    public bool isUp()
    {
        return upFlag;
    }

    /// <summary>
    /// Predicts whether a hit would kill, using the same formula as addblood but changing no state.
    /// </summary>
    public bool willBeDead(bool isHead)
    {
        if (isHead)
        {
            if ((int)(blood + h_score * atk) >= hp)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            if ((int)(blood + b_score * atk) >= hp)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }


    /// <summary>
    /// True only in level type 5, for each target whose idnum differs from levelScore[0].
    /// </summary>
    public bool isUnBoss(){
       if(GlobeScript.instance.levelType==5){
        if(GlobeScript.instance.levelScore[0]!=idnum){
         return true;
 		}else{
 		 return false;
 		}
       }
       return false;
    }
}
