/*
 * Plays a slow-motion shot from the gun head to GlobeScript's fianlpoint, with this camera chasing
 * the bullet. Start aims the gun and spawns the bullet, trail and muzzle particle. It also slows
 * time to 0.02 and places the camera beside the gun. Update steps through followFlag phases: watch
 * the bullet leave, then glide behind it in near-frozen time, then speed back up while following.
 * moveBullet detects impact, spawns a hole and damages the target. It then switches to the end
 * phases, which ease time back up and call gameover once.
 */
using UnityEngine;
public class Butime : MonoBehaviour {
	GameObject bullet;
	public GameObject bullet1;
	public GameObject bullet2;
	public AnimationCurve timeScale;
	public AnimationCurve timeScale1;
	public GameObject camBut;
	public GameObject tail2;
	public GameObject fireParticle;
	Vector3 angle = new Vector3(0, 0,1);
	
	/// <summary>
	/// World units per second of game time along vec; phase 2 raises it to 20.
	/// </summary>
	int speed = 5;                                                 //param
	Vector3 st;
    RaycastHit hitInfo;
	Vector3 vec;
	int len;
	bool overFlag;
	/// <summary>
	/// Phase value: 0 watching, 1 catching up, 2 following, 3 after impact, 4 ending, 5 done.
	/// </summary>
	int followFlag;
	float dis;
	float predis;
	int rotspeed = 4000;
	Vector3 followVec;
	Vector3 followVec1;
	MotionBlur mb;
	Target tar;
    void Start () {
		mb=GetComponent<MotionBlur>();
		// Motion blur is switched off on small or weaker phones. Phase 2 still reads blurAmount,
		// so the component must be present even when disabled.
		if (GlobalDefine.IsSmallPhone() || (!GlobalDefine.IsGoodPhone())) {
			mb.enabled=false; 
		}
		Transform gun = MonoInstance<GlobeScript>.instance.gunnow.transform.FindChild("head").transform;
		foreach (Transform h in MonoInstance<GlobeScript>.instance.gunnow.GetComponentsInChildren<Transform>()) {
			// All gun parts move to layer 10.
			h.gameObject.layer=10;
		}
		MonoInstance<GlobeScript>.instance.UIplay.setGameuiFalse();
        st = gun.position;
        MonoInstance<GlobeScript>.instance.gunnow.transform.rotation = Quaternion.LookRotation(MonoInstance<GlobeScript>.instance.fianlpoint - st);
        st = gun.position;
        MonoInstance<GlobeScript>.instance.isButime = true;
		// Start runs at 0.02 time scale, so the bullet covers 5 × 0.02 = 0.1 units per real second
		// at first.
		Time.timeScale=0.02f;
		followFlag=0;
		// Starting floor for the closest-distance check. A bullet already more than 100 away would
		// trigger phase 1 on the first frame.
		predis=100f;
		camera.fieldOfView=20;
		Vector3 camUp = Vector3.Cross(gun.forward,gun.up);
		// The side vector comes from crossing the gun's forward and up, so the camera sits 0.3
		// ahead of the head and 0.5 to one side.
		transform.position = st + 0.3f * (gun.forward) + 0.5f*camUp;
		followVec = -0.3f * (gun.forward);
		vec=(MonoInstance<GlobeScript>.instance.fianlpoint - st).normalized;
        // Gun type 3 uses the second bullet model, and moveBullet also skips its spin.
        if (MonoInstance<GlobeScript>.instance.guntype == 3)
        {
            bullet = Instantiate(bullet2, st, Quaternion.LookRotation(MonoInstance<GlobeScript>.instance.fianlpoint - st)) as GameObject;
        }
        else
        {
            bullet = Instantiate(bullet1, st, Quaternion.LookRotation(MonoInstance<GlobeScript>.instance.fianlpoint - st)) as GameObject;
        }
        MonoInstance<GlobeScript>.instance.UIplay.setFalseInButime();
        bullet.SetActiveRecursively(true);
        tail2.transform.position = bullet.transform.position;
        tail2.transform.rotation = bullet.transform.rotation;
        // The trail is parented to the bullet and travels with it until impact detaches it.
        tail2.transform.parent = bullet.transform;
        tail2.SetActiveRecursively(true);
        fireParticle.transform.position = bullet.transform.position;
        fireParticle.transform.rotation = bullet.transform.rotation;
        fireParticle.SetActiveRecursively(true);
        camBut.SetActiveRecursively(true);
        MonoInstance<AudioManager>.instance.play(Sounds.butime);
    }
	
	void Update () {
		// While paused, nothing moves and no phase advances.
		if(MonoInstance<GlobeScript>.instance.gameScene.isPause){
			return;
		}
		if (followFlag == 3) {
			// Time scale creeps 1% of the way toward 0.1 each frame from the 0.01 set at impact.
			// It passes 0.06 after about 81 frames, then jumps to 0.5 for the ending.
			Time.timeScale = Mathf.Lerp(Time.timeScale,0.1f,0.01f);
			camera.transform.position=Vector3.Slerp(camera.transform.position,camera.transform.position+followVec1,0.3f);
			transform.LookAt(bullet.transform);
			if(Time.timeScale>0.06f){
				followFlag=4;
				Time.timeScale=0.5f;
			}
		}
		if(followFlag==4){
			followFlag=5;
			gameover();
			return;
		}
		// After impact the bullet stops, and only phases 3 to 5 run.
		if(overFlag){
			return;
		}
		// The bullet first closes on the camera. Once it is farther than its closest distance so
		// far, it has passed by, and the chase begins.
		if(followFlag==0 && Vector3.Distance(bullet.transform.position,camera.transform.position)>predis){
			followFlag=1;
		}
		if(followFlag==1){
			// Time slows toward 0.001 while the camera slides to 0.3 behind the bullet. Phase 2
			// starts once the camera is within 0.4 of that spot.
			Time.timeScale = Mathf.Lerp(Time.timeScale,0.001f,0.01f);
			camera.transform.position = Vector3.Slerp(camera.transform.position,bullet.transform.position + followVec,0.01f);
			if(Vector3.Distance(camera.transform.position,bullet.transform.position + followVec)<0.4f)
			{
				followFlag=2;
			}
		}
		if(followFlag==2){
			speed=20;
			Time.timeScale = Mathf.Lerp(Time.timeScale,1f,0.1f);
			if(mb != null){
				mb.blurAmount = Mathf.Lerp(mb.blurAmount,0f,0.02f);
			}
			// The camera only locks back onto the bullet once blur has faded below 0.8.
			if(mb.blurAmount<0.8f){
				camera.transform.position = Vector3.Slerp(camera.transform.position,bullet.transform.position + followVec,0.03f);
			}
		}
		moveBullet();
		if(followFlag==0){
			// Updated after moveBullet so the comparison uses this frame's bullet position.
			predis = Mathf.Min(predis,Vector3.Distance(bullet.transform.position,camera.transform.position));
		}
		camBut.transform.position=transform.position;
		camBut.transform.rotation=transform.rotation;
	}
	void moveBullet(){

		dis=(bullet.transform.position-st).magnitude;
		if(MonoInstance<GlobeScript>.instance.guntype!=3)
		{
			bullet.transform.Rotate(-angle*Time.deltaTime*rotspeed);
		}
		Vector3 pre=bullet.transform.position;
		
		bullet.transform.position+=vec*Time.deltaTime*speed;
		// Impact is detected as distance from the muzzle going past the distance to fianlpoint,
		// not by a raycast.
		if(Vector3.Distance(bullet.transform.position,st)>Vector3.Distance(MonoInstance<GlobeScript>.instance.fianlpoint,st)){
			followVec1=transform.right*0.1f + transform.forward*0.1f;
			Time.timeScale=0.01f;
			tail2.SetActiveRecursively(false);
			followFlag=3;
			overFlag=true;
            tar =(Target) MonoInstance<GlobeScript>.instance.targetarry[MonoInstance<GlobeScript>.instance.finalnum].transform.GetComponent("Target");
			GameObject newhole = Instantiate(MonoInstance<GlobeScript>.instance.hole,MonoInstance<GlobeScript>.instance.fianlpoint,Quaternion.LookRotation(MonoInstance<GlobeScript>.instance.normal)) as GameObject;
			// Parenting the hole to the hit target keeps it attached when the target moves.
			newhole.transform.parent=MonoInstance<GlobeScript>.instance.targetarry[MonoInstance<GlobeScript>.instance.finalnum].transform;
			tail2.transform.parent=null;
			bullet.SetActiveRecursively(false);
			if(tar!=null){
				tar.addblood(MonoInstance<GlobeScript>.instance.finalIsHead);
			}
		}
		transform.LookAt(bullet.transform);
	}
	/// <summary>
	/// Decides the result by level type. Type 1 checks score against levelScore[2], and type 2
	/// checks extra[2]. Types 4 and 5 always report a win, and type 3 does nothing. starNum is only
	/// ever raised here, never reset.
	/// </summary>
	void gameover() {
		if (MonoInstance<GlobeScript>.instance.levelType == 1) {
			if (MonoInstance<GlobeScript>.instance.UIplay.getScore()>=MonoInstance<GlobeScript>.instance.levelScore[2]) {
				MonoInstance<GlobeScript>.instance.starNum=1;
			}
			MonoInstance<GlobeScript>.instance.UIplay.GameOver(MonoInstance<GlobeScript>.instance.starNum>0);

		} else if (MonoInstance<GlobeScript>.instance.levelType == 2) {
			if(MonoInstance<GlobeScript>.instance.extra[2]>=MonoInstance<GlobeScript>.instance.levelScore[2]){
				MonoInstance<GlobeScript>.instance.starNum=1;
			}
			MonoInstance<GlobeScript>.instance.UIplay.GameOver(MonoInstance<GlobeScript>.instance.starNum>0);
		} 
		else if (MonoInstance<GlobeScript>.instance.levelType == 3) {

		} else if (MonoInstance<GlobeScript>.instance.levelType == 4) {
			//真实战场
			MonoInstance<GlobeScript>.instance.UIplay.GameOver(true);
		} else if (MonoInstance<GlobeScript>.instance.levelType == 5) {
			MonoInstance<GlobeScript>.instance.starNum=1;
			MonoInstance<GlobeScript>.instance.UIplay.GameOver(true);
		}
	}
}
