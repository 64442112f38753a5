// Stand-in for Unity's Standard Assets first-person controller, which the player's script refers to. Not Unity's.
namespace UnityStandardAssets.Characters.FirstPerson
{
	public class FirstPersonController : UnityEngine.MonoBehaviour
	{
	}
}
