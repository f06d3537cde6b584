/*
 * Declares a MonoBehaviour that has no fields or behaviour yet.
 */
using UnityEngine;

public class CatmullRomSpline : MonoBehaviour {
	
}
