// Stand-in for ex2D's exSprite: a 2D sprite that keeps its colour; nothing is drawn.
using UnityEngine;

public class exSprite : MonoBehaviour
{
    public Color color = Color.white;
}
