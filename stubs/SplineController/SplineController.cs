// Replacement of SplineController, the camera's intro flight: only its length in seconds, which the scene sets.
using UnityEngine;

public class SplineController : MonoBehaviour
{
    public static float _Duration;
}
