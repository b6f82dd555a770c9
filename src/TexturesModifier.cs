using UnityEngine;

/// <summary>
/// Present on the profile-creation screen when the textures take the picked colour, so that colour must
/// be a team colour.
/// </summary>
public class TexturesModifier : MonoBehaviour
{
}
