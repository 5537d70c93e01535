using UnityEngine;

// The player robot's character. Enemies stop shooting at it once it is dead.
public class MyThirdPersonCharacter : MonoBehaviour
{
	public bool dead;
}
