/*
 * Hides wall once three cubes have raised count to 3; open stays true, so the wall is hidden every
 * frame afterwards.
 */
using UnityEngine;

public class Destroywall : MonoBehaviour
{
    public int count;
    public bool open;
    public GameObject wall;

    void Update()
    {
        if (count == 3)
        {
            open = true;
        }
        if (open)
        {
            wall.SetActive(false);
        }
    }


}
