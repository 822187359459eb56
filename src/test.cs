/*
 * At start, shows the saved zoom times ten followed by "X"; for example, a zoom of 0.4 displays
 * "4X". Its two button handlers are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class test : MonoBehaviour {

    public Text zoom_level_text;

    void Start()
    {
        zoom_level_text.text = (game_data.Instance.zoom * 10).ToString() + "X";
    }

    public void onlick_more_games()
    {
    }
    public void open_more_games1()
    {
    }
}
