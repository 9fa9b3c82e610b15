/*
 * Highlights a skinned mesh while the mouse is over its collider. Start stores the colours of the
 * first two materials, and enter and over set both materials to select. Exit restores the stored
 * colours. Each callback also logs a digit.
 */
using UnityEngine;

public class selected : MonoBehaviour
{
    private Color firstColor;
    private Color secondColor;
    public Color select;
    public SkinnedMeshRenderer skin;
    // Start is called before the first frame update
    void Start()
    {
        firstColor = skin.materials[0].color;
        secondColor = skin.materials[1].color;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnMouseEnter()
    {
        print("1");
        skin.materials[0].color = select;
        skin.materials[1].color = select;
    }

    private void OnMouseOver()
    {
        print("2");
        skin.materials[0].color = select;
        skin.materials[1].color = select;
    }

    private void OnMouseExit()
    {
        print("3");
        skin.materials[0].color = firstColor;
        skin.materials[1].color = secondColor;
    }
}
