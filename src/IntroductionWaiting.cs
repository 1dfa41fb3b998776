/*
 * Shows a full-screen GUITexture and loads scene index 1 once waitingTime seconds have passed.
 */
using UnityEngine;

public class IntroductionWaiting : MonoBehaviour
{
    public float waitingTime = 3;
    private float currentTime;
    void Start()
    {
        currentTime = 0;
        guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
    }

    void Update()
    {
        currentTime += Time.deltaTime;
        // The check repeats every frame until the load takes effect.
        if (currentTime > waitingTime)
        {
            Application.LoadLevel(1);
        }
    }
}
