/*
 * Component that holds only a public integer ID and has no behaviour.
 */
using UnityEngine;

public class PancarteStatus : MonoBehaviour
{
	public int ID;
}
