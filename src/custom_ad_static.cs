/*
 * Every two seconds while enabled, shows a random entry from three parallel arrays of images,
 * names and package ids on one promo card. open_link opens the store page for the package id
 * currently shown. The three arrays must share the same length and index order.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class custom_ad_static : MonoBehaviour
{

    public GameObject icon;
    public Text game_name;
    public Sprite[] game_images;
    public string[] game_names;
    public string[] games_links;
    string pkg_id = "";

    void OnEnable()
    {

        StartCoroutine(assign_random_game());


    }
    
    public void open_sponsored_link()
    {
        Application.OpenURL("https://vungle.com/privacy/");
    }

    /// <summary>
    /// Each pass starts a fresh copy of itself after the wait instead of looping, so only
    /// StopAllCoroutines in OnDisable or OnDestroy ends the chain.
    /// </summary>
    IEnumerator assign_random_game()
    {
        int rndm = Random.Range(0, game_images.Length);
        icon.GetComponent<Image>().sprite = game_images[rndm];
        game_name.text = game_names[rndm];
        pkg_id = games_links[rndm].ToString();

        yield return new WaitForSeconds(2f);

        StartCoroutine(assign_random_game());
    }

    public void open_link()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + pkg_id);
    }

    void OnDisable()
    {

        StopAllCoroutines();
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }
}
