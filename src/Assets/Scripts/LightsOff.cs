/*
 * Destroys the two assigned light objects at start unless the loaded scene's name contains Night.
 */
using UnityEngine;

public class LightsOff : MonoBehaviour
{
    public GameObject light1;
    public GameObject light2;
    public ParticleEmitter particle;

    // Use this for initialization
    void Start()
    {
        if (!Application.loadedLevelName.Contains("Night"))
        {
            Destroy(light1);
            Destroy(light2);
        }


    }
}
