/*
 * Runs the timed pay-item effects and the auto-aim camera for the play scene. Start copies the
 * stored count of each of the four item slots into the UIplay buttons. Each Update counts down the
 * time of every active item, shows it on its button, and clears the flag when the time runs out.
 * While autoAim is on, a ray from the main camera looks for a live target whose collider name
 * starts with "hs" or "bs". Once one is found, the shared camera rotation cameul is turned toward
 * it until Target.dead clears isAutoAim. All of this stops while isButime is set.
 */
using UnityEngine;

public class Payprops:MonoBehaviour 
{
	/// <summary>
	/// autoAim turns the item on; isAutoAim is true only while a target is locked, and aimNum holds
	/// that target's index in targetarry.
	/// </summary>
	public bool autoAim;
	public bool isAutoAim;
	public int aimNum;
	private RaycastHit hitInfo;
	private Vector3 dir;
	public bool isDouble;
	public bool isInfinite;
	public bool isEnergy;
	public float aimTime;
	public float doubleTime;
	public float infiniteTime;
	public float energyTime;
	private int speed = 100;
	void Start () 
    {
        // Slot i reads the count saved under a key built from slot number i + 1. Slot order
        // matches setPropsTime below: 0 energy, 1 double, 2 aim, 3 infinite.
        for (int i = 0; i < 4; i++)
        {
            int propNum = i + 1;
            GlobeScript.instance.UIplay.setPropsNum(i,GameData.GetGameData(DataName.propsNum + "400" + propNum,0));
        }
    }
	void Update () 
    {
		// Returning here also freezes the item timers.
		if (GlobeScript.instance.isButime) 
        {
			return;
		}
        if (GlobeScript.instance.payProps.isEnergy)
        {
            // The time is drawn before it is decreased. When it drops below zero, the flag clears
            // and setPropsBg hides the countdown overlay. The time itself is not reset here, so
            // whatever turns the item on must also set it.
            GlobeScript.instance.UIplay.setPropsTime(0,energyTime);
            energyTime -= Time.deltaTime;
            if (energyTime < 0)
            {
                GlobeScript.instance.payProps.isEnergy = false;
                GlobeScript.instance.UIplay.setPropsBg(0);
            }
        }
        if (GlobeScript.instance.payProps.isDouble)
        {
            GlobeScript.instance.UIplay.setPropsTime(1, doubleTime);
            doubleTime -= Time.deltaTime;
            if (doubleTime < 0)
            {
                GlobeScript.instance.payProps.isDouble = false;
                GlobeScript.instance.UIplay.setPropsBg(1);
            }
        }
        if (GlobeScript.instance.payProps.autoAim)
        {
            GlobeScript.instance.UIplay.setPropsTime(2, aimTime);
            aimTime -= Time.deltaTime;
            if (aimTime < 0)
            {
                GlobeScript.instance.payProps.autoAim = false;
                GlobeScript.instance.UIplay.setPropsBg(2);
            }
        }
        if (GlobeScript.instance.payProps.isInfinite)
        {
            GlobeScript.instance.UIplay.setPropsTime(3, infiniteTime);
            infiniteTime -= Time.deltaTime;
            if (infiniteTime < 0)
            {
                GlobeScript.instance.payProps.isInfinite = false;
                GlobeScript.instance.UIplay.setPropsBg(3);
            }
        }
		// This works in two phases: while isAutoAim is false it searches along the camera's
		// forward ray, and once a target is locked it tracks it.
		if (autoAim) 
        {
			if (isAutoAim) 
            {
				dir = GlobeScript.instance.targetarry[aimNum].transform.FindChild("hscore").position - GlobeScript.instance.maincamera.transform.position;
				// The Slerp factor is Time.deltaTime * 100, so at 60 fps it is about 1.67. Slerp
				// clamps this to 1, so the camera turns fully onto the target's "hscore" child in
				// one frame.
				GlobeScript.instance.cameul = Quaternion.Slerp(GlobeScript.instance.cameul ,Quaternion.LookRotation(dir),Time.deltaTime * speed);
			} 
            else 
            {                     
				Ray ray = new Ray(GlobeScript.instance.maincamera.transform.position, GlobeScript.instance.maincamera.transform.forward);
				if(Physics.Raycast(ray,out hitInfo))
                {
					if(hitInfo.collider.name[0]=='h' && hitInfo.collider.name[1]=='s')
                    {
						// Type 2 targets and dead targets are never locked.
						if(!hitInfo.collider.transform.parent.GetComponent<Target>().isDead() 
                           && hitInfo.collider.transform.parent.GetComponent<Target>().getType()!=2)
                        {
							// idnum is used as the index into targetarry, so it must match the
							// target's slot there.
							aimNum = hitInfo.collider.transform.parent.GetComponent<Target>().idnum;
							isAutoAim = true;
						}
					}
                    else if (hitInfo.collider.name[0] == 'b' && hitInfo.collider.name[1] == 's' &&
                        hitInfo.collider.transform.parent.GetComponent<Target>().getType() != 2 && !hitInfo.collider.transform.parent.GetComponent<Target>().isDead() )
                    {
                        aimNum = hitInfo.collider.transform.parent.GetComponent<Target>().idnum;
                        isAutoAim = true;
                    } 
				}
			}
		}
	}
}
