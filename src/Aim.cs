/*
 * Drives a four-piece crosshair made of NGUI sprites that are placed through anchor offsets. Start
 * opens the pieces by a base spread and saves those offsets as the rest position. Update widens
 * the pieces once for each shot flagged in GlobeScript, and a little on each frame the transform
 * turns. It then eases the pieces and GlobeScript's con back toward rest, at a rate set by
 * stability.
 */
using UnityEngine;

public class Aim : MonoBehaviour
{
	public GameObject aimL;
	public GameObject aimR;
	public GameObject aimU;
	public GameObject aimD;

	private int hight;
	private int width;
	private int stability;
	private Quaternion prepos;
	private Quaternion nowpos;

	/// <summary>
	/// Rest value that GlobeScript's con is pulled back toward every frame.
	/// </summary>
	private float con;
	//这个参数表示精准度中心值
	private float al;
	private float ar;
	private float au;
	private float ad;
	private float temp;
	
	private void Awake()
	{

	}
	// Use this for initialization
	void Start()
	{
		if (Globedata.stability == null) {
			stability = MonoInstance<GlobeScript>.instance.stability;
		} else {
			stability=GameData.GetGunStability(MonoInstance<GlobeScript>.instance.gunnum);
		}
		MonoInstance<GlobeScript>.instance.con = 0.017f;        //param for accuracy
		con = 0.017f;                                //param for accuracy
		hight = Screen.height;
		width = Screen.width;
		prepos = transform.rotation;
		float dis = 0.015f;
		float disy = dis / hight * width;
		change(dis, disy);
		// These are read after change, so the rest offsets already include the 0.015 base spread.
		al = aimL.GetComponent<UISprite>().leftAnchor.absolute;
		ar = aimR.GetComponent<UISprite>().leftAnchor.absolute;
		au = aimU.GetComponent<UISprite>().bottomAnchor.absolute;
		ad = aimD.GetComponent<UISprite>().bottomAnchor.absolute;
	}
	/// <summary>
	/// Pushes left and right apart by disx times width*480/height, and up and down by disy*480.
	/// Callers pass disy = disx/height*width, so both shifts come out equal: 0.015 on 1920x1080
	/// gives (int)12.8 = 12 units each way.
	/// </summary>
	void change(float disx, float disy)
	{


		int dis = (int)(disx * Screen.width * 480 / Screen.height);
		int disyy = (int)(disy * 480);
		aimL.GetComponent<UISprite>().leftAnchor.absolute -= dis;
		aimR.GetComponent<UISprite>().leftAnchor.absolute += dis;
		aimU.GetComponent<UISprite>().bottomAnchor.absolute += disyy;
		aimD.GetComponent<UISprite>().bottomAnchor.absolute -= disyy;
	}
	// Update is called once per frame
	void Update()
	{
		nowpos = transform.rotation;
		if (MonoInstance<GlobeScript>.instance.shotflag) {
            // Clearing the flag makes each shot widen the crosshair only once. A gun type whose
            // aimdis is 0.15 raises con by 0.6.
            MonoInstance<GlobeScript>.instance.shotflag = false;
            float dis = Globedata.aimdis[MonoInstance<GlobeScript>.instance.guntype];
            float disy = dis / hight * width;
            MonoInstance<GlobeScript>.instance.con += dis * 4;
            change(dis, disy);
		}
		// The spread only grows on a turn of more than 0.05 degrees at normal time scale, so slow
		// motion adds none.
		if (Quaternion.Angle(nowpos, prepos) > 0.05f && Time.timeScale == 1)                      //still accuracy
        {
			float dis = 0.003f;
			float disy = dis / hight * width;
			change(dis, disy);
		}
        MonoInstance<GlobeScript>.instance.con = Mathf.Lerp(MonoInstance<GlobeScript>.instance.con, con, stability / 100f * Time.deltaTime);
        temp = aimL.GetComponent<UISprite>().leftAnchor.absolute;
		// The eased value is truncated to int, and the rate is stability/100 per second. For
		// example, stability 50 at 60 fps gives about 0.0083 per frame.
		aimL.GetComponent<UISprite>().leftAnchor.absolute = (int)Mathf.Lerp(temp, al, stability / 100f * Time.deltaTime);
		temp = aimR.GetComponent<UISprite>().leftAnchor.absolute;
		aimR.GetComponent<UISprite>().leftAnchor.absolute = (int)Mathf.Lerp(temp, ar, stability / 100f * Time.deltaTime);
		temp = aimU.GetComponent<UISprite>().bottomAnchor.absolute;
		aimU.GetComponent<UISprite>().bottomAnchor.absolute = (int)Mathf.Lerp(temp, au, stability / 100f * Time.deltaTime);
		temp = aimD.GetComponent<UISprite>().bottomAnchor.absolute;
		aimD.GetComponent<UISprite>().bottomAnchor.absolute = (int)Mathf.Lerp(temp, ad, stability / 100f * Time.deltaTime);
		// Right and top anchors trail left and bottom by 20, so each piece keeps a fixed 20-unit
		// size while it moves.
		aimL.GetComponent<UISprite>().rightAnchor.absolute = aimL.GetComponent<UISprite>().leftAnchor.absolute + 20;
		aimR.GetComponent<UISprite>().rightAnchor.absolute = aimR.GetComponent<UISprite>().leftAnchor.absolute + 20;
		aimU.GetComponent<UISprite>().topAnchor.absolute = aimU.GetComponent<UISprite>().bottomAnchor.absolute + 20;
		aimD.GetComponent<UISprite>().topAnchor.absolute = aimD.GetComponent<UISprite>().bottomAnchor.absolute + 20;

		prepos = nowpos;
	}
}
