/*
 * Draws one crosshair box on every GUI pass. Its top-left corner sits at the screen centre,
 * shifted by OffsetX and OffsetY, and it is Length wide and Width high with the crosshair texture
 * inside.
 */
using UnityEngine;

public class WeaponCrosshair : MonoBehaviour
{

    public float Length = 15.0f; //Line Length
    public float Width = 1.0f; //Line width

    public bool DynamicCrosshair = true;
    public float CrosshairResponce = 60.0f;

    public float DefaultDistance = 40.0f;


    public float Smooth = 0.3f;

    public float OffsetX; // To change the center
    public float OffsetY; // To change the center
    public Texture2D CrosshairTexture;
    private Texture Textu;
    private GUIStyle LineStyle;
    private float Distance;
    private float CurrentDistance;

    private bool Crosshair = true;

    // Use this for initialization
    void Start()
    {
        Distance = DefaultDistance;

        LineStyle = new GUIStyle();
        Textu = CrosshairTexture;
    }

    void OnGUI()
    {

        // A clear background tint hides the box's own skin, so only the texture shows.
        GUI.backgroundColor = Color.clear;
      

        //Line1
        GUI.Box(new Rect(Screen.width / 2 + OffsetX, Screen.height / 2 + OffsetY, Length, Width), Textu);


    }
}
