/*
 * Scrolls the material's main texture horizontally by SPEED per second in a coroutine started by
 * Start. stopParallax makes SPEED shrink by 1% on each loop pass and stops all coroutines four
 * seconds later.
 */
using UnityEngine;
using System.Collections;


public class ParallaxHandler : MonoBehaviour
{

    public float SPEED = 0.5f;
    float yOffset;
    bool isStopping;
    void Start()
    {
        StartCoroutine(startMovement());
    }
    #region Public Functions

    public void stopParallax()
    {
        isStopping = true;
        Invoke("stopMovement", 4f);
    }

    public void stopMovement()
    {
        StopAllCoroutines();
    }

    #endregion
    IEnumerator startMovement()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            if (isStopping)
            {
                // The decay is applied per loop pass, not per second.
                SPEED *= 0.99f;
            }

            yOffset = yOffset + SPEED * Time.deltaTime;

            // Wraps the offset back into range; for example, 1.02 becomes 0.02.
            if (yOffset > 1f)
                yOffset = yOffset - 1f;

            // Apply offset to the texture
            renderer.material.SetTextureOffset("_MainTex", new Vector2(yOffset, 0));

            yield return Constant._sync(this);
        }
    }
}
