using UnityEngine;

using System.Net;


public class checkInternet : MonoBehaviour
{
 
	// Use this for initialization
	void Awake ()
    {
        StartCoroutine("check");
	}
	
	// Update is called once per frame
	void Update ()
    {
      
	}

    void check()
    {
    }
   /// <summary>
   /// Returns true only for a 2xx response other than 299; any exception, including no connection,
   /// gives false.
   /// </summary>
   public bool GetHtmlFromUri(string resource)
    {


        bool isSuccess = false;
        // Create sits outside the try, so a malformed or unsupported URI throws to the caller
        // instead of returning false.
        HttpWebRequest req = WebRequest.Create(resource) as HttpWebRequest;
        // allow for no internet or failed request
        try
        {

            using (HttpWebResponse resp = req.GetResponse() as HttpWebResponse)
            {


                bool isSuccessStatus = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
                
                if (isSuccessStatus)
                {
                    isSuccess = true;
                }
            }
        }
        catch
        {
            //no internet
            return false;
        }

        return isSuccess;
    }
}
