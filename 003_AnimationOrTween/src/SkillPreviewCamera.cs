using UnityEngine;

/// <summary>
/// Keeps the preview camera turned toward Target every frame while one is set.
/// </summary>
public class SkillPreviewCamera : MonoBehaviour
{
    public Camera Camera;
    public GameObject Target;
	// Use this for initialization
	void Start ()
    {
    
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Target != null)
        {
            Camera.gameObject.transform.LookAt(Target.transform);
        }
    }
}
