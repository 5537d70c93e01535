// Stand-in for the outside traffic asset's car: it holds the wreck that takes its place.
using UnityEngine;

public class TSSimpleCar : MonoBehaviour
{
	public GameObject DeadIts;
}
