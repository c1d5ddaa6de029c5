/*
 * Flies this object along an arc of linear iTween moves to targetPosition while it spins about z.
 * Start sets the peak height and starts the coroutine; after a two second delay, the coroutine
 * chains three waypoints and the target.
 */
using System.Collections;
using UnityEngine;
public class Gernade : MonoBehaviour {
    public Vector3 targetPosition;
    private float yOffset;
    private float xDistCenter;
    private float yMaxPoint;
    public float XSpeed;
    public float YSpeed;
    public float YMinPoint;

    void Start () {
        // The peak sits 200 units above the target, so a target y of 50 gives 250.
        yMaxPoint=targetPosition.y+200;
        xDistCenter=(transform.position.x+targetPosition.x)/2;
        StartCoroutine (launchGernade ());
        // Loops a one second z rotation for as long as the tween lives.
        iTween.RotateBy(this.gameObject,iTween.Hash("looptype",iTween.LoopType.loop, "z", 3.17f, "time", 1f, "easetype", iTween.EaseType.linear));
    }

    void Update () {
    }

    IEnumerator  launchGernade() {
        yield return new WaitForSeconds(2f);
        Vector3 midWayPoint=new Vector3 (xDistCenter,yMaxPoint,targetPosition.z);
        // The waypoints read transform.position after the delay and scale the absolute peak: with
        // a peak of 250, p1 and p3 get y 175.
        Vector3 p1=new Vector3 (transform.position.x+(targetPosition.x-transform.position.x)*0.40f,yMaxPoint*0.70f,targetPosition.z);
        Vector3 p2=new Vector3 (transform.position.x+(targetPosition.x-transform.position.x)*0.65f,yMaxPoint,targetPosition.z);
        Vector3 p3=new Vector3 (transform.position.x+(targetPosition.x-transform.position.x)*0.85f,yMaxPoint*0.70f,targetPosition.z);
        Vector3 p4=targetPosition;
        iTween.MoveTo (this.gameObject, iTween.Hash ("position", p1, "time", 0.3f, "easetype", iTween.EaseType.linear));
        // Each wait matches its tween's time so a move starts only once the previous one ends.
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo (this.gameObject, iTween.Hash ("position", p2, "time", 0.3f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo (this.gameObject, iTween.Hash ("position", p3, "time", 0.3f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo (this.gameObject, iTween.Hash ("position", p4, "time", 0.2f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        
    }
}
