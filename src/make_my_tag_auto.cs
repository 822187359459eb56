/*
 * Applies a tag chosen in the inspector during OnEnable, Awake and Start when assign_tag is set,
 * and can hide the object's MeshRenderer in Start.
 */
using UnityEngine;

public class make_my_tag_auto : MonoBehaviour
{
    public bool remove_mesh;
    public bool assign_tag;
    public string tag_to_assign_string;
    void OnEnable()
    {
        if (assign_tag)
        {
            // Unity throws if the tag is not defined in the project's tag list.
            this.gameObject.tag = tag_to_assign_string;
        }
    }
    void Awake ()
    {
        if (assign_tag)
        {
            this.gameObject.tag = tag_to_assign_string;
        }
    }
	// Use this for initialization
	void Start ()
    {
        if (assign_tag)
        {
            this.gameObject.tag = tag_to_assign_string;
        }
        if (remove_mesh)
        {
            // Objects without a MeshRenderer are left unchanged.
            if (this.GetComponent<MeshRenderer>() != null)
                this.GetComponent<MeshRenderer>().enabled = false;
       }
    }
}
