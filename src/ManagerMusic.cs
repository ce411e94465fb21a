using UnityEngine;

/// <summary>
/// Carousel of song buttons: index picks the button slot and drives the dance, numSong picks the
/// clip loaded from Resources/Songs by button name.
/// </summary>
public class ManagerMusic : MonoBehaviour {

	private int index;
	public  GameObject[] songs;
	public  Animation panelIpod;
	private int numSong;
	private AudioSource audioSource;
	private GameObject madre;
	private bool isPause;

	private AnalyticsTimerItem AnalyticsTI;

	// Use this for initialization
	void Awake () {
		this.audioSource = gameObject.GetComponent<AudioSource> ();
		transform.parent.GetComponent<UIPanel> ().Refresh ();
		this.AnalyticsTI = this.gameObject.GetComponent<AnalyticsTimerItem> ();
	}

	/// <summary>
	/// Every enable starts from the first song and plays it at once, so reopening the player always
	/// restarts on song 0.
	/// </summary>
	void OnEnable () {
		index = 0;
		numSong = 0;
		this.isPause = false;

		this.playSong ();
	}

	/// <summary>
	/// Stops the song and the dance, resets index and slides the grid back to slot 0.
	/// </summary>
	void OnDisable () {
		index = 0;
		this.stopSong ();
		this.changeSong ();
	}

	// Use this for initialization
	void Start () {
		this.madre = GameObject.FindGameObjectWithTag ("Madre");
	}
	
	// Update is called once per frame
	void Update () {


	}


	/// <summary>
	/// Wraps forward: with 4 songs, index 3 goes to 0.
	/// </summary>
	public void nextSong(){
		this.index++;
		if (this.index >= this.songs.Length) {
			this.index = 0;
		}

		this.changeSong ();
	}

	/// <summary>
	/// Wraps backward: index 0 goes to songs.Length - 1.
	/// </summary>
	public void prevSong(){
		this.index--;
		if (this.index < 0) {
			this.index = this.songs.Length -1;
		}
		
		this.changeSong ();
	}
	
	/* Esta función será la encargada de mover los botones pasandole el 
	 * index de la cancion a la pocision de la cancion
	 * */
	private void changeSong(){

		// Each slot is one grid cell wide, so slot n sits at x = -width * n; with cellWidth 200,
		// slot 2 is at -400.
		float width = this.gameObject.GetComponent<UIGrid> ().cellWidth;

		// Only slots 0 to 3 are handled; any higher index moves nothing and leaves numSong on the
		// previous song.
		switch(this.index){
			case 0:
				iTween.MoveTo (this.gameObject, iTween.Hash ("x", 0, "time", 1, "islocal", true));
				this.numSong = 0;
				break;
			case 1:
				iTween.MoveTo (this.gameObject, iTween.Hash ("x", -width, "time", 1, "islocal", true));
				this.numSong = 1;
				break;
			case 2:
				iTween.MoveTo (this.gameObject, iTween.Hash ("x", -width*2, "time", 1, "islocal", true));
				this.numSong = 2;
				break;
			case 3:
				iTween.MoveTo (this.gameObject, iTween.Hash ("x", -width*3, "time", 1, "islocal", true));
				this.numSong = 3;
				break;
			default:
				break;
		}
		
		// A paused player only slides to the new slot; playback waits for the play button.
		if (!this.isPause) {
			this.playSong ();
		}
	}
	
	
	
	/* Esta función la usaremos para reproducir musica o parar 
	 * la musica y las animaciones de baile de la madre
	 * */
	void play(GameObject btn){

		this.isPause = false;

		// The play_on sprite's visibility doubles as the play state: visible means playing, so a
		// tap on a visible sprite stops.
		UI2DSprite imgPlay = btn.transform.FindChild ("play_on").GetComponent<UI2DSprite> ();
		
		if (imgPlay.enabled) {
			imgPlay.enabled = false;
			this.stopSong();
		} else {
			imgPlay.enabled = true;
			this.playSong();
		}

	}
	
	private void playSong(){

		this.audioSource.clip = Resources.Load("Songs/"+ this.songs[this.numSong].name) as AudioClip;
		this.panelIpod.Play ("ipod_altavoz_idle_on");

		// Every clip starts 62.5 seconds in, so each song needs to be longer than that.
		this.audioSource.time = 62.5f;
		this.audioSource.Play ();

		// Start may not have run yet when OnEnable plays the first song, so the mother is looked
		// up here as well.
		if (this.madre == null) {
			this.madre = GameObject.FindGameObjectWithTag("Madre");
		}

		// The dance follows index, not numSong; the two only differ when index is past slot 3.
		this.madre.GetComponent<ManagerMadre>().activarBaile (index);

		// Closes the previous song's timer before opening one named after the new song.
		this.AnalyticsTI.endTimer();
		this.AnalyticsTI.initTimer(this.songs[this.numSong].name);
	}

	private void stopSong(){
		
		this.panelIpod.Play ("ipod_altavoz_idle_off");

		this.isPause = true;
		this.audioSource.Stop ();

		if (this.madre == null) {
			this.madre = GameObject.FindGameObjectWithTag("Madre");
		}
		
		this.madre.GetComponent<ManagerMadre>().desactivarBaile ();

		this.AnalyticsTI.endTimer();
	}

}
