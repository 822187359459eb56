/*
 * Holds paired spawn and destination transforms; the spawner uses one index for both.
 */
using UnityEngine;

public class BoatPositions : MonoBehaviour {

	public Transform[] boat_spwan_positions;
	public Transform[] boat_dest_positions;

}
