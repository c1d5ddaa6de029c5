/*
 * Caches this object's tk2dSprite in Start; the per-frame Update does no work.
 */
using UnityEngine;

public class AlphaAnimatorScript : MonoBehaviour
{
    private tk2dSprite baseSprite;

    private float step;

    private void Start()
    {
        this.baseSprite = base.transform.GetComponent<tk2dSprite>();
    }

    private void Update()
    {
    }
}
