/*
 * Holds only an integer ID that other scripts can read to tell buttons apart.
 */
using UnityEngine;

public class ButtonStatus : MonoBehaviour {
    public int ID;
}
