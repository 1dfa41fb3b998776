/*
 * Declares a component class that adds no members or behavior.
 */
using UnityEngine;

public class TextureAnimation : MonoBehaviour {
}
