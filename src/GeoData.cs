/*
 * Requests a geolocation JSON reply at startup and stores a country string in PlayerPrefs under
 * which_country. A network or HTTP failure stores Pakistan instead, and while that value is stored
 * each level load retries the request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

public class GeoData : MonoBehaviour
{

    void Awake()
    {
        StartCoroutine(WaitForRequest());
    }

    void OnLevelWasLoaded(int level)
    {
        if (PlayerPrefs.GetString("which_country") == "Pakistan")
            StartCoroutine(WaitForRequest());
    }

    IEnumerator WaitForRequest()
    {
        // GET REQUEST
        UnityWebRequest www = UnityWebRequest.Get("https://geoip-db.com/json/");
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            PlayerPrefs.SetString("which_country", "Pakistan");
        }
        else
        {

            string returnedText = www.downloadHandler.text;

            char[] _split_delimiter = { ',', ':', '"' };
            // Splitting on commas, colons and quotes and dropping empty pieces leaves a flat token
            // list, and the fifth token is stored as the country.
            string[] the_result = returnedText.Split(_split_delimiter, System.StringSplitOptions.RemoveEmptyEntries);

            PlayerPrefs.SetString("which_country", the_result[4]);
        }
    }



}
