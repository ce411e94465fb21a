using UnityEngine;

public class MainButtonHomeCollection : MonoBehaviour {

	private bool firsTime;

	/// <summary>
	/// Marks the first visit persistently; both branches then load level 1.
	/// </summary>
	public void goToHome(){
		if(!PersistenceManager.GetExecBool("HomeCollectionFirstTime"))
		{
			PersistenceManager.SaveExecBool("HomeCollectionFirstTime", true);
			Application.LoadLevel(1);
		}
		else
		{
			Application.LoadLevel(1);
		}
	}
	void LoadLevel(string _level)
	{
		
		Application.LoadLevel(1);	
	}
}
