/*
 * Keeps the first instance alive across scene loads and destroys every later copy. The check uses
 * a static flag shared by all instances.
 */
using UnityEngine;

public class infinite_object : MonoBehaviour
{


    static bool objCreated;

    void Awake()
    {

        if (!objCreated)
        {
            DontDestroyOnLoad(gameObject);
            objCreated = true;
        }
        else
        {
            Destroy(gameObject);
        }



    }




}
