// Stand-in for NGUI's UITexture: a widget showing a whole texture with its material.
public class UITexture : UIWidget
{
}
