using UnityEngine;

public class SoundController : MonoBehaviour 
{
	private bool bgm;
	public AudioClip acBGM;
	private AudioSource asBGM;
	private float volumeBGM=0.04f;
	
	public void PlayBGM(bool play)
	{
		// Starts or stops only on a change, so repeated calls don't restart the track.
		if(bgm!=play){
			if(play)
				asBGM.Play();
			else{
				asBGM.Stop();
			}
		}
		bgm=play;
	}
	
	void Awake()
	{
		//get preferences
		bgm=MainGUI.Int2Bool(PlayerPrefs.GetInt("Option.BGM"));
		
		//set up Audiosource
		asBGM=gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
		asBGM.loop=true;
		asBGM.playOnAwake=true;
		asBGM.clip=acBGM;
		asBGM.volume=volumeBGM;
		asBGM.rolloffMode=AudioRolloffMode.Custom;
	}
	
	// Use this for initialization
	void Start () 
	{
		if(bgm){
			asBGM.Play();}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
