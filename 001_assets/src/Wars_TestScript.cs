/*
 * Runs a network test on start: it installs a process-wide certificate policy and then runs a
 * coroutine that POSTs a form-encoded token request to Google's OAuth endpoint. The coroutine logs
 * numbered progress markers and then the response body or the error body. It also has small
 * helpers for random floats and 2D/3D distances.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.IO;
using System;

public class Wars_TestScript : MonoBehaviour
{

	//This is a script to test various new .Net features on Unity's mono environment.

	private void Start ()
	{
		// The policy is global to ServicePointManager, so it applies to every later WebRequest,
		// and it must be set before the coroutine sends.
		ServicePointManager.CertificatePolicy = new Program();

		StartCoroutine(TestFormPost());
	}
    
	IEnumerator TestFormPost()
	{
		string googleRefreshKey = string.Empty;

		Debug.Log("Part 1");

		//Post Auth call.
		WebRequest webRequest = WebRequest.Create("https://accounts.google.com/o/oauth2/token");
		webRequest.Method = "POST";
		webRequest.ContentType = "application/x-www-form-urlencoded";

		Debug.Log("Part 2");

		//Add Post Data to submit.
		string postData = string.Empty;
		// googleRefreshKey stays empty, so the code field is sent with no value.
		postData += "code=" + googleRefreshKey;
		postData += "&client_id=" + "YOUR_CLIENT_ID";
		postData += "&client_secret=" + "YOUR_CLIENT_SECRET";
		postData += "&redirect_uri=urn:ietf:wg:oauth:2.0:oob";
		postData += "&" + "grant_type=authorization_code";


		byte[] postArray = System.Text.Encoding.UTF8.GetBytes(postData);


		// Uses the UTF-8 byte count, not the string length, and is set before the request stream
		// is opened.
		webRequest.ContentLength = postArray.Length;


		Debug.Log("Part 3");

		Stream requestStream = webRequest.GetRequestStream();
		requestStream.Write(postArray, 0, postArray.Length);
		requestStream.Close();


		WebResponse webResponse = null;

		// Yielding null only pauses one frame; the request was already written synchronously, and
		// GetResponse below also blocks the main thread.
		yield return webResponse;

		Debug.Log("Part 4");

        try
        {
			webResponse = webRequest.GetResponse();
			Debug.Log("Part 4-2");

	        StreamReader streamReader = new StreamReader(webResponse.GetResponseStream());

			Debug.Log("Part 4-3");

	        string result = streamReader.ReadToEnd();

			Debug.Log("Part 4-4");

	        streamReader.Close();
	        webResponse.Close();

	        Debug.Log(result);
        }
        catch (WebException we)
        {
            Debug.Log(we.Message);

			// Reads the server's error body so it can be logged after the exception message.
			string respond = new StreamReader(we.Response.GetResponseStream()).ReadToEnd();

	        Debug.Log(respond);
        }

		yield return null;
	}
	
    public float RandomFloat()
    {
        // UnityEngine.Random.value lies in [0, 1], both ends included.
        return UnityEngine.Random.value;
    }

    static float NextFloat()
    {
        System.Random r = new System.Random();
        // The mantissa lies in [-1, 1) and is scaled by 2^k for k in -126..127, since Next's upper
        // bound is exclusive. Example: k = 3 gives a result in [-8, 8).
        float mantissa = (float)((r.NextDouble() * 2.0) - 1.0);
        float exponent = Mathf.Pow(2.0f, r.Next(-126, 128));
        return mantissa * exponent;
    }
	
	public float Distance2D(float x1, float y1, float x2, float y2)
	{
	    // Euclidean distance; (0, 0) to (3, 4) gives 5.
	    return Mathf.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
	}
	
	public float Distance3D(float x1, float y1, float z1, float x2, float y2, float z2)
	{
	    return Mathf.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2) + (z1 - z2) * (z1 - z2));
	}
		
    public class Program : ICertificatePolicy
    {
        // Default policy for certificate errors
        public bool CheckValidationResult(ServicePoint sp, X509Certificate certificate,WebRequest request,int error)
        {
        	// Accepts a certificate only when the reported error code is 0.
        	return error == 0;
    	}
    }
}
