/*
 * Plays, stops, pauses and resumes sound effects held as scene objects in sounds, indexed by a
 * Sounds value cast to int. play and stop return early when Globedata.sfxFlag is off or the slot
 * is empty. pause records in flag which sources were playing, so recover restarts only those.
 */
using UnityEngine;

public class AudioManager: MonoInstance<AudioManager>
{
	public GameObject[] sounds;
	bool[] flag;
	void Awake(){
		base.Awake();
		// flag must match sounds in length because pause and recover index both with the same i.
		flag = new bool[sounds.Length];
	}
	
	public void play(Sounds soundId){
		if(!Globedata.sfxFlag){ 
			return ;
		}
		
		int num = (int)soundId;
		if(sounds[num] == null){
			return ;
		}
		
		sounds[num].GetComponent<AudioSource>().Stop();
		sounds[num].GetComponent<AudioSource>().Play();
	}
	
	
	public void stop(Sounds soundId){
		if(!Globedata.sfxFlag){
			return ;
		}
		int num = (int)soundId;
		if(sounds[num] == null){
			return ;
		}
		sounds[num].GetComponent<AudioSource>().Stop();
	}
	
	public void pause () {
        for(int i = 0; i < sounds.Length; i++){
			flag[i] = false;
			if(sounds[i] == null){
				continue;
			}
			if(sounds[i].GetComponent<AudioSource>().isPlaying){
				sounds[i].GetComponent<AudioSource>().Pause();
				flag[i] = true;
			}
		}
    }
     
    public void recover () {
        for(int i = 0; i < sounds.Length; i++){
			// shotRush is never restarted here, even when pause found it playing.
			if(i == (int)Sounds.shotRush)continue;
			if(flag[i]){
				sounds[i].GetComponent<AudioSource>().Play();
			}
		}
    }
}
