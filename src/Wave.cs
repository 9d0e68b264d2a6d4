/*
 * Runs the wave sequence of a level from the shared GlobeScript singleton. Start activates the
 * targets of the current wave. Update adds to the wave timer each frame and, while no walk is
 * under way, checks whether the current wave's count in wavenow has reached its goal in wavearry.
 * When it has, the wave number goes up and the object walks toward that wave's camroad point,
 * carrying the current gun with it. On arrival it faces a target of the new wave and activates
 * that wave's targets; once the wave number passes waveall, gameover settles the result by level
 * type.
 */
using System;
using UnityEngine;

public class Wave : MonoBehaviour {

    float speed = 5;
    public Transform ts;
    private bool[] activeflag;
    public GameObject box;

    bool isWalk=false;
    private bool isOver = false;
    private int walkRan;
    private int walkNum;

	/// <summary>
	/// The wave data must already be set up on GlobeScript, because activeflag is sized from
	/// waveall and setTargetWaveTrue reads the target array.
	/// </summary>
	void Start () {
        activeflag = new bool[MonoInstance<GlobeScript>.instance.waveall];
        walkNum = 0;
        setTargetWaveTrue();
	}

    /// <summary>
    /// Targets are indexed from 1 to tarall inclusive. Each target whose wave equals wavenum is
    /// activated, and targets of other waves are left as they are.
    /// </summary>
    void setTargetWaveTrue()
    {
        for (int i = 1; i <= MonoInstance<GlobeScript>.instance.tarall; i++)
        {
            Target tar = (Target)MonoInstance<GlobeScript>.instance.targetarry[i].GetComponent("Target");
            if (tar.getWave() == MonoInstance<GlobeScript>.instance.wavenum)
            {
                MonoInstance<GlobeScript>.instance.targetarry[i].active = true;
            }
        }
    }

    /// <summary>
    /// Called once per frame while walking. The goal is the camroad point for the current wave,
    /// lifted 1.6 units in y.
    /// </summary>
    void Walk()
    {
        Vector3 a = MonoInstance<GlobeScript>.instance.camroad[MonoInstance<GlobeScript>.instance.wavenum];
        a.y = MonoInstance<GlobeScript>.instance.camroad[MonoInstance<GlobeScript>.instance.wavenum].y+1.6f;
        Vector3 d = (a - this.transform.position).normalized;
        Vector3 d1 = this.transform.up * 0.0005f;
        // Moves speed units per second toward the goal. For example, with speed 5 and deltaTime
        // 0.02 the step is 0.1 units, well below the 0.5 stop radius, so the walker stops before
        // passing the goal.
        d = this.transform.position + d * speed * Time.deltaTime;
        this.transform.position = d;
        // Parenting the gun to this object each frame makes it move with the walk; on arrival it
        // is unparented.
        MonoInstance<GlobeScript>.instance.gunnow.transform.parent = this.transform;
        float dist = Vector3.Distance(this.transform.position, a);
        if (dist < 0.5f)
        {
            MonoInstance<GlobeScript>.instance.gunnow.transform.parent = null;
            MonoInstance<GlobeScript>.instance.gunAnim.stopWalk();
            // Only the first target of the new wave sets the facing, because of the break below.
            for (int i = 1; i <= MonoInstance<GlobeScript>.instance.tarall; i++)
            {
                Target tar = (Target)MonoInstance<GlobeScript>.instance.targetarry[i].GetComponent("Target");
                if (tar != null)
                {
                    if (tar.getWave() == MonoInstance<GlobeScript>.instance.wavenum)
                    {
                        ts.position = MonoInstance<GlobeScript>.instance.targetarry[i].transform.position;
                        // The look point is flattened to this object's height, so LookAt turns the
                        // object only about the vertical axis.
                        ts.position = new Vector3(ts.position.x, this.transform.position.y, ts.position.z);
                        this.transform.LookAt(ts);
                        Vector3 p = transform.forward;
                        p.y = 0;
                        // cameraBase is the yaw from world forward to the flattened facing, and
                        // identity if that facing has zero length.
                        if (p == Vector3.zero) { MonoInstance<GlobeScript>.instance.cameraBase = Quaternion.identity; }
                        else { MonoInstance<GlobeScript>.instance.cameraBase = Quaternion.FromToRotation(Vector3.forward, p); }
                        // Range(1, 101) on ints gives 1 to 100, so a box spawns in 5 of 100 cases,
                        // placed 1 to 3 units from the target back toward the walker and up to 2
                        // units to either side.
                        int val = UnityEngine.Random.Range(1, 101);
                        if (val <= 5)
                        {
                            Vector3 pp = ts.position + UnityEngine.Random.Range(-1f, -3f) * this.transform.forward + UnityEngine.Random.Range(-2f, 2f) * this.transform.right;
                            GameObject obj1 = Instantiate(box, pp, box.transform.rotation) as GameObject;
                        }
                        // After cameraBase is taken, the object's own rotation is reset to cameul.
                        this.transform.rotation = MonoInstance<GlobeScript>.instance.cameul;
                        break;
                    }
                }
            }
            
            // Ending the walk resets the wave timer and activates the targets of the arrived-at
            // wave.
            isWalk = false;
            MonoInstance<GlobeScript>.instance.wavetime = 0;
            setTargetWaveTrue();
        }
    }

	void Update () {
        // Nothing advances while isShow is false or after gameover has set isOver.
        if (!MonoInstance<GlobeScript>.instance.isShow) return;
        if (isOver) return;
        MonoInstance<GlobeScript>.instance.wavetime += Time.deltaTime;
        if (isWalk)
        {
            if (!MonoInstance<GlobeScript>.instance.gameScene.isPause)
                MonoInstance<AudioManager>.instance.play(Sounds.move);
            walkNum++;
            Walk();
        }
        else
        {
            if (MonoInstance<GlobeScript>.instance.wavenum > MonoInstance<GlobeScript>.instance.waveall)
            {
                gameover();
            }
            else if (MonoInstance<GlobeScript>.instance.wavenow[MonoInstance<GlobeScript>.instance.wavenum] == MonoInstance<GlobeScript>.instance.wavearry[MonoInstance<GlobeScript>.instance.wavenum])
            {
				MonoInstance<GlobeScript>.instance.wavenum++;
                if (MonoInstance<GlobeScript>.instance.wavenum > MonoInstance<GlobeScript>.instance.waveall)
                {
                    gameover();
                }
                else
                {
                    walkNum = 0;
                    isWalk = true;
                    MonoInstance<GlobeScript>.instance.gunAnim.showWalk();
                }
            }
        }
	}

    /// <summary>
    /// The method is public, so it can be called from other code as well as from Update.
    /// </summary>
    public void gameover()
    {
        MonoInstance<GlobeScript>.instance.UIplay.setGameuiFalse();
        for (int i = 1; i <= MonoInstance<GlobeScript>.instance.tarall; i++) {
            Target tar = (Target)MonoInstance<GlobeScript>.instance.targetarry[i].GetComponent("Target");
            if (tar != null)
            {
                // Each type 1 target still alive adds 1 to extra[4] and refreshes the task
                // display.
                if (!tar.isDead() && tar.getType() == 1)
                {
                    MonoInstance<GlobeScript>.instance.extra[4]++;
                    MonoInstance<GlobeScript>.instance.UIplay.initTaskExtra();
                }
            }
            
        }
        // Setting isOver stops Update from running further waves or calling gameover again.
        isOver = true;
        if (MonoInstance<GlobeScript>.instance.levelType == 1)
        {
            // starNum is only raised to 1 here, never lowered, so the win depends on starNum
            // staying above 0.
            if (MonoInstance<GlobeScript>.instance.UIplay.getScore() >= MonoInstance<GlobeScript>.instance.levelScore[2])
            {
                MonoInstance<GlobeScript>.instance.starNum = 1;
            }
            MonoInstance<GlobeScript>.instance.UIplay.GameOver(MonoInstance<GlobeScript>.instance.starNum>0);
        }
        else if (MonoInstance<GlobeScript>.instance.levelType == 2)
        {
            if (MonoInstance<GlobeScript>.instance.extra[2] >= MonoInstance<GlobeScript>.instance.levelScore[2])
            {
                MonoInstance<GlobeScript>.instance.starNum = 1;
            }
            MonoInstance<GlobeScript>.instance.UIplay.GameOver(MonoInstance<GlobeScript>.instance.starNum > 0);
        }
        else if (MonoInstance<GlobeScript>.instance.levelType == 3)
        {
            
        }
        else if (MonoInstance<GlobeScript>.instance.levelType == 4)
        {
            MonoInstance<GlobeScript>.instance.starNum = 5;
            MonoInstance<GlobeScript>.instance.UIplay.GameOver(true);
        }
        else if (MonoInstance<GlobeScript>.instance.levelType == 5)
        {
            MonoInstance<GlobeScript>.instance.UIplay.GameOver(false);
        }
    }
}
