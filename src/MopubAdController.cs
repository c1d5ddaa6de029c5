/*
 * An empty behaviour that declares no fields, methods or Unity messages.
 */
using UnityEngine;

public class MopubAdController : MonoBehaviour
{
}
