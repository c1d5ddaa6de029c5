// Replacement for the 2D Toolkit camera component (tk2dCamera): a plain component; the game only finds it and
// reads the Camera beside it.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
}
