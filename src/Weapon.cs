/*
 * Runs a first-person gun: it loads and places the gun model, fires pooled bullets that it moves
 * and raycasts each frame, and plays recoil, aim sway and camera follow. Start builds the bullet
 * and hole pools, reads gun stats, picks the muzzle flash and spawns the gun either from Resources
 * or from an asset bundle. Every frame Update calls delay; when the game is not paused it also
 * advances the shot timer, moves bullets, sways delaypos and runs recoil while shaketime is
 * positive. Outside code calls shot to fire. When isLastShot and judge agree that a shot finishes
 * the target, endShot hides all bullets and switches to the bullet camera. reloadbullet and
 * startHeadShot start the reload-shade and head-shot zoom coroutines.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class Weapon : MonoBehaviour {

    /// <summary>
    /// 模型
    /// </summary>
    public GameObject temp;
    /// <summary>
    /// Prefab that bulletinit clones BUSIZE times to fill the bullet pool.
    /// </summary>
    public GameObject bullet;
    /// <summary>
    /// Start overwrites this from Resources for gun types 1 to 4, so the inspector value is kept
    /// only for other types.
    /// </summary>
    public GameObject shotfire;
    /// <summary>
    /// The single flash instance, parented to the gun; shot turns it on and Update turns it off.
    /// </summary>
    public GameObject fire;
    /// <summary>
    /// Target pose that the gun model eases toward in delay. Start places it at the gun offset, and
    /// shake nudges it to make the aim sway.
    /// </summary>
    public GameObject delaypos;
    /// <summary>
    /// 子弹数组的大小
    /// </summary>
    public int BUSIZE;
    /// <summary>
    /// For guns other than type 3, spread is added only when the previous shot was less than this
    /// many seconds ago, so a shot after a pause goes exactly to the crosshair.
    /// </summary>
    float shotdis = 1;
    /// <summary>
    /// Weapon类计时用
    /// </summary>
    float stdis = 101;
    /// <summary>
    /// 上一帧到这一帧区间花费时长
    /// </summary>
    float delta;
    /// <summary>
    /// 枪口火光的持续时间
    /// </summary>
    float shaketime = -1;
    /// <summary>
    /// Template for the gun: a Resources prefab or a bundle instance. temp is the live copy.
    /// </summary>
    GameObject gun;
    /// <summary>
    /// Ring pool of BUSIZE bullets. hole is a parallel ring of bullet-hole decals.
    /// </summary>
    Bullet[] bulletarry = null;
    GameObject[] hole = null;
    /// <summary>
    /// Copy of GlobeScript.instance.guntype made in datainit. Every per-type branch below reads it.
    /// </summary>
    int guntype;
    /// <summary>
    /// Next bullet slot for single-bullet guns; it wraps modulo BUSIZE.
    /// </summary>
    int bunum;
    /// <summary>
    /// Multiplier on a bullet's unit velocity. Stays 0 unless Start matches a gun type.
    /// </summary>
    int speed;
    /// <summary>
    /// Minimum seconds between shots, compared against stdis.
    /// </summary>
    float fastdis;
    /// <summary>
    /// Frames since the last shot during the recoil window. Reset to 0 by shot and endShot.
    /// </summary>
    int shakenum;
    /// <summary>
    /// Read by accadjust as 500 minus spread, so 500 gives no spread.
    /// </summary>
    int accuracy;
    /// <summary>
    /// Magazine size; bulletNum counts rounds used from it.
    /// </summary>
    int gunBulletNum;
    bool[] targetflag;
    /// <summary>
    /// Real time at the end of the previous Update. Update, delay and headShot use it to get
    /// unscaled frame time.
    /// </summary>
    float lastTime;
    int hnum;
    int bulletNum;
    float reloadTime;
    RaycastHit hitInfo1;
    int version;
    /// <summary>
    /// 瞄准点的抖动周期
    /// </summary>
    int renderMax = 100;
    /// <summary>
    /// Frame counter for shake, running from 0 to 2*renderMax-1.
    /// </summary>
    int rendernum;
    /// <summary>
    /// Random step sizes from 0 to 19, picked whenever rendernum returns to 0.
    /// </summary>
    int renderRanx;
    int renderRany;
    public bool timeflag;  //是否到了弹道停止时间
    /// <summary>
    /// Direction index into the jitter tables. XOR with 1 swaps 0 and 1, or 2 and 3, which gives
    /// the opposite direction.
    /// </summary>
    int shaketemp1;
    int shaketemp;
    //射击的时候最开始的摄像机位置
    Vector3 capos;
    //buFlag标识用来结束风景枪的射击的
    bool buFlag;
    //射线碰到的点
    RaycastHit hitInfo;
    //原始的视野
    public float preFov;
    
    /// <summary>
    /// Caches the bundle version and resets both ring indexes before Start uses them.
    /// </summary>
    void Awake()
    {
        version = Globedata.version;
        bunum = 0;
        hnum = 0;
    }
    //显式枪是否在apk包内
    private bool isInApk(int num)
    {
        // Linear search: true when num is listed in Globedata.gunInNum, meaning the prefab loads
        // from Resources.
        for(int i=0; i<Globedata.gunInNum.Length; ++i)
        {
            if(num == Globedata.gunInNum[i])
            {
                return true;
            }
        }
        return false;
    }
    //得到不在apk包内的枪
    private GameObject getGunNotInApk(int num, int version)
    {
        // The bundle has to be set before it is fetched. Its main asset is instantiated as a
        // temporary object that Start clones.
        AssetBundleManager.SetAssetBundle(num, version);
        AssetBundle bundle = AssetBundleManager.getAssetBundle(num, version);
        GameObject ob = Instantiate(bundle.mainAsset) as GameObject;
        // The bundle is unloaded right after the instance is created; Start clones the instance and
        // destroys it.
        AssetBundleManager.Unload(num, version);
        return ob;
    }
    //调整枪实例化后的位置
    private Vector3 adjustPos(Vector3 pos)
    {
        // Turns a local offset into world space using this transform's axes, without scale. For
        // example, (0.1, -0.2, 0.3) means 0.1 right, 0.2 down and 0.3 forward of the camera.
        return pos.x * transform.right + pos.y * transform.up 
            + pos.z * transform.forward;
    }
	void Start()
    {
        // bulletinit needs bullet, BUSIZE and GlobeScript.instance.hole. datainit must run before
        // the guntype branch below reads guntype.
        bulletinit();
        datainit();
        // Types 1 to 4 all set speed 250. Types 1 and 2 use shotfire1; types 3 and 4 use
        // shotfire2.
        if(guntype == 3)
        {
            shotfire = (GameObject)Resources.Load("gun/shotfire2");
            speed = 250;
        }
        else if(guntype == 2)
        {
            shotfire = (GameObject)Resources.Load("gun/shotfire1");
            speed = 250;
        }
        else if(guntype == 1)
        {
            shotfire = (GameObject)Resources.Load("gun/shotfire1");
            speed = 250;
        }
        else if(guntype == 4)
        {
            shotfire = (GameObject)Resources.Load("gun/shotfire2");
            speed = 250;
        }
        // Seeds lastTime so that the first Update's real-time delta stays small.
        lastTime = Time.realtimeSinceStartup;
        // Per-gun placement offset, indexed by the gun number.
        Vector3 pos = adjustPos(Globedata.gunpos[GlobeScript.instance.gunnum]);
        if (isInApk(GlobeScript.instance.gunnum))
        {
            gun = (GameObject)Resources.Load("gun/gun" + GlobeScript.instance.gunnum);

            temp = Instantiate(gun, transform.position + pos, transform.rotation) as GameObject;
        }
        else
        {
            gun = getGunNotInApk(GlobeScript.instance.gunnum, version);
            temp = Instantiate(gun, transform.position + pos, transform.rotation) as GameObject;
            // The bundle object is only a template. After it is cloned into temp, it is
            // deactivated and destroyed so that one copy remains.
            gun.SetActiveRecursively(false);
            Destroy(gun);
        }
        // Forces the Unlit/Texture shader onto the first material. If the first child of "gun" has
        // no MeshRenderer, only its direct children are checked.
        if (temp.transform.FindChild("gun").GetChild(0).GetComponent<MeshRenderer>() != null)
        {
            temp.transform.FindChild("gun").GetChild(0).GetComponent<MeshRenderer>()
                .materials[0].shader = Shader.Find("Unlit/Texture");
        }
        else
        { 
            Transform child = temp.transform.FindChild("gun").GetChild(0);
            for(int i=0; i<child.childCount; ++i)
            {
                if (child.GetChild(i).GetComponent<MeshRenderer>() != null)
                {
                    child.GetChild(i).GetComponent<MeshRenderer>().materials[0].shader
                        = Shader.Find("Unlit/Texture");
                }
            }
       }
        // The offset is added along world z, not along the gun's forward axis.
        Vector3 shotPos = new Vector3(0f, 0f, .01f);
        fire = Instantiate(shotfire, temp.transform.FindChild("muzzle").transform.position
            + shotPos, transform.rotation) as GameObject;
        // The flash starts hidden and is parented to the gun, so it follows recoil and easing.
        fire.SetActiveRecursively(false);
        fire.transform.parent = temp.transform;
        // delaypos gets the gun's starting pose and becomes a child of this camera, so the gun's
        // target moves with the view.
        delaypos.transform.position = transform.position + pos;
        delaypos.transform.rotation = transform.rotation; 
        delaypos.transform.parent = transform;
        // gunnow is assigned before gunAnim.init runs, and is then parented to the camera.
        GlobeScript.instance.gunnow = temp;
        GlobeScript.instance.gunAnim.init();
        GlobeScript.instance.gunnow.transform.parent = transform;
        gunInit();
    }
    /// <summary>
    /// Resets the magazine count, the bullet and score UI, and the combo counters. It is public so
    /// it can be called again to restart.
    /// </summary>
    public void gunInit()
    {
        bulletNum = 0;
        GlobeScript.instance.UIplay.setBullet(gunBulletNum);
        GlobeScript.instance.UIplay.setScore(0);
        GlobeScript.instance.combNumTime = 100;
        GlobeScript.instance.combHeadNum = 0;
        GlobeScript.instance.combNum = 0;
    }

    void Update()
    {
        // delay runs even while paused. Because lastTime is refreshed every frame, easing uses
        // real frame time.
        delay();
        if (!GlobeScript.instance.gameScene.isPause)
        {
            // stdis uses scaled time, so during the 0.05 time scale in headShot the fire interval
            // stretches 20 times. shaketime counts down in real seconds through delta.
            stdis += Time.deltaTime;
            delta = Time.realtimeSinceStartup - lastTime;
            if (shaketime > 0)
                shaketime -= delta;
            // Cleared on every unpaused frame; shot sets it true, so it stays true only until the
            // next Update.
            GlobeScript.instance.shakeflag = false;
            bulletfut();
            shake();
            // shot sets shaketime to 0.2. The gun kicks while it is above 0.06, about 0.14 s. For
            // types 2, 3 and 4 the flash hides once it drops below 0.15, about 0.05 s; for other
            // types it hides below 0.06.
            if (shaketime > 0)
            {
                if (shaketime > 0.06f)
                    shakegun();   //枪身若有抖动
                shakecamera();
                shakenum++;
                // The type-3 test reads GlobeScript's guntype, which datainit copied into the
                // guntype field.
                if(GlobeScript.instance.guntype == 3 || guntype == 2 || guntype == 4)
                {
                    if(shaketime < 0.15f)
                    {
                        fire.SetActiveRecursively(false);
                    }
                }
                else
                {
                    if(shaketime < 0.06f)
                    {
                        fire.SetActiveRecursively(false);
                    }
                }
            }
            else
                fire.SetActiveRecursively(false);
            GlobeScript.instance.combNumTime += Time.deltaTime;
        }
        lastTime = Time.realtimeSinceStartup;
    }
    /// <summary>
    /// When Globedata.accuracy is null, stats come from GlobeScript fields; otherwise GameData
    /// looks them up by gun number.
    /// </summary>
    private void datainit()
    {
        guntype = GlobeScript.instance.guntype;
        if (Globedata.accuracy == null)
        {
            accuracy = GlobeScript.instance.accuracy;
            gunBulletNum = GlobeScript.instance.bullet_number;
        }
        else
        {
            accuracy = GameData.GetGunAccuracy(GlobeScript.instance.gunnum);
            gunBulletNum = GameData.GetGunBullet(GlobeScript.instance.gunnum);
        }
        fastdis = GlobeScript.instance.shoot_time;
    }
    //射击的时候枪口准心射的射线头落在物体上的返回检测
    private bool judge(Vector3 point)
    {
        // Casts from the camera along the direction of the given offset, which callers pass as the
        // aimed point minus this position. It returns true only for a live Target parent that is
        // not rising; in level type 5 it also rejects non-boss parts. On success it stores the hit
        // point, normal and target id in GlobeScript; finalIsHead is only ever set to true here.
        Ray ray = new Ray(transform.position, point.normalized);
        if (Physics.Raycast(ray, out hitInfo1))
        {
            if (hitInfo1.collider.transform.parent != null)
            {
                Target target = (Target)hitInfo1.collider.transform.parent.GetComponent("Target");
                if (target != null)
                {
                    if(target.isDead() || target.isUp())
                    {
                        return false;
                    }
                    if(GlobeScript.instance.levelType == 5 && target.isUnBoss())
                    {
                        return false;
                    }
                    GlobeScript.instance.fianlpoint = hitInfo1.point;
                    GlobeScript.instance.normal = hitInfo1.normal;
                    GlobeScript.instance.finalnum = target.idnum;
                    if (hitInfo1.collider.name.CompareTo("hscore") == 0)
                    {
                        GlobeScript.instance.finalIsHead = true;
                    }
                    return true;
                }
            }
        }
        return false;
    }
    //根据枪射击的偏差调整下一个子弹应该散落的位置
    private Vector3 accadjust(float distemp)
    {
        // Picks integer offsets in [-acc, acc] along the gun's up and side axes, scaled by
        // con*distance/500. Example: accuracy 400 gives acc 100; with upto 50, con 0.01 and
        // distance 20, the up offset is 50*0.01*20/500 = 0.02. Spread grows linearly with
        // distance.
        int acc = 500 - accuracy;
        int upto = UnityEngine.Random.Range(-acc, acc + 1);
        int rounmto = UnityEngine.Random.Range(-acc, acc + 1);
        // Cross(up, forward) is perpendicular to both axes; for an unrotated gun it is (1,0,0).
        Vector3 vertical = Vector3.Cross(temp.transform.up, temp.transform.forward);
        float con = GlobeScript.instance.con;
        return temp.transform.up * upto * con * distemp / 500 + vertical * rounmto * con * distemp / 500;
    }
    //枪实例体移动
    private void shakegun()
    {
        // Runs each frame while shaketime is above 0.06, and delay eases the gun back toward
        // delaypos each frame. Type 3 is pushed back 0.02 per frame. Types 2 and 4 are pushed back
        // and also pitched up 1 degree per frame.
        float x = temp.transform.eulerAngles.x;
        float y = temp.transform.eulerAngles.y;
        float z = temp.transform.eulerAngles.z;
        if (guntype == 3)
        {
            temp.transform.position -= temp.transform.forward * 0.02f;
        }
        else if(guntype == 2 || guntype == 4)
        {
            temp.transform.position -= temp.transform.forward * 0.02f;
            temp.transform.eulerAngles = new Vector3(x-1, y, z);
        }   
        else
        {
            // Index 0 moves right, 1 left, 2 up and 3 down. Even frames pick a random index, and
            // odd frames flip it with XOR, so each pair of frames cancels out.
            int[] temparry1 = new int[] { 0, 0, 1, -1 };
            int[] temparry2 = new int[] { 1, -1, 0, 0 };
            if (shakenum % 2 == 0)
            {
                shaketemp1 = UnityEngine.Random.Range(0, 4);
                Vector3 vertical = Vector3.Cross(temp.transform.up, temp.transform.forward);
                temp.transform.position += temp.transform.up * 0.007f * (float)temparry1[shaketemp1];
                temp.transform.position += vertical * 0.007f * (float)temparry2[shaketemp1];
            }
            else if (shakenum % 2 == 1)
            {
                shaketemp1 = shaketemp1 ^ 1;
                Vector3 vertical = Vector3.Cross(temp.transform.up, temp.transform.forward);
                temp.transform.position += temp.transform.up * 0.007f * (float)temparry1[shaketemp1];
                temp.transform.position += vertical * 0.007f * (float)temparry2[shaketemp1];
            }
        }
    }
    //摄像机的抖动
    private void shakecamera()
    {
        // Types 3, 2 and 4 pitch the camera up by 4 or 3 degrees, and only on the first frame
        // after a shot, because Update increments shakenum after this call. Other types get a
        // 0.5-degree nudge every even frame. The direction is picked on frames 0, 4, 8 and so on,
        // and flipped on frames 2, 6, 10, so the nudges cancel in pairs. delay then pulls the
        // camera toward cameul.
        float x = transform.eulerAngles.x;
        float y = transform.eulerAngles.y;
        float z = transform.eulerAngles.z;
        if (guntype == 3)
        {
            //风景枪后座力
            if (shakenum == 0)
            {
                transform.eulerAngles = new Vector3(x - 4, y, z);
            }
        }
        else if(guntype == 2 || guntype == 4)
        {
            //步枪后座力
            if(shakenum == 0)
            {
                transform.eulerAngles = new Vector3(x-3, y, z);
            }
        }   
        else
        {
            //冲锋枪
            if (shakenum % 2 != 0)
                return;
            int[] temparry1 = new int[] { 0, 0, 1, -1 }; 
            int[] temparry2 = new int[] { 1, -1, 0, 0 };
            if ((shakenum / 2) % 2 == 0)
            {
                shaketemp = UnityEngine.Random.Range(0, 4);
            }
            else if ((shakenum / 2) % 2 == 1)
            {
                shaketemp = shaketemp ^ 1;
            }
            transform.eulerAngles = new Vector3(x + .5f * temparry1[shaketemp], y + .5f * temparry2[shaketemp], z);
        }
    }
    //子弹数组的初始化
    private void bulletinit()
    {
        // Holes are not created on small phones. Their entries stay null, and bulletfut checks for
        // null before placing a decal.
        bulletarry = new Bullet[BUSIZE];
        hole = new GameObject[BUSIZE];
        for (int i = 0; i < bulletarry.Length; ++i)
        {
            bulletarry[i] = new Bullet();
            bulletarry[i].bu = Instantiate(bullet, transform.position, transform.rotation)as GameObject;
            bulletarry[i].time = 0;
            // Each pooled bullet starts hidden; shot shows it when fired.
            bulletarry[i].hide();
            if (GlobalDefine.IsSmallPhone())
            {
                continue;
            }
            hole[i] = Instantiate(GlobeScript.instance.hole, transform.position, transform.rotation) as GameObject;
            hole[i].SetActiveRecursively(false);
        }
    }
    /// <summary>
    /// 子弹射击的最后一枪
    /// </summary>
    /// <param name="name"></param>
    /// <param name="obj"></param>
    /// <returns></returns>
    private bool isLastShot(string name,GameObject obj)
    {
        //category等于1和2的有hscore和bscore之分
        if(GlobeScript.instance.levelType == 1 || GlobeScript.instance.levelType == 2)
        {
            if(name.CompareTo("hscore") == 0 || name.CompareTo("bscore") == 0)
            {
                // When finalShot is false, control falls through to the final return, which then
                // gives false.
                if (GlobeScript.instance.finalShot)
                {
                    Target f = (Target)obj.transform.parent.GetComponent("Target");
                    if(f == null)
                    {
                        return false;
                    }
                    if(f.willBeDead(name[0] == 'h'))
                    {
                        return true;
                    }
                    return false;
                }  
                
            }
            else
            {
                return false;
            }
        }
        //boss关
        else if(GlobeScript.instance.levelType == 5)
        {
            if(name.CompareTo("hscore") == 0 || name.CompareTo("bscore") == 0)
            {
                int no = GlobeScript.instance.levelScore[0];
                Target f = (Target)GlobeScript.instance.targetarry[no].GetComponent("Target");
                if(f == null)
                {
                    return false;
                }
                if(f.willBeDead(name[0] == 'h'))
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        return GlobeScript.instance.finalShot;
    }
    //子弹的飞行
    private void bulletfut()
    {
        // Each live bullet moves velocity*deltaTime*speed, and the same segment is raycast from
        // its old position against layer mask 1. Example: speed 250 with deltaTime 0.02 moves 5
        // units per frame.
        if (bulletarry == null || bulletarry.Length == 0)
            return;
        for (int i = 0; i < bulletarry.Length; i++)
        {
            if (bulletarry[i].isAlive())
            {
                Vector3 tempdirection = bulletarry[i].bu.transform.position;
                bulletarry[i].bu.transform.position += bulletarry[i].velocity * Time.deltaTime * speed;
                if (Physics.Raycast(tempdirection, bulletarry[i].velocity, out hitInfo,
                    (bulletarry[i].velocity * Time.deltaTime * speed).magnitude,1))
                {
                    Vector3 point1 = hitInfo.point;
                    Vector3 normal1 = hitInfo.normal;
                    //与爆炸箱检测碰撞
                    if (hitInfo.collider.name[0] == 'b' && hitInfo.collider.name[1] == 'o' &&
                            hitInfo.collider.name[2] == 'x')
                    {
                            MyBox mybox= hitInfo.collider.transform.GetComponent<MyBox>();
                            mybox.getBox();
                    }
                    //可显示弹孔的碰撞
                    else if(Utils.IsShowHole(hitInfo.collider.name))
                    {
                        bool flag = false;
                        // In level type 5, non-boss parts set flag, so hits on them never count as
                        // the last shot.
                        if(GlobeScript.instance.levelType == 5 && hitInfo.collider.transform.parent != null)
                        {
                            Target target = (Target)hitInfo.collider.transform.parent.GetComponent("Target");
                            if(target != null)
                            {
                                flag = target.isUnBoss();
                            }
                        }
                        //最后一击时跳过
                        if (!flag && isLastShot(hitInfo.collider.name, hitInfo.collider.gameObject))
                        {
                            // A finishing hit leaves the bullet alive with no hole or damage, and
                            // skips this bullet's lifetime update for the frame.
                            continue;
                        }
                        // The decal is scaled to 1 under the gun and then reparented to the
                        // collider. Reparenting keeps world scale, so the hole takes the gun's
                        // scale. hnum wraps, so the oldest hole is reused.
                        if (hole[hnum] != null)
                        {
                            hole[hnum].transform.position = point1;
                            hole[hnum].transform.rotation =
                                Quaternion.LookRotation(normal1);
                            hole[hnum].transform.parent = temp.transform;
                            hole[hnum].transform.localScale = new Vector3(1,1,1);
                            hole[hnum].transform.parent = hitInfo.collider.transform;
                            hole[hnum].SetActiveRecursively(true);
                            hnum = (hnum + 1) % BUSIZE;
                        }
                        bulletarry[i].hide();
                        if (hitInfo.collider.transform.parent != null)
                        {
                            Target target =(Target)hitInfo.collider.transform.parent.GetComponent("Target");
                            if (target != null )
                            {
                                //目标靶不是死亡状态才进行伤害
                                if (!target.isDead())
                                {  
                                    // hscore and bscore call addblood; hscoresp and any other
                                    // hole-showing name call addbloodsp. The head flag is true for
                                    // hscore and hscoresp.
                                    bool temp = false;  //bool值是为了区分是否为爆头
                                    if (hitInfo.collider.name.CompareTo("hscore") == 0)
                                    {
                                        temp = true;
                                        target.addblood(temp);
                                    }
                                    else if (hitInfo.collider.name.CompareTo("bscore")== 0)
                                    {  
                                        target.addblood(temp);
                                    }
                                    else if (hitInfo.collider.name.CompareTo("hscoresp")== 0)
                                    {
                                        temp = true;
                                        target.addbloodsp(temp);
                                    }
                                    else 
                                    {
                                        
                                        target.addbloodsp(temp);
                                    }
                                }
                            }
                        }
                    }
                    else  //槽碰撞
                    {
                        // Any other hit simply stops the bullet.
                        bulletarry[i].hide();
                    }
                }
                // A bullet is retired after more than 2 seconds of scaled time in flight.
                if (bulletarry[i].time > 2)
                {
                    bulletarry[i].hide();
                }
                else
                {
                    bulletarry[i].time += Time.deltaTime;
                }
            }
        }
    }
    /// <summary>
    /// On every fourth frame, delaypos moves by the random steps times 5e-5: outward for frames 0
    /// to 99, back for frames 100 to 199. That is 25 steps each way, so it returns to where it
    /// started. Example: renderRanx 10 gives 0.0005 per step and 0.0125 in total. The timing counts
    /// frames, so sway speed depends on frame rate.
    /// </summary>
    private void shake()
    {
        if (rendernum == 0)
        {
            renderRanx = UnityEngine.Random.Range(0, 20);
            renderRany = UnityEngine.Random.Range(0, 20);
        }
        if (rendernum % 4 == 0)
        {
            float x, y, z;
            float shakePer = 5e-5f;
            x = delaypos.transform.position.x;
            y = delaypos.transform.position.y;
            z = delaypos.transform.position.z;
            if (rendernum < renderMax)
                delaypos.transform.position = new Vector3(x + renderRanx * shakePer, y + renderRany * shakePer, z);
            else if (rendernum < renderMax * 2)
                delaypos.transform.position = new Vector3(x - renderRanx * shakePer, y - renderRany * shakePer, z);
        }
        rendernum++;
        if (rendernum == 2 * renderMax)
        {
            rendernum = 0;
        }
    }
    private void delay()
    {
        // Each pull uses factor delta*5. At 30 fps that is about 0.17, so the gun or camera covers
        // about a sixth of the remaining gap per frame. Gun rotation easing is skipped while
        // gunAnim plays.
        float delta = Time.realtimeSinceStartup - lastTime;
        Quaternion quaR = delaypos.transform.rotation;
        if (!GlobeScript.instance.gunAnim.isPlay())
        {
			temp.transform.rotation = Quaternion.Slerp(temp.transform.rotation,
				 quaR , delta * 5);
		}
        quaR = GlobeScript.instance.cameul;
        transform.rotation = Quaternion.Slerp(transform.rotation,
            quaR, delta * 5);
        Vector3 pos = delaypos.transform.position;
        temp.transform.position = Vector3.Lerp(temp.transform.position,
        pos, delta * 5);
    }
    
    //播放不同枪射击的声音
    private void shotSound()
    {
        // Types 2, 3 and 4 stop the sound before playing it, so each shot restarts the clip.
        if(guntype == 1)
        {
            MonoInstance<AudioManager>.instance.play(Sounds.shotRush);
        }
        else if(guntype == 2)
        {
            MonoInstance<AudioManager>.instance.stop(Sounds.shotHand);
            MonoInstance<AudioManager>.instance.play(Sounds.shotHand);
        }
        else if (guntype == 3)
        {
            MonoInstance<AudioManager>.instance.stop(Sounds.shotRefile);
            MonoInstance<AudioManager>.instance.play(Sounds.shotRefile);
        }
        else if (guntype == 4)
        {
            MonoInstance<AudioManager>.instance.stop(Sounds.shotAwp);
            MonoInstance<AudioManager>.instance.play(Sounds.shotAwp);
        }
    }

    //射击环节
    public void shot()
    {
        //射击的间隔
        if (stdis < fastdis)
        {
            return;
        }
        GlobeScript gs = GlobeScript.instance;
        //正在行为的话直接不射击
        if (gs.gunAnim.isPlay())  
            return;
        //当前单个弹夹弹完，切换弹夹变换子弹 
        if (bulletNum == gunBulletNum)
        {
            if(!gs.UIplay.uiGetter.hand.active)
            {
            gs.UIplay.uiGetter.hand.active = true;
            Platform.showReload();
            }
            if (guntype == 1)
            {
                MonoInstance<AudioManager>.instance.stop(Sounds.shotRush);
            }
            return;
        }
        Quaternion eulert = delaypos.transform.rotation;
        // With infinite ammo the counter never advances, so the magazine never empties.
        if (!gs.payProps.isInfinite)
        {
            bulletNum++;
        }
        shotSound();
        gs.UIplay.setBullet(gunBulletNum - bulletNum);
        gs.shotflag = true;
        gs.shakeflag = true;
        // A centre ray from the camera. If it hits nothing, no bullet or flash appears, but the
        // round is still used and the timers at the end are reset.
        Ray ray = new Ray(transform.position, transform.forward);
        if (Physics.Raycast(ray, out hitInfo))
        {
            Vector3 point = hitInfo.point;
            if (guntype == 3)  //风景枪的射击方式
            {
                // Type 3 fires the whole pool at once, overwriting any bullets still in flight.
                // Each pellet adds accadjust to the running point, so offsets build up from pellet
                // to pellet.
                for (int i = 0; i < bulletarry.Length; ++i)
                {
                    float distemp = Vector3.Distance(point, transform.position);
                    point += accadjust(distemp);
                    //子弹打中了目标，射击可以结束了
                    if (isLastShot(hitInfo.collider.name, hitInfo.collider.gameObject) && !buFlag && judge(point - transform.position))
                    {
                        buFlag = true;
                    }
                    Vector3 po = temp.transform.FindChild("muzzle").transform.position;
                    Vector3 direction = (point - po);
                    bulletarry[i].bu.transform.position = po;
                    bulletarry[i].bu.transform.rotation = Quaternion.LookRotation(direction);
                    bulletarry[i].velocity = bulletarry[i].bu.transform.forward;
                    bulletarry[i].time = 0;
                    bulletarry[i].show();
                }
                if (buFlag)
                {
                    endShot();
                    return;
                }
                if (!gs.isGlasses)
                {
                    fire.SetActiveRecursively(true);
                }
            }
            else
            {
                //最近距离的一点偏差
                if (stdis < shotdis)
                {
                    float distemp = Vector3.Distance(point, transform.position);
                    point += accadjust(distemp);
                }
                //子弹打中了目标，射击可以结束了
                if (isLastShot(hitInfo.collider.name, hitInfo.collider.gameObject) && judge(point - transform.position))
                {
                    endShot();
                    return;
                }
                Vector3 po = temp.transform.FindChild("muzzle").transform.position;
                Vector3 direction = (point - po);
                // The ring slot overwrites the oldest bullet when more than BUSIZE are in flight.
                bulletarry[bunum].bu.transform.position = po;
                bulletarry[bunum].bu.transform.rotation = Quaternion.LookRotation(direction);
                bulletarry[bunum].velocity = bulletarry[bunum].bu.transform.forward;
                bulletarry[bunum].time = 0;
                bulletarry[bunum].show();
                bunum = (bunum + 1) % BUSIZE;
                if (!gs.isGlasses)
                {
                    fire.SetActiveRecursively(true);
                }
            }
        }
        // Restarts the shot-interval timer and the 0.2-second recoil window.
        stdis = 0;
        shaketime = .2f;
        shakenum = 0;

    }
    //结束射击
    private void endShot()
    {
        // Hides every bullet. The main camera is turned off before the bullet camera and its
        // parent are turned on. Recoil timers reset, the gun is reactivated, and the flash is
        // hidden.
        for (int i = 0; i < bulletarry.Length; i++)
        {
            bulletarry[i].hide();
        }
        //切换到butcamera之前，将maincamera隐藏
        GlobeScript.instance.maincamera.SetActiveRecursively(false);
        GlobeScript.instance.butcamera.transform.parent.gameObject.active = true;
        GlobeScript.instance.butcamera.SetActiveRecursively(true);
        stdis = 0;
        shaketime = .2f;
        shakenum = 0;
        GlobeScript.instance.gunnow.SetActiveRecursively(true);
        //若风景枪射到了最后一个敌人，miniFire不显示
        fire.SetActiveRecursively(false);
    }
    /// <summary>
    /// 换弹夹
    /// </summary>
    public void reloadbullet()
    {
        // Leaves glasses mode and hides the reload hand. The magazine refills at once; the reload
        // time only drives the shade display.
        if(GlobeScript.instance.isGlasses)
        {
            GlobeScript.instance.UIplay.setGlasses(false);
        }
        GlobeScript.instance.UIplay.uiGetter.hand.active = false;
        reloadTime = GameData.GetGunReload(GlobeScript.instance.gunnum);
        StartCoroutine(reloadUpdate());
        bulletNum = 0;
        GlobeScript.instance.UIplay.setBullet(gunBulletNum - bulletNum);
        GlobeScript.instance.gunAnim.showBullet();
        if (guntype == 1)
        {
            MonoInstance<AudioManager>.instance.play(Sounds.reloadRush);
        }
        else if (guntype == 2)
        {
            MonoInstance<AudioManager>.instance.play(Sounds.reloadHand);
        }
        else
        {
            MonoInstance<AudioManager>.instance.play(Sounds.reloadAwpAndRefile);
        }
    }
    /// <summary>
    /// 换弹夹的特效更新
    /// </summary>
    /// <returns></returns>
    IEnumerator reloadUpdate()
    {
        // Each frame the remaining seconds go to setReloadShade and scaled frame time is
        // subtracted. The loop stops early when isButime is set, and the shade is hidden after
        // either exit.
        while (reloadTime > 0)
        {
            GlobeScript.instance.UIplay.setReloadShade(reloadTime);
            reloadTime -= Time.deltaTime;
            if (GlobeScript.instance.isButime)
                break;
            yield return null;
        }
        GlobeScript.instance.UIplay.uiGetter.reloadShade.active = false;
    }
   
    /// <summary>
    /// 爆头幅度高亮处理
    /// </summary>
    /// <returns></returns>
    IEnumerator headShot()
    {
        // Progress is measured with Update's unscaled delta, and pause loops freeze it. The stages
        // are: zoom toward half FOV plus 2 until time drops from 0.8 to 0.3, then 0.05 time scale
        // toward half FOV until 0.27, then 0.5 time scale back to preFov until 0. Example: preFov
        // 60 gives targets 32, 30 and then 60.
        float time = .8f;
        while (time > .3f)
        {
            this.camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, preFov / 2 + 2,
                                                                Time.deltaTime * 40);
            time -= delta;
            // If the FOV gets within 1 of the target early, time stays above 0.3, so the
            // slow-motion stage lasts longer.
            if (camera.fieldOfView < preFov / 2 + 3)
                break;
            yield return null;
        }
        while (GlobeScript.instance.gameScene.isPause)
        {
            yield return null;
        }
        Time.timeScale = .05f;
        while (time > .27f)
        {
            while (GlobeScript.instance.gameScene.isPause)
            {
                yield return null;
            }
            this.camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, preFov / 2,
                                                         Time.deltaTime * 10);
            time -= delta;
            yield return null;
        }
        while (GlobeScript.instance.gameScene.isPause)
        {
            yield return null;
        }
        Time.timeScale = .5f;
        while (time > 0)
        {
            while (GlobeScript.instance.gameScene.isPause)
            {
                yield return null;
            }
            this.camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, preFov,
                                                         Time.deltaTime * 100);
    
            time -= delta;
            yield return null;
        }
        // Restores normal time and snaps back to preFov.
        Time.timeScale = 1;
        this.camera.fieldOfView = preFov;
        
    }
    public void startHeadShot()
    {
        // preFov must already hold the normal FOV, because the coroutine ends by setting the
        // camera to it.
        StartCoroutine(headShot());
    }
   
    
}
