/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using Holoville.HOTween;
using UnityEngine;

public class MotionUtil : MonoBehaviour
{

}
