// Stands in for the native share plug-in (the phone's share sheet): it logs what it would share.
using UnityEngine;

public class Share : MonoBehaviour
{
    const string share_text = "Try this game:";

    public void share_game()
    {
        Engine.Write("share: " + share_text + " " + links.rate_us_link);
    }
}
