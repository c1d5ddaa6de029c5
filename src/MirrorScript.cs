/*
 * On the first trigger entry, hides the sprite by zeroing its alpha, plays the attached audio and
 * deactivates the object two seconds later; later entries do nothing.
 */
using UnityEngine;

public class MirrorScript : MonoBehaviour {

    private bool isSoundPlayed;
	// Use this for initialization
	void Start () {
	}
    public void playAnimation()
    { }
	// Update is called once per frame
	void Update () {}

    public void OnTriggerEnter(Collider collObj)
    {
        if (!isSoundPlayed)
        {
            isSoundPlayed = true;

            gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
            Invoke("disableGO", 2);
            audio.Play();
        }
        
    }

    private void disableGO()
    {
        gameObject.SetActive(false);
    }
}
