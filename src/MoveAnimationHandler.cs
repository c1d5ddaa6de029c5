/*
 * Runs iTween move, move-by or scale tweens on a set of target objects and reports completion to
 * another object by SendMessage. The configured vector is scaled by the world screen size that
 * ScreenResolutionHandler keeps in static fields. StartMoveAnimation builds one parameter table
 * for all targets and, for each target, starts a coroutine that swings this object back and forth
 * with MoveBy. Each finished tween calls OnAnimComplete, which counts callbacks against the target
 * count.
 */
using UnityEngine;
using System.Collections;
public class MoveAnimationHandler : MonoBehaviour
{
    #region Variables
    public enum AnimationType { MoveTo, MoveBy, ScaleTo, None };
    public AnimationType animType = AnimationType.None;
    public enum ConsiderX { Yes, No };
    public ConsiderX considerX = ConsiderX.No;
    public enum ConsiderY { Yes, No };
    public ConsiderY considerY = ConsiderY.No;
    public enum ConsiderZ { Yes, No };
    public ConsiderZ considerZ = ConsiderZ.No;
    public Vector3 movVector;

    public float totalTime, timeToMoveAgain;
    float timeToMove;
    public float delay;

    public GameObject[] gameObjsToMov;
    public GameObject movEndGameObj;
    public string movEndFunction;
    public iTween.EaseType easeType;
    public float startingTime;

    int callBackCount;
    bool isObjectDead;
    public enum PlayType { OnStart, Custom };
    public PlayType playType = PlayType.OnStart;


    float screenWidth, screenHeight;
    int i;

    #endregion



    // Use this for initialization
    void Start()
    {

        isObjectDead = false;
        // The tween runs two seconds shorter than totalTime; for example, totalTime 10 gives an 8
        // second tween, and the remaining 2 seconds become the length of each swing step.
        timeToMove = totalTime - 2;
        // Calls the handler's Start directly so the static world width and height are set before
        // they are read below.
        GameObject.Find("Root").GetComponent<ScreenResolutionHandler>().Start();
        screenWidth = ScreenResolutionHandler.screenWorldWidth;
        screenHeight = ScreenResolutionHandler.screenWorldHeight;
        // With no targets assigned, the object animates itself, so the target array is not empty
        // after Start.
        if (gameObjsToMov.Length == 0)
        {
            gameObjsToMov = new GameObject[1];
            gameObjsToMov[0] = this.gameObject;

        }

    }
    #region iTween Animation
    IEnumerator moveObjects()
    {
        yield return new WaitForSeconds(0);
        if (playType == PlayType.OnStart)
        {
            StartMoveAnimation();
        }
    }

    public void StartMoveAnimation()
    {
        isObjectDead = false;
        timeToMove = totalTime - 2;
        // Reads the static sizes without calling the handler's Start, so they must already have
        // been set, for example by this object's Start.
        screenWidth = ScreenResolutionHandler.screenWorldWidth;
        screenHeight = ScreenResolutionHandler.screenWorldHeight;
        if (gameObjsToMov.Length == 0)
        {
            gameObjsToMov = new GameObject[1];
            gameObjsToMov[0] = this.gameObject;

        }
        Hashtable _parameter = new Hashtable();
        if (considerX == ConsiderX.Yes)
        {
            // Axis values are fractions of the screen, and z is scaled by height too; with width
            // 20 and movVector.x 0.5, x is 10.
            _parameter.Add("x", screenWidth * movVector.x);
        }
        if (considerY == ConsiderY.Yes)
        {
            _parameter.Add("y", screenHeight * movVector.y);
        }
        if (considerZ == ConsiderZ.Yes)
        {
            _parameter.Add("z", screenHeight * movVector.z);
        }

        _parameter.Add("time", timeToMove);
        _parameter.Add("delay", delay);
        // Completion is routed to OnAnimComplete on this object, whichever object is tweened.
        _parameter.Add("oncomplete", "OnAnimComplete");
        _parameter.Add("oncompletetarget", this.gameObject);
        _parameter.Add("easetype", easeType);

        // Each target starts its own ObjectMoveBackAnimation, so with several targets these
        // coroutines run at once and all count with the same field i.
        for (int j = 0; j < gameObjsToMov.Length; j++)
        {
            GameObject _obj = gameObjsToMov[j];

            // AnimationType.None has no case, so nothing is tweened and no coroutine starts.
            switch (animType)
            {
                case AnimationType.MoveTo:

                    iTween.MoveTo(_obj, _parameter);
                    StartCoroutine(ObjectMoveBackAnimation());
                    break;

                case AnimationType.MoveBy:
                    iTween.MoveBy(_obj, _parameter);
                    StartCoroutine(ObjectMoveBackAnimation());
                    break;
                case AnimationType.ScaleTo:
                    iTween.ScaleTo(_obj, _parameter);
                    StartCoroutine(ObjectMoveBackAnimation());
                    break;
            }
        }
    }
    [RPC]
    public void MoveObjectAnim(float time, float movX)
    {
        moveObjectToAnimate(time, movX);
    }

    [RPC]
    public void moveObjectToAnimate(float time, float movX)
    {
        Hashtable objectHash = new Hashtable();

        if (considerX == ConsiderX.Yes)
        {
            objectHash.Add("x", screenWidth * movX);
        }
        if (considerY == ConsiderY.Yes)
        {
            objectHash.Add("y", screenHeight * movVector.y);
        }
        if (considerZ == ConsiderZ.Yes)
        {
            objectHash.Add("z", screenHeight * movVector.z);
        }

        objectHash.Add("time", time);
        objectHash.Add("delay", 0);
        objectHash.Add("oncomplete", "OnAnimComplete");
        objectHash.Add("oncompletetarget", this.gameObject);
        objectHash.Add("easetype", easeType);

        iTween.MoveBy(this.gameObject, objectHash);
    }


    public void MoveBikeIn(float time, float movX)
    {

        moveBikeInCenter(time, movX);
    }

    [RPC]
    public void moveBikeInCenter(float time, float movX)
    {
        Hashtable playAgainhash = new Hashtable();
        if (considerX == ConsiderX.Yes)
        {
            playAgainhash.Add("x", screenWidth * movX);
        }
        if (considerY == ConsiderY.Yes)
        {
            playAgainhash.Add("y", screenHeight * movVector.y);
        }

        playAgainhash.Add("time", time);
        playAgainhash.Add("delay", 0);
        playAgainhash.Add("oncompletetarget", this.gameObject);
        playAgainhash.Add("easetype", iTween.EaseType.easeOutCubic);

        iTween.MoveTo(this.gameObject, playAgainhash);


    }
    /// <summary>
    /// One MoveBy of movVector.x over timeToMove; then, after timeToMove - 3 seconds, up to three
    /// rounds of +0.3 and -0.3 screen widths one second apart; then a final -0.4 move over 3
    /// seconds. With totalTime 10, this is an 8 s move, a 5 s wait and 2 s swings. The field i is
    /// not reset here, so once it reaches 3, later runs go straight to the final move.
    /// </summary>
    IEnumerator ObjectMoveBackAnimation()
    {
        MoveObjectAnim(timeToMove, movVector.x);
        yield return new WaitForSeconds(timeToMove - 3);

        while (i < 3)
        {

            i++;

            yield return new WaitForSeconds(1);
            MoveObjectAnim(totalTime - timeToMove, 0.3f);
            yield return new WaitForSeconds(1);
            MoveObjectAnim(totalTime - timeToMove, -0.3f);

        }
        if (i >= 3)
        {

            MoveObjectAnim(3, -0.4f);
        }

    }
    /// <summary>
    /// After 30 seconds, sets the dead flag, which Start and StartMoveAnimation set back to false.
    /// </summary>
    IEnumerator CheckIfObjectDead()
    {

        yield return new WaitForSeconds(30f);
        isObjectDead = true;
    }



    /// <summary>
    /// The message fires only on the callback that brings the count to the target count, i.e.
    /// once every target has finished once.
    /// </summary>
    public void OnAnimComplete()
    {

        // Without a receiver and a non-empty function name, callbacks are not counted.
        if (movEndGameObj != null && movEndFunction != null && movEndFunction != string.Empty)
        {
            // The count includes the swing MoveBy tweens and is never reset, so the message goes
            // out only when the count equals the target count exactly.
            callBackCount++;
            if (callBackCount == gameObjsToMov.Length)
            {
                movEndGameObj.SendMessage(movEndFunction);
            }
        }


    }
    #endregion
}
