/*
 * Shows platform once DestroyCube calls have raised count to 3; open stays true, so later changes
 * to count never hide it.
 */
using UnityEngine;

public class CreatePlatform : MonoBehaviour
{
    public int count;
    public bool open;
    public GameObject platform;

    void Update()
    {
        if(count == 3)
        {
            open = true;
        }

        if(open)
        {
            platform.SetActive(true);
        }
    }
}
