// Stand-in for the outside car-controller asset: it only marks an object as a player car.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
}
