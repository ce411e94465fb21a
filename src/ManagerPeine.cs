/*
 * On colliding with an object tagged pelo, sets that object's ManagerPelo to Peinado, which lowers
 * its despeinado level by one. Other tags are ignored.
 */
using UnityEngine;

public class ManagerPeine : MonoBehaviour
{
	void OnCollisionEnter(Collision collision)
	{
		string collisionTag = collision.gameObject.tag;
        switch (collisionTag)
        {
            case "pelo":
				ManagerPelo peloManager = collision.gameObject.GetComponent<ManagerPelo>();
				peloManager.changePelo(ManagerPelo.PeloStates.Peinado);
                break;
        }
	}
}
