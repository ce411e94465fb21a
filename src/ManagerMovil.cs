/*
 * Hosts a draggable mobile hung from this object. setMovil adds a prefab named after the clicked
 * object as a child, copies that prefab's BoxCollider size and center onto this object's own
 * collider, disables the prefab's collider, then plays its animation and a sound. Dragging toggles
 * bebeSonrie on the first nino_negro baby and clamps the position after each move. playSound takes
 * its clip from clipsRandom, which may list several clip suffixes to pick from at random.
 */
using UnityEngine;

public class ManagerMovil : UIDragDropItem
{
	public float xLeftLimit = -725f;
	public float xRightLimit =  725f;
	public float yUpperLimit = 1265f;
	public float yBottomLimit = 950f;
	/// <summary>
	/// Either one Resources path, or a prefix and a comma list of suffixes separated by a
	/// semicolon, as parsed in playSound.
	/// </summary>
	public string clipsRandom ;
	
	private GameObject currentMovil;
	private GameObject movilPadre;
	private Transform myTransform;
	
	private BoxCollider boxCollider;

	private Animator animatorBebe;
	private AudioSource AS;

	void Awake()
	{
		myTransform = transform;

		// A zero-size collider is added at start and stays that way until setMovil sizes it to a
		// loaded mobile.
		gameObject.AddComponent<BoxCollider>();
		boxCollider = gameObject.GetComponent<BoxCollider>();
		boxCollider.size = Vector3.zero;
		
		animatorBebe = GameObject.FindWithTag("nino_negro").GetComponent<Animator>();
        AS = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	
	public void setMovil(GameObject go)
	{
		string movil = go.name;
		
		//Cargamos el prefabs del movil
		if (currentMovil != null)
			Destroy(currentMovil);
		
		// The previous child is destroyed first so one mobile hangs here. The new one loads from
		// Prefabs/<name> and is parented under this object.
		currentMovil = NGUITools.AddChild(gameObject, Resources.Load("Prefabs/" + movil) as GameObject);
		BoxCollider myBigBoxCollider = currentMovil.GetComponent<BoxCollider>();
		// The child's box is disabled and copied onto this object's collider, so the draggable
		// area matches the mobile.
		myBigBoxCollider.enabled = false;
		boxCollider.size = new Vector3(myBigBoxCollider.size.x, myBigBoxCollider.size.y,myBigBoxCollider.size.z);
		boxCollider.center = new Vector3(myBigBoxCollider.center.x, myBigBoxCollider.center.y, myBigBoxCollider.center.z);

		// Finds the Animation of the newly added mobile.
		Animation movilAnimation = currentMovil.GetComponentInChildren<Animation>();
		Debug.Log(movilAnimation);

		if (movilAnimation != null)
			movilAnimation.Play();
		
		playSound(clipsRandom);
	}

	
	public void borrarMovil()
	{
		if (currentMovil != null)
			Destroy(currentMovil.gameObject);
	}
	
	protected override void OnDragDropStart ()
	{
		animatorBebe.SetBool("bebeSonrie",true);
		
		if (mDragScrollView != null)
			mDragScrollView.enabled = false;
		
		if (mCollider != null)
			mCollider.enabled = false;
		
		// Save the touch ID
		mTouchID = UICamera.currentTouchID;
		
		// Save the original values
		mParent = mTrans.parent;
		mRoot = NGUITools.FindInParents<UIRoot>(mParent);
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);
		
		NGUITools.MarkParentAsChanged(gameObject);
		if (mTable != null) mTable.repositionNow = true;
		if (mGrid != null) mGrid.repositionNow = true;
	}
	
	protected override void OnDragDropMove(Vector3 delta)
	{
		base.OnDragDropMove(delta);
		// Clamped right after each move rather than every frame.
		checkDragLimit();
	}
	
	protected override void OnDragDropRelease (GameObject surface)
	{
		animatorBebe.SetBool("bebeSonrie",false);
		base.OnDragDropRelease(surface);
	}
	
	/// <summary>
	/// For example, with the defaults a y of 900 is raised to 950 and an x of 800 lowered to 725.
	/// </summary>
	private void checkDragLimit()
	{
		Vector3 myLocalPosition = myTransform.localPosition;

		if (myLocalPosition.x > xRightLimit)
			myLocalPosition.x = xRightLimit;
		else if (myLocalPosition.x < xLeftLimit)
			myLocalPosition.x = xLeftLimit;

		if (myLocalPosition.y > yUpperLimit)
			myLocalPosition.y = yUpperLimit;
		else if (myLocalPosition.y < yBottomLimit)
			myLocalPosition.y = yBottomLimit;
        
        myTransform.localPosition = myLocalPosition;
	}
	
	private void touchMovil()
	{
		// Searches this object and its children, so with no Animation found the touch does nothing
		// at all.
		Animation movilAnimation = gameObject.GetComponentInChildren<Animation>();
		
		if (movilAnimation != null)
		{
			animatorBebe.Play("bebe_sonrie");
	        movilAnimation.Play();
	        
	        playSound(clipsRandom);
		}
	}

	private void playSound (string path)
	{
		// For example, a path "A/;x,y" loads A/x and A/y and plays one at random. Only the texts
		// before and after the first semicolon are used.
		if (path.Contains(";"))
		{
			string[] pathParts = path.Split(new char[]{';'});

			path = pathParts[0];

			string[] rnd = pathParts[1].Split(new char[]{','});

			int cuantosClips = rnd.Length;
			AudioClip[] audio = new AudioClip[cuantosClips];

			for (int i = 0; i < cuantosClips; i++)
			{
				audio[i] = Resources.Load(path + rnd[i]) as AudioClip;
			}

			if (audio.Length > 0)
			{
				// The integer Random.Range excludes its upper bound, so any index from 0 to
				// Length-1 can be picked.
				int rndClip = Random.Range(0, audio.Length);
				AS.clip = audio[rndClip];
				AS.Play();
			}
		}
		else
		{
			// Without a semicolon the whole string is one path, and a missing clip leaves AS
			// untouched.
			AudioClip audioClip = Resources.Load(path) as AudioClip;
			if (audioClip != null)
			{
				AS.clip = audioClip;
				AS.Play();
			}
		}
	}
}
