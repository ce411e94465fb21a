using UnityEngine;

// Require AudioSOrce object, and set by script before any Awake calls
[RequireComponent(typeof(AudioSource))]
public class ManagerSound : MonoBehaviour {

	private AudioSource AS;

	public string clipsOnAwake;			// Sonidos que se reproducen "on awake"
	public string clipsByCode;			// Sonidos a reproducir desde otro script
		
	
	// Use this for initialization
	void Start () {
		
		AS = GetComponent<AudioSource>();
		AS.playOnAwake	= false;			// Disable on awake sound of component
		
		if (clipsOnAwake != null)
			playSound(clipsOnAwake);	
					
	}
	
	// Reproduce sonidos
	private void playSound(string path){
		
		// Busca punto y coma para seleccionar sonido de manera aleatoria
		if (path.Contains(";")){
			// The format is "prefix;a,b": each name is appended to the prefix. For example,
			// "Sfx/hit;1,2" loads Sfx/hit1 or Sfx/hit2 at random.
			string randomClipsPath = path.Split (';')[1];	
			path = path.Split (';')[0];
			
			int numClips = randomClipsPath.Split (',').Length;
			AudioClip[] audioClipsArray = new AudioClip[numClips];
						
			for (int i = 0; i < numClips; i++){
				audioClipsArray[i] = Resources.Load(path + randomClipsPath.Split (',')[i]) as AudioClip;
			}
			
			if (audioClipsArray.Length>0){
				// The integer Range excludes its max, so every index can be chosen; a failed load
				// leaves that slot null.
				int rnd = UnityEngine.Random.Range(0, audioClipsArray.Length);
				AS.clip 		= audioClipsArray[rnd];
				AS.Play();
			}
		}
		else{
			AudioClip audioClip = Resources.Load(path) as AudioClip;
			if ( audioClip != null){
				AS.clip 	= audioClip;
				AS.Play();
			}
		}
	}

	/// <summary>
	/// Play sound by code definion on Codes.
	/// </summary>
	public void playSoundByCode(){
		playSound(clipsByCode);
	}

}
