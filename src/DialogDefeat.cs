/*
 * Plays the defeat screen. Start sets the lose flag, shows the background and buttons, and builds
 * 4 to 6 hidden copies of two hole templates at random positions and angles before playing the
 * defeat sound. Update then reveals the copies one after another as holeTime falls.
 */
using UnityEngine;

public class DialogDefeat : MonoBehaviour {

	public int holeNum = 0;
	public GameObject bg;
	public GameObject hole1;
	public GameObject hole2;
	public GameObject buttonRoot;
	public GameObject bgDefeat;
	private bool holeFlag = false;
	private GameObject[] holeArry;
	public float holeTime = 0;

	private void Start () {
		Globedata.isLose = true;
		bg.SetActiveRecursively(true);
		buttonRoot.SetActiveRecursively(true);
		bgDefeat.SetActiveRecursively(true);
		hole1.SetActiveRecursively(false);
		hole2.SetActiveRecursively(false);
		// Integer Random.Range excludes its maximum, so holeNum is 4, 5 or 6, and Range(0, 2)
		// picks template 0 or 1.
		holeNum = Random.Range(4,7);
		holeArry = new GameObject[holeNum];
		for(int i=0;i<holeNum;i++){
			if(Random.Range(0, 2)==0){
				holeArry[i] = Instantiate(hole1,hole1.transform.position,hole1.transform.rotation) as GameObject;
			}else{
				holeArry[i] = Instantiate(hole2,hole2.transform.position,hole2.transform.rotation) as GameObject;
			}
			holeArry[i].transform.parent = gameObject.transform;
			holeArry[i].transform.localScale = Vector3.one;
			float px=0;
			float py=0;
			// Holes cycle through three areas by i%3: a wide band at positive y, a right band at
			// negative y and a left band at negative y. For example, i=4 gives i%3 of 1 and x
			// between 200 and 350.
			if(i%3==0){
				px = Random.Range(-350,350);
				py = Random.Range(80,100);
			}else if(i%3==1){
				px = Random.Range(200,350);
				py = Random.Range(-90,-150);
			}else{
				px = Random.Range(-200,-350);
				py = Random.Range(-90,-150);
			}
			holeArry[i].transform.localPosition = new Vector3(px,py,0);
			holeArry[i].transform.localEulerAngles = new Vector3(0,0,Random.Range(0,360));
			// Copies start hidden so that Update can reveal them; the two templates stay hidden
			// throughout.
			holeArry[i].SetActiveRecursively(false);
			
		}
		MonoInstance<AudioManager>.instance.play(Sounds.defeat);
	}

	/// <summary>
	/// holeTime counts down from its starting value, and each 0.2 seconds another hole appears: every
	/// hole whose delay is passed is shown; the flag stops the loop once the last one is shown.
	/// </summary>
	void Update () {
		if(!holeFlag){
			holeTime -= Time.deltaTime;
			// Scanning down from the highest index finds the largest i whose delay has passed,
			// then shows holes 0 to i. For example, holeTime -0.5 reveals holes 0 to 2, and
			// nothing appears until holeTime drops below 0.
			for(int i=holeNum-1;i>=0;i--){
				if(holeTime<-i*0.2f){
					for(int j=0;j<=i;j++){
						holeArry[j].SetActiveRecursively(true);
					}
					if(i==holeNum-1){
						holeFlag = true;
					}
					break;
				}
			}
		}
	}
}
